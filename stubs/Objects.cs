// Stand-in for the Unity engine's scene objects (UnityEngine): not the engine, only the members
// that the project's scripts call, so that they run outside the editor.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		/// <summary>
		/// Clones a GameObject: the clone gets a component of each of the original's types, and
		/// Awake is called on each.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject (source.name);
			foreach (Component c in source.components) {
				if (!(c is Transform))
					clone.AddComponent (c.GetType ());
			}
			return clone;
		}

		public static void Destroy (Object obj)
		{
			foreach (Component c in ((GameObject)obj).components) {
				Engine.behaviours.Remove (c as MonoBehaviour);
				Engine.routines.RemoveAll (r => r.owner == c);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name = "")
		{
			this.name = name;
			transform = (Transform)Attach (typeof(Transform));
		}

		// Prefabs hold components that are not in the scene: no Awake, no Start or Update.
		internal Component Attach (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach (type);
			if (c is MonoBehaviour) {
				Engine.behaviours.Add ((MonoBehaviour)c);
				Engine.Call (c, "Awake");
			}
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Light : Component
	{
		public float intensity = 1f;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield at once; the frame step resumes it later.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}
}
