/*
 * Holds a fixed table of wave settings and keeps the highest wave id the player has loaded in
 * PlayerPrefs. Waves keeps the endless wave at index 0 and waves 1 to 50 at the index equal to
 * their id. GetWaveById raises the stored id as a side effect of each lookup. GetLatestWave and
 * GetLatestReachedCheckpoint read that stored id back to choose where play resumes, and
 * ClearProgression resets it to 0.
 */
using UnityEngine;

/// <summary>
/// Instances act as plain data records built with object initializers; the static members do all
/// the work.
/// </summary>
public class WaveConfig : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key that holds the highest wave id reached; a missing key reads as 0.
	/// </summary>
	const string LastWavePlayedKey = "user_lastPlayedWave";

	/// <summary>
	/// Lookup key for GetWaveById; -1 marks the endless wave and 1 to 50 mark the numbered ones.
	/// </summary>
	public int id;
	/// <summary>
	/// Marks a resume point: GetLatestReachedCheckpoint returns the highest flagged wave at or
	/// below the saved progress, and the flags sit on wave 1 and on every fifth wave up to 50.
	/// </summary>
	public bool Checkpoint;

	/// <summary>
	/// Waves 26 to 30 reuse seeds 1 to 5, along with the same counts, rates and percentages as
	/// waves 1 to 5.
	/// </summary>
	public int RandomSeed;
	/// <summary>
	/// Ranges from 20 to 60 across the table; the endless entry uses 50.
	/// </summary>
	public int EnemyCount;
	/// <summary>
	/// Table values run from 0.25 to 0.8 and are not clamped here.
	/// </summary>
	public float SpawnFrequency;
	/// <summary>
	/// The four percentages default to 0 when an entry omits them and stay under 100 in every
	/// entry; the highest total is wave 45 at 25 + 30 + 8 + 10 = 73.
	/// </summary>
	public float AgilePercentage;
	public float KamikazePercentage;
	public float TankPercentage;
	public float RaptorPercentage;

	/// <summary>
	/// Defaults to 1, and no entry sets any other value.
	/// </summary>
	public int Difficulty = 1;

	/// <summary>
	/// Order matters: GetLatestReachedCheckpoint reads Waves[i] as the wave with id i, so inserting
	/// or removing an entry shifts every later lookup.
	/// </summary>
	public static WaveConfig[] Waves =
	{	// ENDLESS
		new WaveConfig {
			// The endless entry sits at index 0. It is the fallback for unknown ids and is skipped
			// by the checkpoint search, which stops above index 0.
			id = -1,
			RandomSeed = 117,
			Checkpoint = true,
			EnemyCount = 50,
			SpawnFrequency = 0.8f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f,
			RaptorPercentage = 15f
		},
	/*
		Level 1
	*/

		new WaveConfig {
			id = 1,
			RandomSeed = 1,
			Checkpoint = true,
			EnemyCount = 20,
			SpawnFrequency = 0.7f
		},

		new WaveConfig {
			id = 2,
			RandomSeed = 2,
			EnemyCount = 25,
			SpawnFrequency = 0.6f
		},

		new WaveConfig {
			id = 3,
			RandomSeed = 3,
			EnemyCount = 30,
			SpawnFrequency = 0.5f
		},

		new WaveConfig {
			id = 4,
			RandomSeed = 4,
			EnemyCount = 35,
			SpawnFrequency = 0.4f,
			AgilePercentage = 10f
		},

		new WaveConfig {
			id = 5,
			RandomSeed = 5,
			Checkpoint = true,
			EnemyCount = 40,
			SpawnFrequency = 0.3f,
			AgilePercentage = 10f
		},

		new WaveConfig {
			id = 6,
			RandomSeed = 6,
			EnemyCount = 25,
			SpawnFrequency = 0.4f,
			AgilePercentage = 15f
		},

		new WaveConfig {
			id = 7,
			RandomSeed = 7,
			EnemyCount = 30,
			SpawnFrequency = 0.35f,
			AgilePercentage = 15f
		},

		new WaveConfig {
			id = 8,
			RandomSeed = 8,
			EnemyCount = 35,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f
		},

		new WaveConfig {
			id = 9,
			RandomSeed = 9,
			EnemyCount = 40,
			SpawnFrequency = 0.25f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f
		},

		new WaveConfig {
			id = 10,
			RandomSeed = 10,
			Checkpoint = true,
			EnemyCount = 45,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 10f
		},

		new WaveConfig {
			id = 11,
			RandomSeed = 11,
			EnemyCount = 30,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 15f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 12,
			RandomSeed = 12,
			EnemyCount = 35,
			SpawnFrequency = 0.35f,
			AgilePercentage = 20f,
			KamikazePercentage = 15f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 13,
			RandomSeed = 13,
			EnemyCount = 40,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 20f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 14,
			RandomSeed = 14,
			EnemyCount = 45,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 25f,
			TankPercentage = 8f
		},

		new WaveConfig {
			id = 15,
			RandomSeed = 15,
			Checkpoint = true,
			EnemyCount = 35,
			SpawnFrequency = 0.45f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 16,
			RandomSeed = 16,
			EnemyCount = 35,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 17,
			RandomSeed = 17,
			EnemyCount = 40,
			SpawnFrequency = 0.35f,
			AgilePercentage = 20f,
			KamikazePercentage = 15f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 18,
			RandomSeed = 18,
			EnemyCount = 45,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 20f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 19,
			RandomSeed = 19,
			EnemyCount = 50,
			SpawnFrequency = 0.25f,
			AgilePercentage = 20f,
			KamikazePercentage = 20f,
			TankPercentage = 5f,
			RaptorPercentage = 5f
		},

		new WaveConfig {
			id = 20,
			RandomSeed = 20,
			Checkpoint = true,
			EnemyCount = 40,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 21,
			RandomSeed = 21,
			EnemyCount = 40,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 22,
			RandomSeed = 22,
			EnemyCount = 45,
			SpawnFrequency = 0.35f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 8f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 23,
			RandomSeed = 23,
			EnemyCount = 50,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 8f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 24,
			RandomSeed = 24,
			EnemyCount = 55,
			SpawnFrequency = 0.25f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 10f,
			RaptorPercentage = 15f
		},

		new WaveConfig {
			id = 25,
			RandomSeed = 25,
			Difficulty = 1,
			Checkpoint = true,
			EnemyCount = 60,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 15f,
			TankPercentage = 10f,
			RaptorPercentage = 15f
		},

	/*
		Level 2
	*/

		new WaveConfig {
			id = 26,
			RandomSeed = 1,
			Difficulty = 1,
			EnemyCount = 20,
			SpawnFrequency = 0.7f
		},

		new WaveConfig {
			id = 27,
			RandomSeed = 2,
			Difficulty = 1,
			EnemyCount = 25,
			SpawnFrequency = 0.6f
		},

		new WaveConfig {
			id = 28,
			RandomSeed = 3,
			Difficulty = 1,
			EnemyCount = 30,
			SpawnFrequency = 0.5f
		},

		new WaveConfig {
			id = 29,
			RandomSeed = 4,
			Difficulty = 1,
			EnemyCount = 35,
			SpawnFrequency = 0.4f,
			AgilePercentage = 10f
		},

		new WaveConfig {
			id = 30,
			RandomSeed = 5,
			Difficulty = 1,
			Checkpoint = true,
			EnemyCount = 40,
			SpawnFrequency = 0.3f,
			AgilePercentage = 10f
		},

		new WaveConfig {
			id = 31,
			RandomSeed = 31,
			Difficulty = 1,
			EnemyCount = 25,
			SpawnFrequency = 0.4f,
			AgilePercentage = 15f
		},

		new WaveConfig {
			id = 32,
			RandomSeed = 32,
			Difficulty = 1,
			EnemyCount = 30,
			SpawnFrequency = 0.35f,
			AgilePercentage = 15f
		},

		new WaveConfig {
			id = 33,
			RandomSeed = 33,
			Difficulty = 1,
			EnemyCount = 35,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f
		},

		new WaveConfig {
			id = 34,
			RandomSeed = 34,
			Difficulty = 1,
			EnemyCount = 40,
			SpawnFrequency = 0.25f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f
		},

		new WaveConfig {
			id = 35,
			RandomSeed = 35,
			Difficulty = 1,
			Checkpoint = true,
			EnemyCount = 45,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 10f
		},

		new WaveConfig {
			id = 36,
			RandomSeed = 36,
			Difficulty = 1,
			EnemyCount = 30,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 15f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 37,
			RandomSeed = 37,
			Difficulty = 1,
			EnemyCount = 35,
			SpawnFrequency = 0.35f,
			AgilePercentage = 20f,
			KamikazePercentage = 15f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 38,
			RandomSeed = 38,
			Difficulty = 1,
			EnemyCount = 40,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 20f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 39,
			RandomSeed = 39,
			Difficulty = 1,
			EnemyCount = 45,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 25f,
			TankPercentage = 8f
		},

		new WaveConfig {
			id = 40,
			RandomSeed = 40,
			Difficulty = 1,
			Checkpoint = true,
			EnemyCount = 50,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 30f,
			TankPercentage = 8f
		},

		new WaveConfig {
			id = 41,
			RandomSeed = 41,
			Difficulty = 1,
			EnemyCount = 35,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 42,
			RandomSeed = 42,
			Difficulty = 1,
			EnemyCount = 40,
			SpawnFrequency = 0.35f,
			AgilePercentage = 20f,
			KamikazePercentage = 15f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 43,
			RandomSeed = 43,
			Difficulty = 1,
			EnemyCount = 45,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 20f,
			TankPercentage = 5f
		},

		new WaveConfig {
			id = 44,
			RandomSeed = 44,
			Difficulty = 1,
			EnemyCount = 50,
			SpawnFrequency = 0.25f,
			AgilePercentage = 20f,
			KamikazePercentage = 25f,
			TankPercentage = 8f,
			RaptorPercentage = 5f
		},

		new WaveConfig {
			id = 45,
			RandomSeed = 45,
			Difficulty = 1,
			Checkpoint = true,
			EnemyCount = 55,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 30f,
			TankPercentage = 8f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 46,
			RandomSeed = 46,
			Difficulty = 1,
			EnemyCount = 40,
			SpawnFrequency = 0.4f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 5f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 47,
			RandomSeed = 47,
			Difficulty = 1,
			EnemyCount = 45,
			SpawnFrequency = 0.35f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 8f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 48,
			RandomSeed = 48,
			Difficulty = 1,
			EnemyCount = 50,
			SpawnFrequency = 0.3f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 10f,
			RaptorPercentage = 10f
		},

		new WaveConfig {
			id = 49,
			RandomSeed = 49,
			Difficulty = 1,
			EnemyCount = 55,
			SpawnFrequency = 0.25f,
			AgilePercentage = 20f,
			KamikazePercentage = 10f,
			TankPercentage = 10f,
			RaptorPercentage = 15f
		},

		new WaveConfig {
			id = 50,
			RandomSeed = 50,
			Difficulty = 1,
			Checkpoint = true,
			EnemyCount = 60,
			SpawnFrequency = 0.25f,
			AgilePercentage = 25f,
			KamikazePercentage = 15f,
			TankPercentage = 12f,
			RaptorPercentage = 15f
		},

	};

	/// <summary>
	/// Resets progress to 0, after which GetLatestReachedCheckpoint returns wave 1 and
	/// GetLatestWave finds no id 0 and falls back to the endless wave.
	/// </summary>
	public static void ClearProgression()
	{
		PlayerPrefs.SetInt(LastWavePlayedKey, 0);
	}

	/// <summary>
	/// Linear search by id that also records progress: any successful lookup of an id higher than
	/// the stored one saves it, so merely fetching a wave counts as reaching it.
	/// </summary>
	public static WaveConfig GetWaveById(int id){
		
		foreach (WaveConfig wave in Waves)			
			if (wave.id == id)
			{
				int lastPlayedWaveId = PlayerPrefs.GetInt(LastWavePlayedKey, 0);
				// Progress only grows: with 12 stored, asking for 7 leaves 12 and asking for 13
				// stores 13, and the endless id -1 never raises a stored value of 0 or more.
				if (id > lastPlayedWaveId)
				{
					PlayerPrefs.SetInt(LastWavePlayedKey, id);
				}
				return wave;
				
			}

		// Unknown ids, including 0 on a fresh profile, are logged and answered with the endless
		// wave.
		Debug.LogError("[WaveConfig] No Level matching id : " + id + " Returning Endless");
		// The recursion ends at once because id -1 is in the table, and it leaves progress
		// unchanged while the stored value is 0 or more.
		return GetWaveById(-1);
	}

	/// <summary>
	/// Walks down from the saved id to the nearest checkpoint at or below it.
	/// </summary>
	public static WaveConfig GetLatestReachedCheckpoint()
	{
		int lastPlayedWaveId = PlayerPrefs.GetInt(LastWavePlayedKey, 0);
		// Trace: with 23 stored, indices 23, 22 and 21 are not checkpoints and 20 is, so wave 20
		// is returned; the saved id must be a valid index, at most 50.
		for (int i = lastPlayedWaveId ; i > 0; i--) {
			if (Waves[i].Checkpoint)
				return Waves[i];
		}
		// Only reached when the stored id is 0 or less, because wave 1 is itself a checkpoint;
		// index 1 holds wave 1.
		return Waves[1];
	}

	/// <summary>
	/// Returns the highest wave reached, or the endless wave when none is stored; the lookup
	/// rewrites the same id, so progress is unchanged.
	/// </summary>
	public static WaveConfig GetLatestWave()
	{
		int lastPlayedWaveId = PlayerPrefs.GetInt(LastWavePlayedKey, 0);

		return GetWaveById(lastPlayedWaveId);
	}

}
