// Stand-in for the Unity engine's runtime services (UnityEngine): time, levels, logging,
// PlayerPrefs, Resources, and the engine's part in running scripts (Engine.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXWebPlayer,
		WindowsWebPlayer,
		LinuxPlayer
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";

		/// <summary>
		/// Ends the current scene's objects and coroutines, as loading a level does.
		/// </summary>
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Console.WriteLine ("Level loaded: " + name);
			Engine.behaviours.Clear ();
			Engine.routines.Clear ();
		}
	}

	public static class Debug
	{
		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}

		public static void LogWarning (object message)
		{
			Console.Error.WriteLine ("Warning: " + message);
		}
	}

	/// <summary>
	/// Keys live in memory for the run of the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out string value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}
	}

	/// <summary>
	/// Loads from the Resources folder beside the running program: NAME.prefab (one component type
	/// name a line) gives a GameObject, any other NAME.* file a TextAsset.
	/// </summary>
	public static class Resources
	{
		public static Object Load (string path)
		{
			string full = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists (Path.GetDirectoryName (full)))
				return null;
			string file = Directory.GetFiles (Path.GetDirectoryName (full), Path.GetFileName (full) + ".*").FirstOrDefault ();
			if (file == null)
				return null;
			if (Path.GetExtension (file) != ".prefab")
				return new TextAsset { name = path, bytes = File.ReadAllBytes (file) };

			GameObject prefab = new GameObject (path);
			foreach (string line in File.ReadAllLines (file).Where (l => l.Trim () != ""))
				prefab.Attach (AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (line.Trim ())).First (t => t != null));
			return prefab;
		}
	}

	/// <summary>
	/// The engine's part: each frame advances the time, calls Start once (as a coroutine when it
	/// returns IEnumerator) and Update on each live MonoBehaviour, then resumes the coroutines whose
	/// wait has passed.
	/// </summary>
	public static class Engine
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Routine> routines = new List<Routine> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (!b.started && behaviours.Contains (b)) {
					b.started = true;
					if (Call (b, "Start") is IEnumerator routine)
						Resume (b, routine);
				}
				if (behaviours.Contains (b))
					Call (b, "Update");
			}
			foreach (Routine r in routines.ToArray ()) {
				if (Time.time >= r.resumeAt && routines.Remove (r))
					Resume (r.owner, r.body);
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator body)
		{
			if (body.MoveNext ()) {
				WaitForSeconds wait = body.Current as WaitForSeconds;
				routines.Add (new Routine { owner = owner, body = body, resumeAt = Time.time + (wait == null ? 0 : wait.seconds) });
			}
		}

		internal static object Call (object target, string method)
		{
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return m == null ? null : m.Invoke (target, null);
		}
	}
}
