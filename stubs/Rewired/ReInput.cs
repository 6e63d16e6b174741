// Stand-in for the Rewired input plug-in: player 0's actions read the stand-in Unity Input.
// "Move Horizontal" is the axis "Horizontal"; "Jump" and "Attack" are buttons of those names.
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();

		public class PlayerHelper
		{
			public Player GetPlayer(int playerId) { return new Player(); }
		}
	}

	public class Player
	{
		public float GetAxis(string actionName) { return Input.GetAxisRaw(actionName == "Move Horizontal" ? "Horizontal" : actionName); }
		public bool GetButtonDown(string actionName) { return Input.GetButtonDown(actionName); }
		public bool GetButtonUp(string actionName) { return Input.GetButtonUp(actionName); }
	}
}
