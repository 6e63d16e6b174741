// The start: a console host that does the engine's part for the game's scripts. It builds the
// persistent objects and the named scene, runs frames at 1/60 s and takes typed commands, one a
// line, until its input ends.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from typed commands. The constructor builds the persistent objects and the first
/// scene. Run turns each command line into axis or button input, a click, a message or a number of
/// frames, and returns the text to print.
/// </summary>
public class Host
{
	/// <summary>
	/// The start is done in three steps. Scenes.Build is handed over before any scene loads. The
	/// persistent objects are made and given their frame. Only then is the scene built.
	/// </summary>
	public Host (string scene)
	{
		Engine.Reset ();
		Engine.buildScene = Scenes.Build;
		// a boot frame starts the persistent objects, which keep themselves, then the scene loads
		Scenes.BuildPersistent ();
		Engine.RunFrame ();
		Engine.LoadScene (scene);
	}

	public static void Main (string[] args)
	{
		Host host;
		try {
			// With no argument the game starts in the Level scene. Scenes.Build throws an
			// ArgumentException for an unknown scene name, so such a name prints its message and
			// ends the program before any command is read.
			host = new Host (args.Length > 0 ? args [0] : "Level");
		} catch (ArgumentException e) {
			Console.WriteLine (e.Message);
			return;
		}
		// ReadLine returns null only when input ends, so the loop takes one command per line until
		// then.
		for (string line = Console.ReadLine (); line != null; line = Console.ReadLine ()) {
			try {
				Console.Write (host.Run (line));
			} catch (Exception e) {
				// A failing command only prints an error, and the loop goes on. The inner
				// exception's message is shown when there is one, otherwise the exception's own.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// runs one command and returns what it prints
	public string Run (string line)
	{
		// Only the first space splits the line, so the argument keeps its own spaces. For example,
		// "send Main Camera StartShake" gives the command "send" and the argument "Main Camera
		// StartShake".
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1].Trim () : "";
		switch (words [0]) {
		case "":
			return "";
		case "axis":
			string[] parts = arg.Split (' ');
			// This takes exactly a name and a number, as in "axis Horizontal -1". No frame runs
			// here, so the value is read only when a later command runs frames.
			if (parts.Length != 2 || !float.TryParse (parts [1], out float value)) {
				return "usage: axis <Horizontal|Vertical> <value>\n";
			}
			Input.SetAxis (parts [0], value);
			return "";
		case "down":
			// The commands down, up and key each run one frame after the change, so the scripts'
			// Update sees the input.
			Input.PressButton (arg);
			return Wait (1);
		case "up":
			Input.ReleaseButton (arg);
			return Wait (1);
		case "key":
			if (!Enum.TryParse (arg, out KeyCode key)) {
				return "unknown key: " + arg + "\n";
			}
			Input.PressKey (key);
			return Wait (1);
		case "wait":
			// A count of zero or less runs no frame. A count that is not a number prints the
			// usage.
			return int.TryParse (arg, out int frames) ? Wait (frames) : "usage: wait <frames>\n";
		case "click":
			// a click acts only on an enabled button active in the hierarchy
			Button button = GameObject.Find (arg)?.GetComponent<Button> ();
			// This message covers both cases: no active object of that name, or an object without
			// a Button. A Button that is found but disabled is ignored without a message.
			if (button == null) {
				return "no active button named " + arg + "\n";
			}
			if (button.enabled) {
				button.onClick.Invoke ();
			}
			return "";
		case "send":
			// The last space splits the object's name from the method, so names may hold spaces.
			// For example, "Main Camera StartShake" sends StartShake to "Main Camera". A split of
			// -1 means there is no method word.
			int split = arg.LastIndexOf (' ');
			GameObject target = split > 0 ? GameObject.Find (arg.Substring (0, split)) : null;
			if (target == null) {
				return "usage: send <active object> <method>\n";
			}
			target.SendMessage (arg.Substring (split + 1));
			return "";
		case "look":
			return Look (arg);
		default:
			return "unknown command: " + words [0] + "\n";
		}
	}

	static string Wait (int frames)
	{
		for (int i = 0; i < frames; i++) {
			Engine.RunFrame ();
		}
		return "";
	}

	// each active object whose name holds the word, then the sounds and addresses since the last look
	static string Look (string word)
	{
		StringBuilder text = new StringBuilder ();
		// Matching ignores case, and an empty word matches every active object.
		foreach (GameObject obj in Engine.objects) {
			if (obj.activeInHierarchy && obj.name.Contains (word, StringComparison.OrdinalIgnoreCase)) {
				text.Append (obj.name).Append (Describe (obj)).Append ('\n');
			}
		}
		text.Append ("sounds: ").Append (string.Join (", ", AudioSource.played)).Append ('\n');
		AudioSource.played.Clear ();
		// The opened line appears only when something was opened; the sounds line is always
		// printed.
		if (Application.opened.Count > 0) {
			text.Append ("opened: ").Append (string.Join (", ", Application.opened)).Append ('\n');
			Application.opened.Clear ();
		}
		text.Append ("scene ").Append (SceneManager.GetActiveScene ().name).Append (", paused ").Append (GameManager.paused).Append ('\n');
		return text.ToString ();
	}

	/// <summary>
	/// Builds the text that follows an object's name. A UI object gives its anchored position in
	/// whole units, as in " at (12, -40)". Any other object gives its world position to two places.
	/// Each component then adds what it shows.
	/// </summary>
	static string Describe (GameObject obj)
	{
		StringBuilder text = new StringBuilder ();
		Vector3 position = obj.transform.position;
		RectTransform rect = obj.GetComponent<RectTransform> ();
		if (rect != null) {
			text.Append ($" at ({rect.anchoredPosition.x:0}, {rect.anchoredPosition.y:0})");
		} else {
			text.Append ($" ({position.x:0.00}, {position.y:0.00})");
		}
		foreach (Component component in obj.GetComponents<Component> ()) {
			if (component is Text label) {
				text.Append ($" \"{label.text}\"").Append (Tint (label.color));
			} else if (component is Image image) {
				text.Append (image.sprite != null ? " sprite " + image.sprite.name : "").Append (Tint (image.color));
			} else if (component is SpriteRenderer sprite) {
				text.Append (Tint (sprite.color)).Append (sprite.flipX ? " flipX" : "").Append (sprite.flipY ? " flipY" : "");
				text.Append (sprite.material.shader != null ? " shader " + sprite.material.shader.name : "");
			} else if (component is Animator animator) {
				List<string> bools = new List<string> ();
				foreach (KeyValuePair<string, bool> pair in animator.bools) {
					if (pair.Value) {
						bools.Add (pair.Key);
					}
				}
				text.Append (bools.Count > 0 ? " [" + string.Join (", ", bools) + "]" : "");
			} else if (component is AudioSource source && source.clip != null) {
				text.Append ($" {source.clip.name} {(source.isPlaying ? "playing" : "stopped")} at {source.volume:0.##}");
			}
			// This check is separate from the chain above, so a disabled Text shows both its text
			// and " off:Text".
			if (component is Behaviour part && !part.enabled) {
				text.Append (" off:").Append (component.GetType ().Name);
			}
		}
		return text.ToString ();
	}

	// alpha, and the colour when it is not white or black
	static string Tint (Color color)
	{
		// Colours are compared exactly. White at half alpha gives " alpha 0.5". Opaque red gives "
		// colour (1, 0, 0)".
		bool plain = (color.r == 1 && color.g == 1 && color.b == 1) || (color.r == 0 && color.g == 0 && color.b == 0);
		return (color.a != 1 ? $" alpha {color.a:0.##}" : "") + (plain ? "" : $" colour ({color.r:0.##}, {color.g:0.##}, {color.b:0.##})");
	}
}
