// Stand-in for the game engine that hosts these scripts (no renderer, no real physics): the
// objects, components and messages that the game's code uses. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string label;
		internal bool dead;

		public virtual string name { get { return label; } set { label = value; } }

		// A destroyed object compares equal to null and is false, as in the engine.
		public static implicit operator bool(Object obj) { return obj is not null && !obj.dead; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = part is null ? (GameObject)original : part.gameObject;
			GameObject copy = Host.Copy(source, source.name + "(Clone)", position, rotation, null);
			Host.WakeTree(copy);
			return part is null ? copy : copy.components[source.components.IndexOf(part)];
		}

		public static void Destroy(Object obj) { Host.Kill((GameObject)obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep, dying;

		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] parts)
		{
			this.name = name;
			transform = (Transform)Add(Array.Find(parts, p => p.IsSubclassOf(typeof(Transform))) ?? typeof(Transform));
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return self; } }

		internal bool Active { get { return self && (transform.parent is null || transform.parent.gameObject.Active); } }

		public bool CompareTag(string value) { return tag == value; }

		public void SetActive(bool value)
		{
			List<GameObject> tree = Tree();
			List<bool> was = tree.ConvertAll(g => g.Active);
			self = value;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].Active != was[i])
					Host.Switch(tree[i], was[i]);
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		internal Component Add(Type type)
		{
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			if (!Host.loading && transform is not null && Active)
				Host.Wake(this, false);
			return part;
		}

		public T GetComponent<T>()
		{
			foreach (Component part in components)
				if (part is T found)
					return found;
			return default(T);
		}

		// Itself and its active children, as the engine does by default.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Tree())
				if (go == this || go.Active)
					foreach (Component part in go.components)
						if (part is T match)
							found.Add(match);
			return found.ToArray();
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> tree = new List<GameObject> { this };
			foreach (Transform child in transform.children)
				tree.AddRange(child.gameObject.Tree());
			return tree;
		}
	}

	public class Component : Object
	{
		internal bool woke, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (woke && gameObject.Active && !gameObject.dying)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal List<Host.Routine> routines = new List<Host.Routine>();

		public void StartCoroutine(string methodName)
		{
			Host.Begin(this, methodName, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine) { Host.Begin(this, null, routine); }

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent
		{
			get { return up; }
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin;
	}
}
