// Stand-in for the Unity engine's physics, media and UI components, kept as plain data: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps physics, media and UI components as plain data that tests read back. Sounds and
	/// animations are counted, not played, so AudioSource.isPlaying stays true until Stop and
	/// Animation.isPlaying stays true for good, unlike Unity, where they turn false when the clip
	/// ends.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name) { return new AudioClip { name = name }; }
	}

	/// <summary>Remembers what it played (Played, with the volume scale of each in m_Scales).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f, pitch = 1f;
		public List<AudioClip> Played = new List<AudioClip>();
		List<float> m_Scales = new List<float>();
		bool m_Playing;

		/// <summary>The volume of each sound played: a sound follows its source's volume while it plays, so it is read now.</summary>
		public IEnumerable<float> Volumes { get { return m_Scales.Select(s => s * volume); } }
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; Played.Add(clip); m_Scales.Add(1f); }
		public void Stop() { m_Playing = false; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { Played.Add(c); m_Scales.Add(volumeScale); }
	}

	public class Animation : Behaviour
	{
		public int PlayCount;
		public bool isPlaying { get { return PlayCount > 0; } }
		public bool Play() { PlayCount++; return true; }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public bool IsName(string name) { return m_Name == name; }
	}

	/// <summary>A trigger puts the animator in the state of that name for one second.</summary>
	public class Animator : Behaviour
	{
		string m_State;
		float m_Until;
		public void SetTrigger(string name) { m_State = name; m_Until = Time.time + 1f; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { m_Name = Time.time < m_Until ? m_State : "Idle" }; }
	}

	public class ParticleSystem : Component
	{
		public int EmittedCount;
		public void Emit(int count) { EmittedCount += count; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];

		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 n = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
				for (int k = 0; k < 3; k++)
					normals[triangles[i + k]] = (normals[triangles[i + k]] + n).normalized;
			}
		}
		/// <summary>
		/// Unity recomputes the bounds from the vertices here, but this does nothing.
		/// </summary>
		public void RecalculateBounds() { }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		internal Color[] m_Pixels;
		public int width, height;
		internal Texture(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; }
		public Color GetPixel(int x, int y) { return m_Pixels[y * width + x]; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : base(width, height) { }
		public void SetPixel(int x, int y, Color c) { m_Pixels[y * width + x] = c; }

		/// <summary>Copies the rectangle of RenderTexture.active to (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, from.GetPixel((int)source.x + x, (int)source.y + y));
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
