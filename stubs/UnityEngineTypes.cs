// Stand-in for the Unity engine's values, components and services that the game's scripts call:
// vectors, colours, sprites, sounds, animators, 2D colliders, the camera, input, saved settings,
// random numbers and scene loading. Sounds, animations and particles only write a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			var Left = Distance(current, target);
			if (Left <= maxDistanceDelta || Left == 0f)
			{
				return target;
			}
			return new Vector2(current.x + (target.x - current.x) / Left * maxDistanceDelta, current.y + (target.y - current.y) / Left * maxDistanceDelta);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		/// <summary>
		/// Keeps the three angles as given and computes no rotation, unlike Unity, whose Euler
		/// builds a rotation quaternion; identity here is all zeros rather than Unity's w of 1.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	/// <summary>A blank placeholder picture: a name and a size.</summary>
	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name, float width = 1f, float height = 1f) { this.name = name; bounds.size = new Vector3(width, height, 0f); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class Animator : Behaviour
	{
		public string State;
		public void Play(string stateName) { State = stateName; Engine.Say(gameObject.name + " plays animation " + stateName); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; Engine.Say(gameObject.name + " plays sound " + clip?.name); }
		public void Pause() { isPlaying = false; Engine.Say(gameObject.name + " pauses sound " + clip?.name); }
		public void Stop() { isPlaying = false; Engine.Say(gameObject.name + " stops sound " + clip?.name); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { Engine.Say(gameObject.name + " plays particles"); }
		public void Stop() { Engine.Say(gameObject.name + " stops particles"); }
	}

	public class Rigidbody2D : Component { }

	public class Collider2D : Behaviour
	{
		internal virtual bool Overlaps(Collider2D other) { return false; }
		internal virtual bool Contains(Vector2 point) { return false; }
	}

	/// <summary>A box of its size times the object's scale, centred on the object.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		Vector2 Half { get { return new Vector2(Math.Abs(size.x * transform.localScale.x) / 2f, Math.Abs(size.y * transform.localScale.y) / 2f); } }

		/// <summary>
		/// Only two boxes are tested, from position and scale, with no rotation or offset, unlike
		/// Unity's 2D physics.
		/// </summary>
		internal override bool Overlaps(Collider2D other)
		{
			var Box = other as BoxCollider2D;
			Vector2 A = transform.position, B = other.transform.position;
			return Box != null && Math.Abs(A.x - B.x) < Half.x + Box.Half.x && Math.Abs(A.y - B.y) < Half.y + Box.Half.y;
		}

		internal override bool Contains(Vector2 point)
		{
			Vector2 A = transform.position;
			return Math.Abs(A.x - point.x) <= Half.x && Math.Abs(A.y - point.y) <= Half.y;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				var Found = GameObject.FindGameObjectWithTag("MainCamera");
				return Found?.GetComponent<Camera>();
			}
		}

		float Scale { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>The ray's origin is the world point under the pixel.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			var At = transform.position;
			return new Ray { origin = new Vector3(At.x + (pos.x - Screen.width / 2f) * Scale, At.y + (pos.y - Screen.height / 2f) * Scale, At.z) };
		}

		internal Vector3 WorldToScreenPoint(Vector2 point)
		{
			var At = transform.position;
			return new Vector3((point.x - At.x) / Scale + Screen.width / 2f, (point.y - At.y) / Scale + Screen.height / 2f);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Camera.main != null ? Camera.main.WorldToScreenPoint(Engine.Pointer) : (Vector3)Engine.Pointer; } }
		/// <summary>
		/// Only button 0 is ever reported, through Engine.Released, unlike Unity, which reports
		/// each mouse button.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.Released; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1920 by 1080 here, unlike Unity, which gives the window's real
		/// size; the camera's pixel conversions use these numbers.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameLength; } }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random Source = new System.Random();
		public static void InitState(int seed) { Source = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : Source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)(Source.Next(0, 1000001) / 1000000.0) * (max - min); }
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> Values = new SortedDictionary<string, int>();
		public static int GetInt(string key) { return Values.TryGetValue(key, out var Value) ? Value : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say("log: " + message); }
	}

	public static class Application
	{
		/// <summary>
		/// Only writes the address as a line, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Say("opens " + url); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite, overrideSprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
