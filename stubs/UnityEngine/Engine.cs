// Stand-in for the Unity engine's player loop. Not Unity API: the calls the host makes to load
// scenes and run frames, as the engine itself would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// the host builds the named scene
		public static Action<string> buildScene;
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static string pendingScene;
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IReadOnlyList<GameObject> objects { get { return GameObject.all; } }

		// a fresh world, for a host started again in the same process
		public static void Reset()
		{
			GameObject.all.Clear();
			destroyed.Clear();
			touching.Clear();
			pendingScene = null;
			Input.Clear();
			AudioSource.played.Clear();
			Application.opened.Clear();
		}

		// scene objects are destroyed, DontDestroyOnLoad ones kept, then the host builds the scene
		public static void LoadScene(string sceneName)
		{
			GameObject.all.RemoveAll(obj => !obj.keep);
			SceneManagement.SceneManager.activeScene = sceneName;
			buildScene(sceneName);
		}

		// Start once before the first Update, Updates, collision enters, destroys, a pending load
		public static void RunFrame()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject obj in GameObject.all)
			{
				foreach (Component component in obj.components)
				{
					if (component is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (Runs(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Invoke(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (Runs(behaviour) && behaviour.started)
				{
					Invoke(behaviour, "Update");
				}
			}
			SendCollisions();
			foreach (GameObject obj in destroyed)
			{
				GameObject.all.Remove(obj);
			}
			destroyed.Clear();
			if (pendingScene != null)
			{
				string sceneName = pendingScene;
				pendingScene = null;
				LoadScene(sceneName);
			}
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Invoke(MonoBehaviour behaviour, string methodName, params object[] args)
		{
			(Type, string) key = (behaviour.GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				method = key.Item1.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			method?.Invoke(behaviour, args);
		}

		// OnCollisionEnter2D on both objects for each pair of boxes that overlap now and did not before
		static void SendCollisions()
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (GameObject obj in GameObject.all)
			{
				BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
				if (box != null && box.enabled && obj.activeInHierarchy)
				{
					boxes.Add(box);
				}
			}
			HashSet<long> now = new HashSet<long>();
			List<(GameObject, GameObject)> entered = new List<(GameObject, GameObject)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if (boxes[i].Overlaps(boxes[j]))
					{
						GameObject a = boxes[i].gameObject;
						GameObject b = boxes[j].gameObject;
						long pair = ((long)Math.Min(a.id, b.id) << 32) | (long)Math.Max(a.id, b.id);
						now.Add(pair);
						if (!touching.Contains(pair))
						{
							entered.Add((a, b));
						}
					}
				}
			}
			touching = now;
			foreach ((GameObject a, GameObject b) in entered)
			{
				a.Call("OnCollisionEnter2D", new Collision2D(b));
				b.Call("OnCollisionEnter2D", new Collision2D(a));
			}
		}
	}
}
