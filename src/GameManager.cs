/*
 * Tracks game state and score, and shows either the HUD or the game-over screen. Retry sets a
 * static flag and reloads Gameplay; the next GameManager copies that flag into Retrying on Awake
 * and clears it, so the flag lasts for exactly one level load.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public enum GameState { INGAME, GAMEOVER }

	public GameObject HUD;
	public Text ScoreText;
	public GameObject GameOverScreen;

	public GameState CurrentGameState { get; private set; }
	public int CurrentScore { get; private set; }
	public bool Retrying { get; private set; }

	// Set by Retry, taken by the GameManager of the next level.
	private static bool m_RetryRequested;

	void Awake() {
		Instance = this;
		Retrying = m_RetryRequested;
		m_RetryRequested = false;
	}

	public void StartGameplay() {
		CurrentGameState = GameState.INGAME;
	}

	public void ShowHUD(bool show) {
		HUD.SetActive(show);
	}

	public void AddScore(int points) {
		SetScore(CurrentScore + points);
	}

	public void SetScore(int score) {
		CurrentScore = score;
		// The label shows the plain integer: AddScore(10) at a score of 25 sets 35 and the text
		// "35".
		ScoreText.text = score.ToString();
	}

	public void GameOver() {
		CurrentGameState = GameState.GAMEOVER;
		ShowHUD(false);
		GameOverScreen.SetActive(true);
		if (AchievementManager.Instance != null) {
			AchievementManager.Instance.UpdateAllAchievements();
		}
	}

	public void Retry() {
		if (PromoManager.Instance != null) {
			// The retry is counted before the level reloads.
			PromoManager.Instance.IncrementRetries();
		}
		m_RetryRequested = true;
		Application.LoadLevel("Gameplay");
	}
}
