// Stand-in for the Unity engine's host loop, not Unity's API: the control class that the player and the tests
// use to build levels, run frames and feed input, plus the life cycle, messages, invokes and 2D triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs levels, frames and input in place of Unity's player loop. Levels are builders
	/// registered by name and built at the start of the next frame, with Awake held back until the
	/// builder returns. Each frame then advances time, sends Start, moves bodies and sends trigger
	/// messages, sends Update, runs due invokes and ends with the deferred destroys. Unlike Unity,
	/// RunFrames sends no FixedUpdate or LateUpdate, and destroying an object sends no OnDestroy.
	/// </summary>
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour Target; public string Method; public float Time, Rate; }

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Invocation> s_Invokes = new List<Invocation>();
		static List<Object> s_ToDestroy = new List<Object>();
		static Dictionary<string, Action> s_Levels = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		static HashSet<Tuple<Collider2D, Collider2D>> s_Contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		internal static string s_PendingLevel;
		internal static HashSet<KeyCode> s_KeysNext = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>();
		internal static Vector2? s_Touch;
		internal static int s_Frame, s_Suspended;
		internal static float s_Time, s_DeltaTime, s_LevelStart;

		public static List<string> Logs = new List<string>();
		public static string PrefsFile;
		public static bool Building { get; private set; }

		public static void Reset()
		{
			foreach (GameObject g in s_Objects.ToList())
				DestroyNow(g);
			s_Objects.Clear();
			s_Invokes.Clear();
			s_ToDestroy.Clear();
			s_Levels.Clear();
			s_Resources.Clear();
			s_Contacts.Clear();
			s_KeysNext.Clear();
			s_Keys.Clear();
			PlayerPrefs.s_Values.Clear();
			Logs.Clear();
			s_PendingLevel = null;
			s_Touch = null;
			s_Frame = s_Suspended = 0;
			s_Time = s_DeltaTime = s_LevelStart = 0;
			Time.timeScale = 1;
			Random.seed = 0;
			PrefsFile = null;
			Building = false;
			RenderTexture.active = null;
			Application.systemLanguage = SystemLanguage.English;
		}

		public static void RegisterLevel(string name, Action builder) { s_Levels[name] = builder; }

		public static void RegisterResource(string name, Object asset)
		{
			if (asset is GameObject)
				MakeAsset((GameObject)asset);
			s_Resources[name] = asset;
		}

		/// <summary>Takes the object and its children out of the scene: a prefab, never updated, found or sent messages.</summary>
		public static void MakeAsset(GameObject go)
		{
			go.m_IsAsset = true;
			s_Objects.Remove(go);
			foreach (Transform child in go.transform.m_Children)
				MakeAsset(child.gameObject);
		}

		public static void LoadLevel(string name) { s_PendingLevel = name; }
		public static void Touch(Vector2 screenPoint) { s_Touch = screenPoint; }
		public static void Release() { s_Touch = null; }
		public static void PressKey(KeyCode key) { s_KeysNext.Add(key); }
		public static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed); }

		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.m_Awoken))
				Send(b, "OnApplicationFocus", focus);
		}

		public static void LoadPrefs(string path)
		{
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				if (p[0] == "int")
					PlayerPrefs.s_Values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "float")
					PlayerPrefs.s_Values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else
					PlayerPrefs.s_Values[p[1]] = p[2];
			}
		}

		internal static void SavePrefs()
		{
			if (PrefsFile == null)
				return;
			File.WriteAllLines(PrefsFile, PlayerPrefs.s_Values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
				+ "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		// One frame: pending level, time, Start, physics, Update, due invokes, end of frame.
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) {
				if (s_PendingLevel != null)
					Load();
				s_Frame++;
				// Unity measures deltaTime from real frame time, but here every frame lasts
				// exactly 1/60 second scaled by timeScale. At timeScale 0.5 each frame adds about
				// 0.00833 seconds.
				s_DeltaTime = Time.timeScale / 60f;
				s_Time += s_DeltaTime;
				s_Keys = s_KeysNext;
				s_KeysNext = new HashSet<KeyCode>();
				foreach (MonoBehaviour b in Behaviours().Where(b => b.m_Awoken && !b.m_Started).ToList())
					if (Alive(b)) {
						b.m_Started = true;
						Send(b, "Start");
					}
				// Unlike Unity, physics runs once per frame rather than on a fixed timestep. It
				// applies no gravity and no collision response, treats every overlapping pair as a
				// trigger, and never sends OnTriggerExit2D when a pair stops overlapping.
				Physics();
				foreach (MonoBehaviour b in Behaviours().Where(b => b.m_Started).ToList())
					if (Alive(b))
						Send(b, "Update");
				foreach (Invocation inv in s_Invokes.Where(v => v.Time <= s_Time).ToList()) {
					if (!s_Invokes.Contains(inv))
						continue;
					if (inv.Rate < 0)
						s_Invokes.Remove(inv);
					else
						inv.Time += inv.Rate;
					Send(inv.Target, inv.Method);
				}
				foreach (Object o in s_ToDestroy.ToList())
					DestroyNow(o);
				s_ToDestroy.Clear();
				s_Keys.Clear();
			}
		}

		static void Load()
		{
			string name = s_PendingLevel;
			s_PendingLevel = null;
			Action builder;
			if (!s_Levels.TryGetValue(name, out builder)) {
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.m_Kept).ToList())
				DestroyNow(g);
			s_LevelStart = s_Time;
			Application.loadedLevelName = name;
			Building = true;
			try {
				builder();
			} finally {
				Building = false;
			}
			foreach (GameObject g in SceneObjects().ToList())
				Wake(g);
		}

		static IEnumerable<MonoBehaviour> Behaviours() { return SceneObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()); }

		static bool Alive(MonoBehaviour b) { return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.m_IsAsset; }

		/// <summary>Awake, once, for the components of an active object and its children; deferred while a level is built.</summary>
		internal static void Wake(GameObject go)
		{
			if (Building || s_Suspended > 0 || go.m_IsAsset || go.m_Destroyed || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToList())
				if (!b.m_Awoken) {
					b.m_Awoken = true;
					Send(b, "Awake");
				}
			foreach (Transform child in go.transform.m_Children.ToList())
				Wake(child.gameObject);
		}

		/// <summary>Calls the method of that name on the component's type or its base types, private ones included, most derived first.</summary>
		internal static void Send(MonoBehaviour target, string method, params object[] args)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + method + "/" + args.Length;
			MethodInfo m;
			if (!s_Methods.TryGetValue(key, out m)) {
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				s_Methods[key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
		{
			s_Invokes.Add(new Invocation { Target = target, Method = method, Time = s_Time + delay, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(i => i.Target == target && (method == null || i.Method == method));
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null)
				s_ToDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = obj as Component;
				// Unity refuses to destroy a Transform and reports an error, while here the call
				// is silently ignored.
				if (c is Transform)
					return;
				obj.m_Destroyed = true;
				if (c != null && c.m_GameObject != null)
					c.m_GameObject.m_Components.Remove(c);
				s_Invokes.RemoveAll(i => i.Target == c);
				return;
			}
			foreach (Transform child in go.transform.m_Children.ToList())
				DestroyNow(child.gameObject);
			go.transform.SetParent(null);
			foreach (Component c in go.m_Components) {
				c.m_Destroyed = true;
				s_Invokes.RemoveAll(i => i.Target == c);
			}
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		/// <summary>
		/// Copies an object and its children: a new instance of each component, then its public fields, lists and
		/// arrays element by element, references into the original hierarchy pointed at the copy's counterparts.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			s_Suspended++;
			GameObject copy = Clone(source, map);
			// Unity's Instantiate copies serialized fields, including private SerializeField ones
			// and nested serializable objects. Here every public instance field is copied, arrays
			// and lists are rebuilt, and any other reference is shared with the original.
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			s_Suspended--;
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation.Value;
			}
			Wake(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.m_Active = source.m_Active;
			map[source] = go;
			foreach (Component c in source.m_Components)
				map[c] = c.GetType() == typeof(Transform) ? go.transform : go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.m_Children)
				Clone(child.gameObject, map).transform.SetParent(go.transform);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
				return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// 2D physics: velocities move their objects, then every overlapping pair of box colliders (one with a
		// rigidbody on it or above it) gets OnTriggerEnter2D on its first frame and OnTriggerStay2D after.
		static void Physics()
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				body.transform.position += (Vector3)body.velocity * s_DeltaTime;
			List<BoxCollider2D> colliders = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToList();
			List<Vector2[]> quads = colliders.Select(Corners).ToList();
			List<Rigidbody2D> bodies = colliders.Select(BodyOf).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !Overlap(quads[i], quads[j]))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create<Collider2D, Collider2D>(colliders[i], colliders[j]);
					string message = s_Contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					contacts.Add(pair);
					Trigger(colliders[i], bodies[i], colliders[j], message);
					Trigger(colliders[j], bodies[j], colliders[i], message);
				}
			s_Contacts = contacts;
		}

		static void Trigger(Collider2D self, Rigidbody2D body, Collider2D other, string message)
		{
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			if (body != null && body.gameObject != self.gameObject)
				targets.Add(body.gameObject);
			// Unity also sends trigger messages to disabled scripts, but here any behaviour that
			// is disabled, inactive or not yet awoken is skipped.
			foreach (GameObject g in targets)
				foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToList())
					if (Alive(b) && b.m_Awoken)
						Send(b, message, other);
		}

		static Rigidbody2D BodyOf(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody2D body = t.GetComponent<Rigidbody2D>();
				if (body != null)
					return body;
			}
			return null;
		}

		static Vector2[] Corners(BoxCollider2D c)
		{
			Vector2 h = c.size / 2, o = c.offset;
			return new Vector2[] {
				c.transform.TransformPoint(new Vector3(o.x - h.x, o.y - h.y)), c.transform.TransformPoint(new Vector3(o.x - h.x, o.y + h.y)),
				c.transform.TransformPoint(new Vector3(o.x + h.x, o.y + h.y)), c.transform.TransformPoint(new Vector3(o.x + h.x, o.y - h.y))
			};
		}

		// Separating axis test of two convex quadrilaterals.
		static bool Overlap(Vector2[] a, Vector2[] b)
		{
			foreach (Vector2[] poly in new[] { a, b })
				for (int i = 0; i < 4; i++) {
					Vector2 edge = poly[(i + 1) % 4] - poly[i];
					if (edge.magnitude < 1e-6f)
						continue;
					Vector2 axis = new Vector2(-edge.y, edge.x);
					float aMin = a.Min(p => Vector3.Dot(p, axis)), aMax = a.Max(p => Vector3.Dot(p, axis));
					float bMin = b.Min(p => Vector3.Dot(p, axis)), bMax = b.Max(p => Vector3.Dot(p, axis));
					if (aMax < bMin || bMax < aMin)
						return false;
				}
			return true;
		}
	}
}
