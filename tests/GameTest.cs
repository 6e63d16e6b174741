using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the game keeps static state, so tests run one at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a host on one of the example's scenes, driven by the host's typed commands.
/// Each test starts and ends with the game's static state and the saved settings cleared.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		Dispose ();
	}

	public void Dispose ()
	{
		GameManager.paused = false;
		GameManager.easyMode = false;
		PlayerPrefs.DeleteAll ();
	}

	protected static Host host;

	protected static void Start (string scene, params string[] commands)
	{
		host = new Host (scene);
		Sounds ();
		Run (commands);
	}

	protected static void Run (params string[] commands)
	{
		foreach (string command in commands) {
			Assert.Equal ("", host.Run (command));
		}
	}

	// the first object of that name, active or not
	protected static GameObject Find (string name)
	{
		foreach (GameObject obj in Engine.objects) {
			if (obj.name == name) {
				return obj;
			}
		}
		return null;
	}

	protected static T Get<T> (string name)
	{
		return Find (name).GetComponent<T> ();
	}

	protected static bool Shown (string name)
	{
		return Find (name) != null && Find (name).activeInHierarchy;
	}

	protected static Player player { get { return Get<Player> ("Player"); } }

	protected static Vector3 Position (string name)
	{
		return Find (name).transform.position;
	}

	protected static void Place (string name, float x, float y)
	{
		Find (name).transform.position = new Vector3 (x, y, 0);
	}

	protected static string Text (string name)
	{
		return Get<Text> (name).text;
	}

	// the sounds played since the last call
	protected static string Sounds ()
	{
		string sounds = string.Join (", ", AudioSource.played);
		AudioSource.played.Clear ();
		return sounds;
	}
}
