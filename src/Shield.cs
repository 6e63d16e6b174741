using UnityEngine;

/// <summary>
/// Follows the player; its sprite shows while the shield power is on.
/// </summary>
public class Shield : MonoBehaviour
{
	public bool shieldActive;

	// Update is called once per frame
	void Update ()
	{
		GetComponent<SpriteRenderer> ().enabled = shieldActive;
	}
}
