/*
 * Runs the game with no display. It loads saved preferences if the file exists, registers the
 * levels, opens Menu and runs one frame, then reads one command per line from standard input until
 * input ends, and finally saves preferences. Each line is split on spaces and tabs, and its first
 * word chooses the action in Run. A bad or unknown command is reported on standard error and the
 * loop carries on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Stands in for the Unity player: builds the levels and plays the commands typed on standard input.
public static class Program {

	public static int Main(string[] args) {
		// A different path is used only when "--prefs" is the first argument and the path follows
		// it.
		string prefs = args.Length > 1 && args[0] == "--prefs" ? args[1] : "player.prefs";
		Engine.PrefsFile = prefs;
		if (File.Exists(prefs))
			Engine.LoadPrefs(prefs);
		Levels.Register();
		Engine.LoadLevel("Menu");
		Engine.RunFrames(1);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (t.Length == 0)
				continue;
			try {
				if (!Run(t))
					Console.Error.WriteLine("Unknown command: " + line);
			} catch (Exception e) {
				// Method.Invoke in Click wraps any thrown exception in another exception, so the
				// inner message is shown when there is one.
				Console.Error.WriteLine("Bad command: " + line + " (" + (e.InnerException ?? e).Message + ")");
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	static bool Run(string[] t) {
		switch (t[0]) {
		case "frames": Engine.RunFrames(int.Parse(t[1])); return true;
		case "touch": Engine.Touch(new Vector2(Number(t[1]), Number(t[2]))); return true;
		case "release": Engine.Release(); return true;
		case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), t[1], true)); return true;
		case "dialog": AndroidRateUsPopUp.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), t[1], true)); return true;
		case "focus": Engine.Focus(bool.Parse(t[1])); return true;
		case "show": Show(); return true;
		case "click": Click(t[1], t[2], t.Length > 3 ? t[3] : null); return true;
		}
		return false;
	}

	static float Number(string s) {
		// The invariant culture reads "0.5" the same way on every system locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Calls the public instance method with that name and with zero or one parameter on every
	/// component of the object. The argument is converted to the parameter's type, and enum values
	/// are matched by name ignoring case, so "click Retry Retry" reaches GameManager.Retry.
	/// </summary>
	static void Click(string name, string method, string arg) {
		GameObject go = GameObject.Find(name);
		int called = 0;
		if (go != null)
			foreach (Component c in go.GetComponents<Component>()) {
				MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
				if (m == null)
					continue;
				Type type = arg == null ? null : m.GetParameters()[0].ParameterType;
				m.Invoke(c, arg == null ? null : new object[] { type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) });
				called++;
			}
		if (called == 0)
			Console.Error.WriteLine("No active object " + name + " with a method " + method);
	}

	static void Show() {
		// Prints the name and world position of each active object, with its text in quotes when
		// it has a Text component.
		foreach (GameObject go in Engine.SceneObjects()) {
			if (!go.activeInHierarchy)
				continue;
			Vector3 p = go.transform.position;
			Text text = go.GetComponent<Text>();
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}, {3:0.00}){4}", go.name, p.x, p.y, p.z, text == null ? "" : " \"" + text.text + "\""));
		}
	}
}
