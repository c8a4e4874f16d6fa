/*
 * Checks gameplay end to end: starting, continuing and retrying games, wave progression and saved
 * progress, weapons, enemy movement, the shield, power-ups, debug keys and WaveConfig lookups.
 * Each test drives the game by placing touches and spawns through Play, then stepping frames with
 * Engine.RunFrames and reading singletons such as GameManager.Instance and EnemyManager.Instance,
 * PlayerPrefs, Engine.Logs and recorded audio. Because that state is static, every test begins
 * with Engine.Reset, Play.NewGame or the Quiet helper. The frame counts and positions in the tests
 * are the expected timings and geometry of the game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// PlayerPrefs key with the highest wave reached; tests seed it before a relaunch and read it
	/// back after play.
	/// </summary>
	const string LastWave = "user_lastPlayedWave";

	/// <summary>A new game without the wave's own spawns.</summary>
	static Ship Quiet()
	{
		Play.NewGame();
		// Stopping EnemyManager's scheduled calls means only enemies spawned by the test appear;
		// clearing the logs lets later error checks see only the test's own output.
		EnemyManager.Instance.CancelInvoke();
		Engine.Logs.Clear();
		return Ship.Instance;
	}

	/// <summary>With a finger on the screen, an enemy reaches the ship.</summary>
	static void HitWhileTouching()
	{
		// The touch gets one frame to register before the enemy appears. The enemy spawns at
		// (-0.3, -3.6), next to (0, -3.5), where the ship's explosion is later asserted, so it
		// hits on the following frame.
		Play.TouchAt(3, 0);
		Engine.RunFrames(1);
		Play.Spawn("Normal", -0.3f, -3.6f);
		Engine.RunFrames(1);
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so this doubles as an "is shown" check.
	/// </summary>
	static bool Active(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Instantiated objects carry the "(Clone)" suffix, so this counts spawned copies of a prefab.
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects().Count(g => g.name == name + "(Clone)"); }
	/// <summary>
	/// Sound effects go through the AudioSource on "Managers"; this counts how often a clip with
	/// the given name was played there.
	/// </summary>
	static int Played(string clip) { return Play.Get<AudioSource>("Managers").Played.Count(c => c.name == clip); }

	[Fact]
	public void NewGameClearsProgressAndStartsWaveOneWithTheTutorial()
	{
		Engine.Reset();
		// The saved record of 12 shows that StartNewGame resets progress to 1 rather than keeping
		// it.
		PlayerPrefs.SetInt(LastWave, 12);
		Play.Relaunch();
		Engine.Logs.Clear();
		Play.Get<OLF_Starter>("Starter").StartNewGame();
		Engine.RunFrames(2);
		Assert.Equal("Gameplay", Application.loadedLevelName);
		Assert.Equal(1, EnemyManager.Instance.CurrentWave.id);
		Assert.Equal("Wave 1", Play.Text("Wave Text"));
		Assert.Equal(1, PlayerPrefs.GetInt(LastWave));
		Assert.True(Active("Tuto"));
		Assert.Contains("Game/Start/New Game/0", GoogleAnalytics.Hits);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void ContinueStartsTheLastCheckpointShownOnTheMenu()
	{
		Engine.Reset();
		// Wave 7 falls back to the checkpoint at wave 5 on the menu; continuing starts there but
		// keeps the record at 7.
		PlayerPrefs.SetInt(LastWave, 7);
		Play.Relaunch();
		Assert.Equal("from Wave 5", Play.Text("Current Wave Text"));
		Play.Get<OLF_Starter>("Starter").ContinueFromCheckpoint();
		Engine.RunFrames(2);
		Assert.Equal(5, EnemyManager.Instance.CurrentWave.id);
		Assert.Equal("Wave 5", Play.Text("Wave Text"));
		Assert.Equal(7, PlayerPrefs.GetInt(LastWave));
		Assert.Contains("Game/Start/From Checkpoint/0", GoogleAnalytics.Hits);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void RetryRestartsTheWaveOfDeathAndEveryThirdRetryShowsAnAd(int wave)
	{
		// Wave 4 lies between the checkpoints 1 and 5 seen in the other tests, so the case for 4
		// shows that a retry restarts the exact wave of death, not a checkpoint.
		Quiet();
		EnemyManager.Instance.StartWave(wave);
		HitWhileTouching();
		Assert.True(Active("Game Over Screen"));
		// The emptiness check runs before each retry, so the single ad can only come with the last
		// of UnityAdsEveryXRetries retries.
		for (int i = 1; i <= GameConstants.Instance.UnityAdsEveryXRetries; i++)
		{
			Assert.Empty(Advertisement.Shown);
			GameManager.Instance.Retry();
			Engine.RunFrames(2);
			Assert.Equal(wave, EnemyManager.Instance.CurrentWave.id);
			Assert.Equal("Wave " + wave, Play.Text("Wave Text"));
		}
		Assert.Single(Advertisement.Shown);
	}

	[Fact]
	public void WavesSpawnTheirCountThenTheNextStartsIsSavedAndEndlessFollowsTheLast()
	{
		Play.NewGame();
		// Invincibility keeps the ship alive for the whole run, so only the wave timing matters.
		Ship.Instance.ActivateInvincibility();
		EnemyManager em = EnemyManager.Instance;
		// Wave 1 is a checkpoint, so the start plays both banners and both sounds once.
		Assert.Equal(1, Play.Get<Animation>("Wave Text").PlayCount);
		Assert.Equal(1, Play.Get<Animation>("Checkpoint Text").PlayCount);
		Assert.Equal(1, Played("Wave"));
		Assert.Equal(1, Played("Checkpoint"));
		// After 850 frames all 20 enemies of wave 1 are out and the wave is waiting in
		// FINAL_PHASE. 300 more frames start wave 2, which is saved, and its checkpoint banner
		// does not replay.
		Engine.RunFrames(850);
		Assert.Equal(EnemyManager.WaveState.FINAL_PHASE, em.CurrentWaveState);
		Assert.Equal(20, em.SpawnedEnemies);
		Assert.Equal(1, em.CurrentWave.id);
		Engine.RunFrames(300);
		Assert.Equal("Wave 2", Play.Text("Wave Text"));
		Assert.Equal(2, PlayerPrefs.GetInt(LastWave));
		Assert.Equal(1, Play.Get<Animation>("Checkpoint Text").PlayCount);
		// Wave 50 is the last one; once it ends, endless mode follows with id -1 and no number in
		// its banner, and the record stays at 50.
		em.StartWave(50);
		Engine.RunFrames(1300);
		Assert.Equal(-1, em.CurrentWave.id);
		Assert.Equal("Keep fighting!", Play.Text("Wave Text"));
		Assert.Equal(50, PlayerPrefs.GetInt(LastWave));
	}

	[Fact]
	public void TouchTurnsTheCanonFiresAndAKillScoresExplodesAndShakes()
	{
		Ship ship = Quiet();
		GameObject enemy = Play.Spawn("Normal", 1.2f, -2f);
		// From (0, -3.5), the touch at (3, -0.5) lies on the 45 degree diagonal (0.707, 0.707);
		// the assertion expects the canon's up axis along the opposite diagonal.
		Play.TouchAt(3, -0.5f);
		Engine.RunFrames(20);
		Vector3 up = ship.Canon.transform.up;
		Assert.True(Vector3.Distance(new Vector3(-0.707f, -0.707f, 0), up) < 0.01f, up.ToString());
		Assert.Equal(2, Play.Get<AudioSource>("Blaster").Played.Count);
		Assert.True(enemy == null);
		// The score is 101 after one kill and 102 after two in the power-up test, so each kill
		// adds one.
		Assert.Equal(101, GameManager.Instance.CurrentScore);
		Assert.Equal("101", Play.Text("Score Text"));
		// The explosion, the camera's shake animation and the death sound all follow from the one
		// kill.
		Assert.True(Play.Get<Animator>("Explosion 1").GetCurrentAnimatorStateInfo(0).IsName("Explosion"));
		Assert.Equal(1, Play.Get<Animation>("Main Camera").PlayCount);
		Assert.Equal(1, Played("Normal Death"));
	}

	[Fact]
	public void ShotgunFiresThreeSpreadShotsLeavingTheScreenAndTheLaserBeamDamagesWhatLiesInItsPath()
	{
		Quiet();
		GunManager guns = Play.Get<GunManager>("GunManager");
		guns.SwitchToNextGun();
		Play.TouchAt(-2.5f, 0);
		Engine.RunFrames(1);
		// The direction from the shotgun to the finger is the reference for the pellets' spread.
		Vector2 toFinger = ((Vector2)(new Vector3(-2.5f, 0, 0) - Play.Get<Shotgun>("Shotgun").transform.position)).normalized;
		// The 2D cross product toFinger × v is negative on one side of the aim, near zero along it
		// and positive on the other side. Sorting the three values should give exactly one of
		// each.
		float[] sides = Engine.SceneObjects().Where(g => g.name == "Pellet(Clone)").Select(g => g.GetComponent<Rigidbody2D>().velocity.normalized).Select(v => toFinger.x * v.y - toFinger.y * v.x).OrderBy(s => s).ToArray();
		Assert.Equal(3, sides.Length);
		Assert.True(sides[0] < 0 && System.Math.Abs(sides[1]) < 1e-5 && sides[2] > 0);
		guns.SwitchToNextGun();
		// The laser then targets a tank directly under the finger at (1.5, 1).
		GameObject enemy = Play.Spawn("Tank", 1.5f, 1f);
		Play.TouchAt(1.5f, 1f);
		Engine.RunFrames(12);
		// Twelve frames of beam already remove life; sixty more destroy the tank, whose kill
		// charges the power-up.
		Assert.True(enemy.GetComponent<Enemy>().Life < 5);
		Engine.RunFrames(60);
		Assert.True(enemy == null);
		Assert.Equal(101, GameManager.Instance.CurrentScore);
		Assert.True(Ship.Instance.EquippedPowerUp.Available);
		// By now every pellet has left the screen and been removed.
		Assert.Equal(0, Count("Pellet"));
	}

	[Fact]
	public void SwitchToNextGunShowsItsNameAndIsRememberedInANewGame()
	{
		Play.NewGame();
		Assert.Equal("Blaster", Play.Text("Gun Name Text"));
		// Guns cycle Blaster, Shotgun, Laser Rifle and back to Blaster, so two switches reach the
		// rifle.
		Play.Get<GunManager>("GunManager").SwitchToNextGun();
		Play.Get<GunManager>("GunManager").SwitchToNextGun();
		Assert.Equal("Laser Rifle", Play.Text("Gun Name Text"));
		// The rifle stays equipped across a relaunch and a new game, and the cycle continues from
		// it.
		Play.Relaunch();
		Play.Get<OLF_Starter>("Starter").StartNewGame();
		Engine.RunFrames(2);
		Assert.Equal("Laser Rifle", Play.Text("Gun Name Text"));
		Assert.IsType<LaserRifle>(Ship.Instance.EquippedWeapon);
		Play.Get<GunManager>("GunManager").SwitchToNextGun();
		Assert.Equal("Blaster", Play.Text("Gun Name Text"));
	}

	[Fact]
	public void EnemiesMoveTheirOwnWayAndThoseLeavingTheScreenLeaveTheWave()
	{
		Quiet();
		// Normal heads for (0, -3.5): from (2, 3.5) that is (-2, -7), normalized and scaled to
		// speed 0.5.
		Rigidbody2D normal = Play.Spawn("Normal", 2, 3.5f).GetComponent<Rigidbody2D>();
		GameObject kamikaze = Play.Spawn("Kamikaze", 1, 3);
		GameObject agile = Play.Spawn("Agile", 0, 6.5f);
		GameObject raptor = Play.Spawn("Raptor", -1, 6);
		Engine.RunFrames(45);
		Assert.True(normal.velocity == new Vector2(-2, -7).normalized * 0.5f);
		// Kamikaze first falls straight down at speed 2, then dives faster than 5.9 toward the
		// lower left with one Boost sound.
		Assert.True(kamikaze.GetComponent<Rigidbody2D>().velocity == new Vector2(0, -2));
		// Agile and Raptor drift right past x of 1.5 and 3.
		Assert.True(agile.transform.position.x > 1.5f);
		Assert.True(raptor.transform.position.x > 3);
		Engine.RunFrames(55);
		Vector2 dive = kamikaze.GetComponent<Rigidbody2D>().velocity;
		Assert.True(dive.magnitude > 5.9f && dive.x < 0 && dive.y < 0, dive.ToString());
		Assert.Equal(1, Played("Boost"));
		Enemy escaped = kamikaze.GetComponent<Enemy>();
		// 100 more frames take the kamikaze off screen; it is destroyed and leaves EnemiesInPlay,
		// while the slower Normal stays listed.
		Engine.RunFrames(100);
		Assert.True(kamikaze == null);
		Assert.DoesNotContain(escaped, EnemyManager.Instance.EnemiesInPlay);
		Assert.Contains(normal.GetComponent<Enemy>(), EnemyManager.Instance.EnemiesInPlay);
	}

	[Fact]
	public void ATankStopsTheShockwaveThatGoesThroughOtherEnemies()
	{
		Quiet();
		Enemy tank = Play.Spawn("Tank", -2, 0).GetComponent<Enemy>();
		Play.Spawn("Normal", 2, 0);
		GameObject stopped = Play.Spawn("Shockwave", -2, -2);
		GameObject through = Play.Spawn("Shockwave", 2, -2);
		// Both shockwaves fly straight up: one through the tank at (-2, 0), the other through the
		// Normal at (2, 0).
		stopped.GetComponent<Bullet>().Fire(new Vector3(-2, 5, 0));
		through.GetComponent<Bullet>().Fire(new Vector3(2, 5, 0));
		Engine.RunFrames(40);
		// The tank absorbs its shockwave and drops to 3 life; the other shockwave kills the Normal
		// and keeps going.
		Assert.True(stopped == null);
		Assert.True(through != null);
		Assert.Equal(3, tank.Life);
		Assert.Equal(101, GameManager.Instance.CurrentScore);
		PowerUp power = Ship.Instance.EquippedPowerUp;
		// The single kill leaves the power-up uncharged; one more unit of cooldown makes it
		// available.
		Assert.False(power.Available);
		power.ReduceCooldown(1);
		Assert.True(power.Available);
	}

	[Fact]
	public void ReleasedTheShieldTakesThreeHitsAndTheNextDestroysTheShip()
	{
		Ship ship = Quiet();
		Shield shield = ship.EquippedShield;
		// With no finger down, the ship starts in SHIELD state.
		Assert.Equal(Ship.ShipState.SHIELD, ship.CurrentState);
		// Three Normals 0.3 apart hit the shield in the same frame, using up its force of 3.
		for (int i = 0; i < 3; i++)
			Play.Spawn("Normal", -0.3f + 0.3f * i, -3.6f);
		Engine.RunFrames(2);
		Assert.Equal(0, shield.CurrentForce);
		// Shattering emits 30 particles, plays its sound and hides the shield, but the game goes
		// on.
		Assert.Equal(30, shield.m_ParticleSystem.EmittedCount);
		Assert.Equal(1, Played("Shield Shatter"));
		Assert.False(shield.gameObject.activeSelf);
		Assert.Equal(GameManager.GameState.INGAME, GameManager.Instance.CurrentGameState);
		// The next hit, with no shield left, ends the game at the ship's spot (0, -3.5).
		Play.Spawn("Normal", 0, -3.6f);
		Engine.RunFrames(1);
		Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.Instance.CurrentGameState);
		Assert.True(Active("Game Over Screen"));
		Assert.False(Active("HUD"));
		Assert.Equal(new Vector3(0, -3.5f, 0), Play.Get<Animator>("Explosion 1").transform.position);
		Assert.Equal(1, Played("Ship Death"));
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void TouchingLowersTheShieldSoAHitDestroysTheShip()
	{
		Ship ship = Quiet();
		HitWhileTouching();
		// While touching, the shield takes no damage and keeps its force of 3, yet the hit is
		// fatal.
		Assert.Equal(3, ship.EquippedShield.CurrentForce);
		Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.Instance.CurrentGameState);
	}

	[Fact]
	public void KillsChargeTheDoubleGunWhoseShockwaveGrowsUntilItWearsOff()
	{
		Ship ship = Quiet();
		Play.Spawn("Tank", 0, 2);
		// The finger at (0, 4) is beyond the tank at (0, 2), so shots go through it; 100 frames
		// are enough to kill it and charge the power-up.
		Play.TouchAt(0, 4);
		Engine.RunFrames(100);
		Assert.Equal(101, GameManager.Instance.CurrentScore);
		Assert.True(ship.EquippedPowerUp.Available);
		Assert.Equal(0, Count("Shockwave"));
		// Using the power-up adds a shockwave gun; its first shockwave grows past scale 1.9 within
		// 30 frames.
		ship.TryUsePowerUp();
		Engine.RunFrames(1);
		GameObject wave = GameObject.Find("Shockwave(Clone)");
		Engine.RunFrames(30);
		Assert.True(wave.transform.localScale.x > 1.9f);
		Assert.False(ship.EquippedPowerUp.Available);
		// About 300 frames after use the secondary weapon is off, and the following 120 frames add
		// no shockwave shots.
		Engine.RunFrames(270);
		Assert.False(ship.SecondaryWeaponActivated);
		int shots = Play.Get<AudioSource>("Shockwave Gun").Played.Count;
		Engine.RunFrames(120);
		Assert.Equal(shots, Play.Get<AudioSource>("Shockwave Gun").Played.Count);
	}

	[Fact]
	public void KillAllEnemiesSlowDownTimeAndSuperShieldApplyAndWearOff()
	{
		Ship ship = Quiet();
		Play.Spawn("Normal", -2, 4);
		Play.Spawn("Agile", 2, 4);
		Engine.RunFrames(1);
		// Each power-up needs a cooldown of 5 here, so ReduceCooldown(5) makes each one usable at
		// once.
		ship.EquippedPowerUp = Play.Get<KillAllEnemies>("KillAllEnemies");
		ship.EquippedPowerUp.ReduceCooldown(5);
		ship.TryUsePowerUp();
		// KillAllEnemies removes both enemies and scores them, from 100 to 102.
		Assert.Empty(EnemyManager.Instance.EnemiesInPlay);
		Assert.Equal(102, GameManager.Instance.CurrentScore);
		ship.EquippedPowerUp = Play.Get<SlowDownTime>("SlowDownTime");
		ship.EquippedPowerUp.ReduceCooldown(5);
		ship.TryUsePowerUp();
		// SlowDownTime halves timeScale, and it is back to 1 after 185 frames.
		Assert.Equal(0.5f, Time.timeScale);
		Engine.RunFrames(185);
		Assert.Equal(1f, Time.timeScale);
		ship.EquippedPowerUp = Play.Get<SuperShield>("SuperShield");
		ship.EquippedPowerUp.ReduceCooldown(5);
		ship.TryUsePowerUp();
		// Under SuperShield the hit while touching is survived; after 300 frames it has worn off
		// and the same hit ends the game.
		HitWhileTouching();
		Assert.Equal(GameManager.GameState.INGAME, GameManager.Instance.CurrentGameState);
		Engine.RunFrames(300);
		HitWhileTouching();
		Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.Instance.CurrentGameState);
	}

	[Fact]
	public void PowerUpIsAvailableOnceChargedAndNotReusedWhileInUse()
	{
		Ship ship = Quiet();
		PowerUp power = ship.EquippedPowerUp;
		// A cooldown of 5 must be paid off: at 4, TryUsePowerUp does nothing.
		power.ReduceCooldown(4);
		ship.TryUsePowerUp();
		Assert.False(power.Available);
		Assert.False(ship.SecondaryWeaponActivated);
		power.ReduceCooldown(1);
		ship.TryUsePowerUp();
		Assert.True(ship.SecondaryWeaponActivated);
		Assert.False(power.Available);
		// Recharged while the secondary weapon is still running, the power-up is not spent again
		// and stays available.
		power.ReduceCooldown(5);
		Engine.RunFrames(60);
		ship.TryUsePowerUp();
		Assert.True(power.Available);
		Engine.RunFrames(250);
		Assert.False(ship.SecondaryWeaponActivated);
	}

	[Fact]
	public void DebugKeysSpawnShowTheBannersAndPrintTheStatistics()
	{
		Quiet();
		// All three keys are pressed in one frame, so the assertions check their combined effect:
		// one Normal spawned, a "Wave 47" banner, a second checkpoint banner play and two
		// statistics lines logged.
		Engine.PressKey(KeyCode.S);
		Engine.PressKey(KeyCode.X);
		Engine.PressKey(KeyCode.Space);
		Engine.RunFrames(1);
		Assert.Equal(1, EnemyManager.Instance.SpawnedEnemies);
		Assert.Equal(1, Count("Normal"));
		Assert.Equal("Wave 47", Play.Text("Wave Text"));
		Assert.Equal(2, Play.Get<Animation>("Checkpoint Text").PlayCount);
		Assert.Contains("Log: Number of sessions : 1", Engine.Logs);
		Assert.Contains("Log: Games played since session start : 1", Engine.Logs);
	}

	[Fact]
	public void WaveLookupsRaiseTheRecordOnlyUpwardAndUnknownIdsGiveEndless()
	{
		Engine.Reset();
		// Right after a reset the record is 0; no wave has id 0, so an error is logged and endless
		// mode (-1) is returned.
		Assert.Equal(-1, WaveConfig.GetLatestWave().id);
		Assert.Contains(Engine.Logs, l => l.StartsWith("Error: [WaveConfig] No Level matching id : 0"));
		// Lookups raise the record: 7 sets it to 7, 3 leaves it, and 51, past the last wave, gives
		// endless mode without changing it.
		Assert.Equal(7, WaveConfig.GetWaveById(7).id);
		Assert.Equal(3, WaveConfig.GetWaveById(3).id);
		Assert.Equal(-1, WaveConfig.GetWaveById(51).id);
		Assert.Equal(7, PlayerPrefs.GetInt(LastWave));
		Assert.Equal(7, WaveConfig.GetLatestWave().id);
		WaveConfig.ClearProgression();
		// A default of -5 that reads back as 0 shows that ClearProgression stores 0 rather than
		// deleting the key.
		Assert.Equal(0, PlayerPrefs.GetInt(LastWave, -5));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(23, 20)]
	[InlineData(50, 50)]
	public void TheLatestCheckpointIsTheLastReachedOne(int reached, int checkpoint)
	{
		Engine.Reset();
		PlayerPrefs.SetInt(LastWave, reached);
		Assert.Equal(checkpoint, WaveConfig.GetLatestReachedCheckpoint().id);
	}

	[Fact]
	public void SpawnsFollowTheWavesMixWithItsBoost()
	{
		Quiet();
		// The four percentages total 75; the rest of the 1000 spawns are Normals.
		EnemyManager.Instance.StartWave(new WaveConfig { AgilePercentage = 10, KamikazePercentage = 20, TankPercentage = 30, RaptorPercentage = 15, EnemyCount = 1000 });
		for (int i = 0; i < 1000; i++)
			EnemyManager.Instance.SpawnEnemy();
		string[] names = { "Agile", "Kamikaze", "Tank", "Raptor", "Normal" };
		// The expected share for each type is out of 101 in integer division: Agile 10 * 1000 /
		// 101 = 99, accepted from 59 to 139; Normal 26 * 1000 / 101 = 257, accepted from 217 to
		// 297.
		int[] shares = { 10, 20, 30, 15, 26 };
		for (int i = 0; i < 5; i++)
			Assert.InRange(Count(names[i]), shares[i] * 1000 / 101 - 40, shares[i] * 1000 / 101 + 40);
		Assert.Equal(EnemyManager.WaveState.FINAL_PHASE, EnemyManager.Instance.CurrentWaveState);
		// Normals in this wave move at 3.5, against 0.5 in the enemy-movement test.
		Assert.Equal(3.5f, GameObject.Find("Normal(Clone)").GetComponent<Rigidbody2D>().velocity.magnitude, 3);
	}
}
