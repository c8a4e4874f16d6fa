using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the player program does: its levels on the engine stand-in, the Menu first.</summary>
static class Play
{
	public static void Menu(SystemLanguage language = SystemLanguage.English)
	{
		Engine.Reset();
		Application.systemLanguage = language;
		Launch();
	}

	/// <summary>Quits with the prefs saved, then launches the player again on the Menu.</summary>
	public static void Relaunch()
	{
		string file = Path.GetTempFileName();
		Engine.PrefsFile = file;
		PlayerPrefs.Save();
		Engine.Reset();
		Engine.LoadPrefs(file);
		File.Delete(file);
		Launch();
	}

	static void Launch()
	{
		PluginStandIns.Reset();
		Levels.Register();
		Engine.LoadLevel("Menu");
		Engine.RunFrames(2);
	}

	/// <summary>The menu's New Game button, then the first frames of the Gameplay level.</summary>
	public static void NewGame()
	{
		Menu();
		Get<OLF_Starter>("Starter").StartNewGame();
		Engine.RunFrames(2);
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }

	/// <summary>A finger held on the screen over a world point.</summary>
	public static void TouchAt(float x, float y) { Engine.Touch(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0))); }

	/// <summary>A copy of a registered prefab put into the scene, as EnemyManager and the weapons do.</summary>
	public static GameObject Spawn(string prefab, float x, float y)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0), Quaternion.identity);
	}
}
