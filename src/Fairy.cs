using UnityEngine;

/// <summary>
/// The fairy of a level; the player tells it when the level's clock has started.
/// </summary>
public class Fairy : MonoBehaviour
{
	public bool timeStarted;
}
