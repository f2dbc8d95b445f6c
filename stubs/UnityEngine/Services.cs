// Stand-in for the game engine's services: time, input, box-collider physics, sound, animation,
// saved prefs and levels. What a player would see or hear is printed as one plain line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { LeftArrow, RightArrow, Space }

	public static class Time
	{
		// Scaled seconds: a fixed frame step times timeScale.
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool down, up;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return down && button == 0; }
		public static bool GetMouseButtonUp(int button) { return up && button == 0; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A box of the given size about its object's position.
	public class Collider : Behaviour
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal float Min(int axis) { return transform.position[axis] - size[axis] / 2; }
		internal float Max(int axis) { return transform.position[axis] + size[axis] / 2; }

		internal bool Overlaps(Collider other)
		{
			return Enumerable.Range(0, 3).All(i => Min(i) < other.Max(i) && other.Min(i) < Max(i));
		}
	}

	public static class Physics
	{
		// Colliders that the ray crosses within its length; not one that holds the ray's origin.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider box in Host.Colliders())
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0f)
					{
						if (o <= box.Min(i) || o >= box.Max(i))
							far = float.NegativeInfinity;
						continue;
					}
					float a = (box.Min(i) - o) / d, b = (box.Max(i) - o) / d;
					near = System.Math.Max(near, System.Math.Min(a, b));
					far = System.Math.Min(far, System.Math.Max(a, b));
				}
				if (near > 0f && near <= far && near <= maxDistance)
					hits.Add(new RaycastHit { collider = box });
			}
			return hits.ToArray();
		}
	}

	public class Renderer : Behaviour
	{
		public Bounds localBounds;

		public Bounds bounds { get { return new Bounds(transform.position + localBounds.center); } }
	}

	public class Animator : Behaviour
	{
		[System.NonSerialized] readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
		public string state;

		public void SetBool(string name, bool value) { flags[name] = value; }
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public new bool enabled
		{
			get { return base.enabled; }
			set
			{
				if (value != base.enabled)
					Host.Print(name + ": " + (value ? "playing" : "stopped"));
				base.enabled = value;
			}
		}

		public void PlayOneShot(AudioClip clip, float volume)
		{
			if (enabled)
				Host.Print("sound " + clip.name);
		}
	}

	// Saved ints: Save writes them to Host.PrefsFile, which the next start reads.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(Host.PrefsFile)
						? File.ReadAllLines(Host.PrefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(Host.PrefsFile, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// The level is loaded again at the end of the frame; DontDestroyOnLoad objects stay.
		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		public static void OpenURL(string url) { Host.Print("open " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message.ToString()); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
