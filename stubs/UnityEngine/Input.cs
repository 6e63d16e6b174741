// Stand-in for the Unity engine's input: the host feeds it; a button or key edge lasts one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly HashSet<string> buttonsUp = new HashSet<string>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>
		/// An axis never set reads 0 here, where Unity throws for an axis not set up in its input
		/// settings.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// not Unity API: what the host types
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
		public static void ReleaseButton(string buttonName) { buttonsUp.Add(buttonName); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			buttonsUp.Clear();
			keysDown.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			axes.Clear();
		}
	}
}
