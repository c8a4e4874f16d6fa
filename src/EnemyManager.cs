/*
 * Runs enemy waves. Start reads the spawn rectangle and starts a wave; StartWave schedules
 * SpawnEnemy repeatedly; SpawnEnemy rolls a type, boosts it and counts it. After EnemyCount spawns
 * the wave enters FINAL_PHASE, and Update starts the next id once EnemiesInPlay is empty and the
 * game is not over.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour
{

    public enum WaveState
    {
        INITIALIZATION,
        IN_PROGRESS,
        FINAL_PHASE,
        OVER
    }

    public static EnemyManager Instance;

    public GameObject NormalModel, AgileModel, KamikazeModel, TankModel, RaptorModel;

    public WaveConfig CurrentWave;

    public List<Enemy> EnemiesInPlay = new List<Enemy>();

    public RectTransform SpawnOutine;
    /// <summary>
    /// Filled by GetWorldCorners in clockwise order: bottom-left, top-left, top-right,
    /// bottom-right.
    /// </summary>
    public Vector3[] SpawnZone;

    // Current wave sequence
    public WaveState CurrentWaveState;
    public int SpawnedEnemies;
	public int levelToPlay;

    public WaveNumberWidget m_WaveNumberWidget;
    public CheckpointWidget m_CheckpointWidget;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        SpawnZone = new Vector3[4];
        // Must run before any spawn, since GetPointInSpawnZone reads these corners.
        SpawnOutine.GetWorldCorners(SpawnZone);
        if (GameManager.Instance.Retrying)
            StartWave(WaveConfig.GetLatestWave());
        else
            StartWave(WaveConfig.GetLatestReachedCheckpoint().id);
    }



    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            // Debug spawns also count toward SpawnedEnemies and can end the spawning phase early.
            SpawnEnemy();
        }
        if (CurrentWaveState == WaveState.FINAL_PHASE && EnemiesInPlay.Count == 0 && GameManager.Instance.CurrentGameState != GameManager.GameState.GAMEOVER)
            StartWave(CurrentWave.id + 1);
    }

    public void PlaySound(AudioSource sound)
    {
        if (UserConfig.SoundFX)
            sound.Play();
    }

    public void StartWave(WaveConfig wave)
    {
        CurrentWaveState = WaveState.IN_PROGRESS;
        m_WaveNumberWidget.ShowWaveNumber(wave.id);
        // Cancelling first keeps a wave started mid-spawn from running two spawn timers at once.
        CancelInvoke("SpawnEnemy");
        CurrentWave = wave;
        // Seeding with the wave's seed makes the Random sequence start the same each time this
        // wave starts.
        Random.seed = CurrentWave.RandomSeed;
        // The first spawn comes after one SpawnFrequency delay, then one every SpawnFrequency
        // seconds.
        InvokeRepeating("SpawnEnemy", CurrentWave.SpawnFrequency, CurrentWave.SpawnFrequency);
        SpawnedEnemies = 0;

        if (CurrentWave.Checkpoint)
            m_CheckpointWidget.ShowCheckpointMessage();
		if (CurrentWave.id == 1) {
			Tuto.Instance.DisplayTuto ();
		}
		// Wave -1 sets the score to 10000; any other wave sets it to id * 100, e.g. wave 7 gives
		// 700.
		if (CurrentWave.id == -1)
			GameManager.Instance.SetScore(10000);
		else
			GameManager.Instance.SetScore(CurrentWave.id * 100);
    }

    public void StartWave(int id)
    {
        StartWave(WaveConfig.GetWaveById(id));
    }

    public Vector3 GetPointInSpawnZone()
    {
        // x spans bottom-left to top-right, y spans bottom-left to top-left, and z is fixed at 0.
        return new Vector3(Random.Range(SpawnZone[0].x, SpawnZone[2].x), Random.Range(SpawnZone[0].y, SpawnZone[1].y), 0);
    }

    public void SpawnEnemy()
    {
        // The integer Range excludes its max, so rand is 0 to 100. The thresholds stack: with
        // Agile 20 and Kamikaze 10, 0-19 is Agile, 20-29 Kamikaze, and anything above all sums
        // falls to Normal.
        int rand = Random.Range(0, 101);
        GameObject EnemyModel;
        if (rand < CurrentWave.AgilePercentage)
        {
            EnemyModel = (GameObject)Resources.Load("Agile");
        }
        else if (rand < CurrentWave.AgilePercentage + CurrentWave.KamikazePercentage)
        {
            EnemyModel = (GameObject)Resources.Load("Kamikaze");
        }
        else if (rand < CurrentWave.AgilePercentage + CurrentWave.KamikazePercentage + CurrentWave.TankPercentage)
        {

            EnemyModel = (GameObject)Resources.Load("Tank");
        }
        else if (rand < CurrentWave.AgilePercentage + CurrentWave.KamikazePercentage + CurrentWave.TankPercentage + CurrentWave.RaptorPercentage)
        {
            EnemyModel = (GameObject)Resources.Load("Raptor");
        }
        else
        {
            EnemyModel = (GameObject)Resources.Load("Normal");
        }


        GameObject flyingEnemy = (GameObject)Instantiate(EnemyModel, GetPointInSpawnZone(), Quaternion.identity);


        Enemy flyingScript = flyingEnemy.GetComponent<Enemy>();

        // Applied right after Instantiate, before the enemy's own Start runs.
        flyingScript.ApplyBoost(CurrentWave.Difficulty);
        SpawnedEnemies += 1;
        // Matches the exact count, so the timer stops on the EnemyCount-th spawn.
        if (SpawnedEnemies == CurrentWave.EnemyCount)
        {
            CancelInvoke("SpawnEnemy");
            CurrentWaveState = WaveState.FINAL_PHASE;
        }
    }

    public void KillAllEnemies()
    {
		// Finds every Enemy in the scene, not only those in EnemiesInPlay. Death's guard keeps
		// each from dying twice.
		Enemy[] enemies = FindObjectsOfType<Enemy>();
		foreach (Enemy oneEnemy in enemies) {
			oneEnemy.Death();
		}
    }
}
