// Stand-in for the Unity engine's services: Time, Input, Screen, Camera, Resources, Application, PlayerPrefs, Debug.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.s_DeltaTime; } }
		public static float time { get { return Engine.s_Time; } }
		public static float timeSinceLevelLoad { get { return Engine.s_Time - Engine.s_LevelStart; } }
		/// <summary>
		/// Derived from the frame count at 60 frames per second in this stub, unlike Unity, which
		/// reports real elapsed time whatever the frame rate or timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.s_Frame / 60f; } }
	}

	public enum KeyCode { None, Space, Escape, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.s_Touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the one stored touch is returned; with no touch, Nullable.Value
		/// throws InvalidOperationException, whereas Unity throws ArgumentException for an index
		/// out of range.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { position = Engine.s_Touch.Value }; }
		public static bool GetKeyDown(KeyCode key) { return Engine.s_Keys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain writable fields fixed at 480 by 800 here, unlike Unity, where these are read-only
		/// properties that follow the real window.
		/// </summary>
		public static int width = 480, height = 800;
	}

	/// <summary>Orthographic, looking along +z; Render only fills the target with the background colour.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
		public RenderTexture targetTexture;

		public static Camera main {
			get {
				return Engine.SceneObjects().Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}

		public void Render()
		{
			if (targetTexture != null)
				for (int i = 0; i < targetTexture.m_Pixels.Length; i++)
					targetTexture.m_Pixels[i] = backgroundColor;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			return Engine.s_Resources.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public enum SystemLanguage { English, French }

	public static class Application
	{
		/// <summary>Follows the machine's language, as on a device: French when the UI culture is French.</summary>
		public static SystemLanguage systemLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English;
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	/// <summary>Kept in memory; Save writes them to Engine.PrefsFile when one is named.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_Values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void Save() { Engine.SavePrefs(); }
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			Engine.Logs.Add(line);
			Console.WriteLine(kind == "Log" ? message : line);
		}

		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
	}
}
