using UnityEngine;

/// <summary>
/// The dagger thrown upwards. Nothing throws it in this code; the player only hides it.
/// </summary>
public class DaggerUp : MonoBehaviour
{
	public bool active;

	public void HideDagger ()
	{
		active = false;
		GetComponent<SpriteRenderer> ().enabled = false;
	}
}
