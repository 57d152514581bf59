// Stand-in for the Unity engine (UnityEngine): only what the game's scripts, the start and the
// tests call. Engine.Frame plays the engine's frame loop; there is no rendering, no scene file and
// no physics beyond Physics.Raycast against BoxColliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Numerics - b.Numerics);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
		internal N.Vector3 Numerics => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		internal N.Quaternion value;
		public static readonly Quaternion identity = new Quaternion { value = N.Quaternion.Identity };

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			N.Vector3 from = N.Vector3.Normalize(fromDirection.Numerics), to = N.Vector3.Normalize(toDirection.Numerics);
			float dot = N.Vector3.Dot(from, to);
			N.Vector3 axis = N.Vector3.Cross(from, dot < -0.99999f ? N.Vector3.UnitX : to);
			// Opposite directions: a half turn about any axis at right angles to them.
			if (dot < -0.99999f)
				return new Quaternion { value = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.LengthSquared() < 1e-6f ? N.Vector3.UnitY : axis), MathF.PI) };
			return new Quaternion { value = N.Quaternion.Normalize(new N.Quaternion(axis, 1 + dot)) };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.Numerics, rotation.value));
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Copies the components but no children, unlike Unity, which copies the whole
			// hierarchy. The copies are memberwise, so reference fields stay shared.
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in original.components)
				copy.Add(component.Copy());
			return copy;
		}

		/// <summary>
		/// Removes the object at once and ignores a component passed in, unlike Unity, which
		/// destroys either kind at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { Engine.objects.Remove(obj as GameObject); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// Awake is never called here, unlike Unity, which calls it when the component is added;
		/// Start waits for the next Engine.Frame as in Unity.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() => Add(new T());
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Calls the method, private too, on each of the object's components, as Unity does.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				component.Call(methodName, value);
		}

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour behaviour)
				behaviour.started = false;
			return copy;
		}

		internal void Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => parent == null ? this : parent.root;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }

		/// <summary>
		/// What the routine yields is ignored, and each later step runs once per frame after
		/// Update. Unity, by contrast, honours waits such as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add(routine);
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }

	public class Collision
	{
		public Transform transform;

		public Collision(Collider collider) { transform = collider.transform; }
	}

	public class Rigidbody : Component { public bool useGravity = true; }

	public class CanvasGroup : Component { public float alpha = 1; }

	public class Animator : Component
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public string playedState;

		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) => (bool)values.GetValueOrDefault(name, false);
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) => (int)values.GetValueOrDefault(name, 0);
		public void SetLayerWeight(int layerIndex, float weight) { values["layer " + layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) => (float)values.GetValueOrDefault("layer " + layerIndex, 1f);
		public void Play(string stateName) { playedState = stateName; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Only BoxColliders on active objects are tested, as axis-aligned boxes with their
		/// rotation ignored. Unity tests every collider type and honours rotation.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			N.Vector3 o = origin.Numerics, d = N.Vector3.Normalize(direction.Numerics);
			foreach (BoxCollider box in Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<BoxCollider>()))
			{
				N.Vector3 min = box.transform.position.Numerics - box.size.Numerics / 2, max = min + box.size.Numerics;
				float enter = 0, exit = maxDistance;
				int face = -1;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (o[i] < min[i] || o[i] > max[i])
							exit = -1;
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					if (MathF.Min(t1, t2) > enter)
					{
						enter = MathF.Min(t1, t2);
						face = i;
					}
					exit = MathF.Min(exit, MathF.Max(t1, t2));
				}
				// No face entered ahead: the ray starts inside the box, or the box is behind it; no hit.
				if (face < 0 || enter > exit)
					continue;
				N.Vector3 normal = default;
				normal[face] = -MathF.Sign(d[face]);
				hitInfo = new RaycastHit { point = Vector3.From(o + d * enter), normal = Vector3.From(normal), transform = box.transform };
				maxDistance = enter;
			}
			return hitInfo.transform != null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() => level;
	}

	public static class Application
	{
		/// <summary>
		/// Fixed at false in this stub.
		/// </summary>
		public static bool isEditor => false;
		public static int loadedLevel { get; private set; }

		/// <summary>
		/// Ends the scene that was there: its objects, Invokes and coroutines are gone.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.objects.Clear();
			Engine.invokes.Clear();
			Engine.coroutines.Clear();
			loadedLevel = index;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public class WaitForEndOfFrame { }

	/// <summary>
	/// The frame loop that Unity runs itself.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Call("Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				invokes.Remove(due);
				due.behaviour.Call(due.method);
			}
			foreach (IEnumerator routine in coroutines.ToArray())
				if (!routine.MoveNext())
					coroutines.Remove(routine);
		}
	}
}
