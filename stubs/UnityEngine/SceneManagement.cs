// Stand-in for the Unity engine's scene loading and saved settings.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		internal static string activeScene;

		// done at the end of the frame
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
	}
}

namespace UnityEngine
{
	// kept in a small text file in the working directory, read on first use
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						string[] parts = line.Split('=');
						values[parts[0]] = int.Parse(parts[1]);
					}
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Values()[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values())
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(file, lines);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			File.Delete(file);
		}
	}
}
