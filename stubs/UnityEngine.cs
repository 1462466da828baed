// Stand-in for UnityEngine, the Unity 4 engine that the scripts in src/ run in; not a rebuild. It holds the
// members the scripts call and, in Engine, the engine's own part: the scene list, the objects, one frame
// (Start, Update, coroutines, a physics step of axis-aligned boxes) and the scene load at its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// The only asset is a blank prefab, so a clone is a new empty object.
		public static Object Instantiate(Object original)
		{
			return new GameObject(original.name + "(Clone)");
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public bool kept;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		// Sees active objects only.
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
		public bool started;
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.AngleAxis((float)(yaw * 180 / Math.PI), Vector3.up) * Quaternion.AngleAxis((float)(pitch * 180 / Math.PI), new Vector3(1, 0, 0));
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(eulers.y, Vector3.up) * Quaternion.AngleAxis(eulers.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(eulers.z, Vector3.forward);
			// Only Space.World is called: the turn is about the world's axes.
			rotation = turn * rotation;
		}
	}

	public enum Space { World }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float s = (float)Math.Sin(angle * Math.PI / 360);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(angle * Math.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// v + w t + u x t, with t = 2 u x v and u the vector part
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty,
				v.y + q.w * ty + q.z * tx - q.x * tz,
				v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	// An orthographic camera looking along z, one unit a pixel, the screen's origin at its place.
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
		}
	}

	// An axis-aligned box of the given size about the object's place.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		public float Min(int axis) { return transform.position[axis] - size[axis] / 2; }
		public float Max(int axis) { return transform.position[axis] + size[axis] / 2; }

		public bool Overlaps(Collider other)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Max(i) <= other.Min(i) || other.Max(i) <= Min(i))
				{
					return false;
				}
			}
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioSource : Component
	{
		public bool mute;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return clips[name]; } }
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Physics
	{
		// The nearest active collider on the ray, by slabs.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.Active<Collider>())
			{
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0)
					{
						far = o < c.Min(i) || o > c.Max(i) ? -1 : far;
						continue;
					}
					float t1 = (c.Min(i) - o) / d, t2 = (c.Max(i) - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < nearest)
				{
					nearest = near;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	// A tap's position and press, held by the start for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool pressed;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && pressed;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		// The load happens at the end of the frame.
		public static void LoadLevel(string name)
		{
			if (Engine.scenes.Any(s => s.Key == name))
			{
				Engine.pending = name;
			}
			else
			{
				Console.WriteLine("Error: level '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(index >= 0 && index < Engine.scenes.Count ? Engine.scenes[index].Key : "#" + index);
		}

		public static void LoadLevelAsync(string name)
		{
			// Unity's LoadLevelAsync returns an AsyncOperation and loads over later frames; here
			// it returns nothing and is the same end-of-frame load as LoadLevel.
			LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	// The keys are kept in a small file beside the program.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		public static Dictionary<string, int> keys;

		static Dictionary<string, int> Keys()
		{
			if (keys == null)
			{
				keys = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return keys;
		}

		public static int GetInt(string key)
		{
			int value;
			return Keys().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			// Unity keeps PlayerPrefs in the platform's own store and writes them on quit or on
			// PlayerPrefs.Save; here each SetInt rewrites the whole file at once as key=value
			// lines.
			Keys()[key] = value;
			File.WriteAllLines(path, keys.Select(k => k.Key + "=" + k.Value));
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Assets are the files of the Resources folder shipped beside the program.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")) ? new Object { name = path } : null;
		}
	}

	// The engine's own part, which Unity keeps out of sight.
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string pending;
		static float clock;
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
		}

		public static List<T> Active<T>()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		// Calls a message method of a behaviour, public or not; an exception is logged, as Unity does.
		public static void Send(Component target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + " in " + target.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		public static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			if (Resume(routine))
			{
				routines.Add(routine);
			}
		}

		static bool Resume(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.until = clock + (wait == null ? 0 : wait.seconds);
			return true;
		}

		// Forgets every object and the save's cache, then loads scene 0: a new start of the program.
		public static void Start()
		{
			objects.Clear();
			routines.Clear();
			PlayerPrefs.keys = null;
			Time.timeScale = 1;
			clock = 0;
			Load(scenes[0].Key);
		}

		static void Load(string name)
		{
			pending = null;
			objects.RemoveAll(o => !o.kept);
			routines.RemoveAll(r => !r.owner.gameObject.kept);
			touching.Clear();
			Application.loadedLevelName = name;
			scenes.First(s => s.Key == name).Value();
		}

		public static void Frame()
		{
			// Unity's deltaTime follows the real frame time; here each frame is a fixed 0.02 s
			// times timeScale, so at timeScale 0.5 the clock moves 0.01 a frame.
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeSelf))
			{
				Send(b, "Update");
			}
			// A routine started in this frame's Start or Update that yields anything but
			// WaitForSeconds gets until equal to the current clock, so it resumes later in this
			// same frame; Unity would wait for the next frame.
			foreach (Routine r in routines.ToList().Where(r => r.until <= clock && r.owner.gameObject.activeSelf))
			{
				if (!Resume(r))
				{
					routines.Remove(r);
				}
			}
			if (Time.timeScale > 0)
			{
				Step();
			}
			if (pending != null)
			{
				Load(pending);
			}
		}

		// Moves each body by its velocity, then tells both objects of each pair that overlaps with a trigger.
		static void Step()
		{
			foreach (Rigidbody body in Active<Rigidbody>())
			{
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> colliders = Active<Collider>();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					// Unity sends trigger messages only when one of the pair has a Rigidbody, and
					// it sends OnTriggerEnter first. Here any pair with a trigger counts, and
					// OnTriggerStay comes from the first overlapping frame with no OnTriggerEnter.
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
					{
						now.Add(Tuple.Create(colliders[i], colliders[j]));
						Tell(colliders[i], colliders[j], "OnTriggerStay");
					}
				}
			}
			foreach (Tuple<Collider, Collider> pair in touching.Where(p => !now.Contains(p)))
			{
				Tell(pair.Item1, pair.Item2, "OnTriggerExit");
			}
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>())
			{
				Send(m, message, b);
			}
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>())
			{
				Send(m, message, a);
			}
		}
	}
}
