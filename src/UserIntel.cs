using UnityEngine;
using System;
using System.Globalization;

public class UserIntel : Singleton<UserIntel> {

	// PlayerPrefs Keys for values
	private const string Key_FirstSessionDateTime = "FirstSessionDateTime";
	private const string Key_NumberOfSessions = "NumberOfSessions";
	private const string Key_TotalTimeSpent = "TotalTimeSpent";
	private const string Key_AlreadyRated = "Already Rated";
	private const string FMT = "O";
	
	// Current singleton instance
	public static UserIntel Instance;

	// Private members
	private float m_SessionStartTime;
	private int m_GameSinceSessionStart = 0;

	#region Public Fields
	/// <summary>
	/// Gets the duration of the current session.
	/// </summary>
	public float CurrentSessionDuration{
		get{
			return Time.time - m_SessionStartTime;
		}
	}

	/// <summary>
	/// Gets the number of games played since the current session started.
	/// </summary>
	public int GamesPlayedSinceSessionStart{
		get{
			return m_GameSinceSessionStart;
		}
	}

	/// <summary>
	/// Gets the DateTime for the first session that was played by the user.
	/// </summary>
	public DateTime FirstSessionDateTime{
		get{
			// Fall back to now if no first session was registered
			string now = System.DateTime.Now.ToString(FMT);
			string firstSession = PlayerPrefs.GetString(Key_FirstSessionDateTime, now);
			System.DateTime dateTimeValue;
			if(!System.DateTime.TryParseExact(firstSession, FMT, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTimeValue)){
				dateTimeValue = System.DateTime.Now;
			}
			
			return dateTimeValue;
		}
	}

	public bool AlreadyRated{
		get{
			int alreadyRated = PlayerPrefs.GetInt(Key_AlreadyRated, 0);

			if(alreadyRated == 1){
				return true;
			}else{
				return false;
			}
		}
	}

	public void PlayerRatedGame(){
		PlayerPrefs.SetInt(Key_AlreadyRated,1);
	}

	void Update(){
		// Secret DEBUG
		if(Input.GetKeyDown(KeyCode.Space)){
			Debug.Log("First session was : "+FirstSessionDateTime);
			Debug.Log("Number of sessions : "+SessionCount);
			Debug.Log("Total time spent : "+TotalTimeSpent);
			Debug.Log("Games played since session start : "+GamesPlayedSinceSessionStart);
		}
	}

	/// <summary>
	/// Gets the session count for this user.
	/// </summary>
	public int SessionCount{
		get{
			if(PlayerPrefs.HasKey(Key_NumberOfSessions)){
				int nbSession = PlayerPrefs.GetInt(Key_NumberOfSessions,0);
				return nbSession;
			}else{
				return 0;
			}
		}
	}

	/// <summary>
	/// Gets the days since first launch.
	/// </summary>
	public int DaysSinceFirstLaunch{
		get{
			return (DateTime.Now - FirstSessionDateTime).Days;
		}
	}

	/// <summary>
	/// Gets the total time user has spent playing the game.
	/// </summary>
	public float TotalTimeSpent{
		get{
			return PlayerPrefs.GetFloat(Key_TotalTimeSpent,0f);
		}
	}
	#endregion

	#region MonoBehaviour functions
	// Setup the singleton
	void Awake(){
		if(Instance == null){
			Instance = this;
		}else{
			Debug.LogWarning("[UserIntel] Another instance of Singleton already exists. Destroying this.");
			Destroy(this.gameObject);
			Destroy(this);
		}
	}

	// Stay alive throughout levels
	void Start(){
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(this.gameObject);

		// Register informations
		RegisterFirstSessionTime();
		StartSession();
	}

	#region Session Register Methods
	// hasFocus is a state of the application that truly specify when you quit the app
	void OnApplicationFocus(bool focus){
		if(focus){
			StartSession();
		}else{
			EndSession();
		}
	}

	// Stocke la première session de l'utilisateur
	void RegisterFirstSessionTime(){
		// If the key DOES NOT exist yet, then it is an unregistered user
		if(PlayerPrefs.HasKey(Key_FirstSessionDateTime) == false){
			// Get Now
			string now = System.DateTime.Now.ToString(FMT);
			
			// Register First session date and time there
			PlayerPrefs.SetString(Key_FirstSessionDateTime,now);
		}else{
			Debug.Log("[UserIntel] User is a returning user.");
		}
	}

	// register a new session for this user
	void RegisterSession(){
		PlayerPrefs.SetInt(Key_NumberOfSessions,SessionCount+1);
	}
	
	void StartSession(){
		m_SessionStartTime = Time.time;
		RegisterSession();
	}

	void EndSession(){
		// Calculate session duration and add it to the total time spent
		float TotalSpentOld = TotalTimeSpent;

		PlayerPrefs.SetFloat(Key_TotalTimeSpent,TotalSpentOld + CurrentSessionDuration);
	}

	/// <summary>
	/// Gets the average session time.
	/// </summary>
	/// <value>The average session time.</value>
	public float AverageSessionTime{
		get{
			float total = TotalTimeSpent;
			float count = SessionCount;
			float average = total/count;

			return average;
		}
	}
	#endregion
	#endregion

	#region Main game methods
	public void StartGameplay(){
		m_GameSinceSessionStart++;
	}
	#endregion
}
