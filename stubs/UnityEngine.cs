// Stand-in for the Unity engine's objects and frame loop: only what the game's scripts call, plus
// the small surface (Engine) that player/ uses to build scenes and drive frames. No renderer: what
// a player would see or hear is written as a line with the game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	/// <summary>
	/// Destroyed objects here stay non-null, unlike Unity, where a destroyed Object compares equal
	/// to null.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool Destroyed;

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied here: a component given as the original becomes null
			// and Clone throws. Unity instead copies the component's object and returns the
			// matching component.
			var Copy = Engine.Clone(original as GameObject, null, new Dictionary<Object, Object>());
			Copy.transform.position = position;
			Copy.transform.rotation = rotation;
			return Copy as T;
		}

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroys.Add((Engine.Now + t, obj)); }

		/// <summary>
		/// A component passed here throws an invalid cast, unlike Unity, which keeps the
		/// component's root object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).Kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> Components = new List<Component>();
		internal bool Kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Sets only the flag; Unity would also send OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var Added = new T { gameObject = this, name = name };
			Components.Add(Added);
			return Added;
		}

		public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return Components.OfType<T>().ToArray(); }

		/// <summary>
		/// Any tag string is accepted and gives null when nothing matches, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;
		public Transform parent { get; private set; }
		internal readonly List<Transform> Children = new List<Transform>();

		public Vector3 position
		{
			// Adds the parents' local positions and ignores their rotation and scale, which Unity
			// applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index) { return Children[index]; }

		public void SetParent(Transform p)
		{
			var World = position;
			parent?.Children.Remove(this);
			parent = p;
			p?.Children.Add(this);
			position = World;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Started;

		public void Invoke(string methodName, float time) { Engine.Invokes.Add((Engine.Now + time, Engine.Sequence++, this, methodName)); }

		public void CancelInvoke() { Engine.Invokes.RemoveAll(i => i.Target == this); }
	}

	/// <summary>
	/// The engine's part: the scene's objects, the frame, the pointer, timed calls and triggers.
	/// </summary>
	public static class Engine
	{
		public const float FrameLength = 0.02f;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Lines = new List<string>();
		public static string SceneName;
		internal static double Now;
		internal static int Sequence;
		internal static readonly List<(double Due, int Order, MonoBehaviour Target, string Method)> Invokes = new List<(double, int, MonoBehaviour, string)>();
		internal static readonly List<(double Due, Object Target)> Destroys = new List<(double, Object)>();
		internal static Vector2 Pointer;
		internal static bool Released;
		static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static string PendingScene;
		static bool Pressed;
		static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>Writes what a player would see or hear, with the game time.</summary>
		public static void Say(string text)
		{
			var Line = string.Format("[{0,7:0.00}] {1}", Now, text);
			Lines.Add(Line);
			Console.WriteLine(Line);
		}

		public static void Register(string scene, Action build) { Scenes[scene] = build; }

		/// <summary>Forgets every object, timed call and saved setting: a fresh install.</summary>
		public static void Reset()
		{
			Objects.Clear(); Invokes.Clear(); Destroys.Clear(); Lines.Clear(); Touching.Clear();
			PlayerPrefs.Values.Clear();
			Now = 0; PendingScene = null; Pressed = Released = false;
		}

		public static void LoadScene(string scene)
		{
			if (!Scenes.ContainsKey(scene))
			{
				Say("no scene named " + scene);
				return;
			}
			foreach (var Gone in Objects.Where(o => o.transform.parent == null && !o.Kept).ToList())
			{
				Remove(Gone);
			}
			Touching.Clear();
			SceneName = scene;
			Scenes[scene]();
			Say("scene " + scene + " loaded");
		}

		/// <summary>Keeps an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject original)
		{
			Objects.Remove(original);
			foreach (var Child in original.transform.Children)
			{
				Prefab(Child.gameObject);
			}
			return original;
		}

		/// <summary>Sets a serialized field, private or not, as the scene file does.</summary>
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>The scene's object of that name, active or not.</summary>
		public static GameObject Find(string name) { return Objects.FirstOrDefault(o => o.name == name); }

		public static void Press(Vector2 point) { Pointer = point; Pressed = true; Step(); }

		public static void Move(Vector2 point) { Pointer = point; Step(); }

		public static void Release() { Released = true; Step(); }

		/// <summary>
		/// Sends only Start, Update, OnMouseDown and the trigger enter and exit messages; unlike
		/// Unity, no Awake, OnEnable, FixedUpdate, LateUpdate or other mouse messages.
		/// </summary>
		public static void Step()
		{
			Now += FrameLength;
			foreach (var Behaviour in Live())
			{
				if (!Behaviour.Started && Behaviour.gameObject.activeInHierarchy && !Behaviour.Destroyed)
				{
					Behaviour.Started = true;
					Send(Behaviour, "Start");
				}
			}
			Physics();
			if (Pressed)
			{
				Pressed = false;
				var Hit = Colliders().Where(c => c.Contains(Pointer))
					.OrderBy(c => c.transform.position.z)
					.ThenByDescending(c => c.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0)
					.ThenByDescending(c => Objects.IndexOf(c.gameObject)).FirstOrDefault();
				if (Hit != null)
				{
					SendAll(Hit.gameObject, "OnMouseDown");
				}
			}
			foreach (var Behaviour in Live())
			{
				if (Behaviour.Started && Behaviour.gameObject.activeInHierarchy && !Behaviour.Destroyed)
				{
					Send(Behaviour, "Update");
				}
			}
			Released = false;
			while (true)
			{
				var Due = Invokes.Where(i => i.Due <= Now + 1e-6).OrderBy(i => i.Due).ThenBy(i => i.Order).FirstOrDefault();
				if (Due.Target == null)
				{
					break;
				}
				Invokes.Remove(Due);
				if (!Due.Target.Destroyed && !Send(Due.Target, Due.Method))
				{
					Debug.Log(Due.Target.GetType().Name + " has no method " + Due.Method);
				}
			}
			foreach (var Gone in Destroys.Where(d => d.Due <= Now + 1e-6).ToList())
			{
				Destroys.Remove(Gone);
				if (Gone.Target is GameObject Object)
				{
					Remove(Object);
				}
				else if (Gone.Target is Component Component)
				{
					Component.Destroyed = true;
					Component.gameObject.Components.Remove(Component);
				}
			}
			if (PendingScene != null)
			{
				var Scene = PendingScene;
				PendingScene = null;
				LoadScene(Scene);
			}
		}

		internal static void RequestScene(string scene) { PendingScene = scene; }

		internal static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var Copy = new GameObject(original.transform.parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, activeSelf = original.activeSelf };
			map[original] = Copy;
			map[original.transform] = Copy.transform;
			Copy.transform.SetParent(parent);
			Copy.transform.localPosition = original.transform.localPosition;
			Copy.transform.localScale = original.transform.localScale;
			Copy.transform.rotation = original.transform.rotation;
			foreach (var Part in original.Components.Where(c => !(c is Transform)))
			{
				var Made = (Component)Part.Copy();
				map[Part] = Made;
				Copy.Components.Add(Made);
			}
			foreach (var Child in original.transform.Children.ToList())
			{
				Clone(Child.gameObject, Copy.transform, map);
			}
			if (parent == null)
			{
				foreach (var Made in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				{
					for (var Type = Made.GetType(); Type != null; Type = Type.BaseType)
					{
						foreach (var Field in Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (Field.GetValue(Made) is Object Old && map.TryGetValue(Old, out var New))
							{
								Field.SetValue(Made, New);
							}
						}
					}
				}
			}
			return Copy;
		}

		/// <summary>What is on screen now: each active object, then the saved settings.</summary>
		public static string Describe()
		{
			var Text = new System.Text.StringBuilder();
			foreach (var Shown in Objects.Where(o => o.activeInHierarchy))
			{
				var Renderer = Shown.GetComponent<SpriteRenderer>();
				var Image = Shown.GetComponent<UI.Image>();
				var Sprite = Renderer != null ? Renderer.sprite : Image?.overrideSprite ?? Image?.sprite;
				var Position = Shown.transform.position;
				Text.AppendFormat("{0} [{1}] at ({2:0.##}, {3:0.##})", Shown.name, Shown.tag, Position.x, Position.y);
				if (Sprite != null)
				{
					Text.Append(" sprite " + Sprite.name);
				}
				var Scale = new Vector2(1f, 1f);
				for (var Part = Shown.transform; Part != null; Part = Part.parent)
				{
					Scale = new Vector2(Scale.x * Part.localScale.x, Scale.y * Part.localScale.y);
				}
				if (Scale.x != 1f || Scale.y != 1f)
				{
					Text.AppendFormat(" scale {0:0.##} x {1:0.##}", Scale.x, Scale.y);
				}
				if (Renderer != null)
				{
					Text.AppendFormat(" alpha {0:0.##}{1}", Renderer.color.a, Renderer.enabled ? "" : " (hidden)");
				}
				if (Shown.GetComponent<Animator>()?.State is string State)
				{
					Text.Append(" playing " + State);
				}
				Text.AppendLine();
			}
			Text.Append("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Values.Select(p => p.Key + "=" + p.Value)));
			return Text.ToString();
		}

		static List<MonoBehaviour> Live() { return Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList(); }

		static List<Collider2D> Colliders()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<Collider2D>().Where(c => c.enabled).ToList();
		}

		static void Physics()
		{
			var Now = new HashSet<(Collider2D, Collider2D)>();
			var All = Colliders();
			for (var i = 0; i < All.Count; i++)
			{
				for (var j = i + 1; j < All.Count; j++)
				{
					// As in Unity, two colliders trigger each other only when one of their objects has a Rigidbody2D.
					if (All[i].Overlaps(All[j]) && (All[i].GetComponent<Rigidbody2D>() != null || All[j].GetComponent<Rigidbody2D>() != null))
					{
						Now.Add((All[i], All[j]));
					}
				}
			}
			foreach (var Pair in Now.Where(p => !Touching.Contains(p)).ToList())
			{
				// Trigger messages are sent for any overlap, whether or not either collider is a
				// trigger, and OnTriggerStay2D is never sent, unlike Unity.
				SendAll(Pair.Item1.gameObject, "OnTriggerEnter2D", Pair.Item2);
				SendAll(Pair.Item2.gameObject, "OnTriggerEnter2D", Pair.Item1);
			}
			foreach (var Pair in Touching.Where(p => !Now.Contains(p)).ToList())
			{
				SendAll(Pair.Item1.gameObject, "OnTriggerExit2D", Pair.Item2);
				SendAll(Pair.Item2.gameObject, "OnTriggerExit2D", Pair.Item1);
			}
			Touching = Now;
		}

		static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (var Behaviour in target.Components.OfType<MonoBehaviour>().ToList())
			{
				if (target.activeInHierarchy && !Behaviour.Destroyed)
				{
					Send(Behaviour, message, args);
				}
			}
		}

		static bool Send(MonoBehaviour target, string message, params object[] args)
		{
			var Method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Method?.Invoke(target, Method.GetParameters().Length == 0 ? null : args);
			return Method != null;
		}

		static void Remove(GameObject gone)
		{
			foreach (var Child in gone.transform.Children.ToList())
			{
				Remove(Child.gameObject);
			}
			gone.Destroyed = true;
			gone.Components.ForEach(c => c.Destroyed = true);
			gone.transform.parent?.Children.Remove(gone.transform);
			Objects.Remove(gone);
			Invokes.RemoveAll(i => i.Target.gameObject == gone);
		}
	}
}
