// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Models scene objects as in Unity: a destroyed Object compares equal to null, each GameObject
	/// keeps its Transform as its first component, and adding a component or activating an object
	/// wakes it through Engine. Unlike Unity, activation changes send no OnEnable or OnDisable.
	/// </summary>
	public class Object
	{
		internal bool m_Destroyed;
		public virtual string name { get; set; }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.m_Destroyed, bn = (object)b == null || b.m_Destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			Transform t = obj is GameObject ? ((GameObject)obj).transform : ((Component)obj).transform;
			// Unity applies DontDestroyOnLoad only to root objects and warns for a child. Here it
			// walks up and keeps the child's whole root hierarchy.
			while (t.parent != null)
				t = t.parent;
			t.gameObject.m_Kept = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_Kept, m_IsAsset;
		public string tag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Attach(new Transform());
			Engine.s_Objects.Add(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			m_Active = value;
			if (value)
				Engine.Wake(this);
		}

		void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform) {
				// A RectTransform takes the place of the plain Transform.
				Transform old = transform, t = (Transform)c;
				t.m_GameObject = this;
				t.m_Parent = old.m_Parent;
				t.m_Children = old.m_Children;
				t.localPosition = old.localPosition;
				t.localRotation = old.localRotation;
				t.localScale = old.localScale;
				foreach (Transform child in t.m_Children)
					child.m_Parent = t;
				if (t.m_Parent != null)
					t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
				m_Components[0] = t;
				return t;
			}
			Attach(c);
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy)
				return new T[0];
			return m_Components.OfType<T>().Concat(transform.m_Children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}

		public static GameObject Find(string name)
		{
			// Unity's GameObject.Find also accepts a path such as "A/B". Here only an active
			// object whose whole name matches is found.
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return m_Parent; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>Keeps the local values, so the child moves with its new parent.</summary>
		public void SetParent(Transform p)
		{
			// Unity's one-argument SetParent keeps the world position and adjusts the local values
			// instead, while here localPosition, localRotation and localScale are never
			// recomputed.
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null)
				p.m_Children.Add(this);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null)
				p = m_Parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>A child by name, or a path of names such as "A/B"; inactive children included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.m_Children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		/// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners[0] = TransformPoint(new Vector3(-w, -h));
			corners[1] = TransformPoint(new Vector3(-w, h));
			corners[2] = TransformPoint(new Vector3(w, h));
			corners[3] = TransformPoint(new Vector3(w, -h));
		}
	}

	public class HideInInspector : Attribute { }
}
