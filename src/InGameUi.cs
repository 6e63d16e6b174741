using UnityEngine;

/// <summary>
/// The level's HUD. Shows the player's health as hearts.
/// </summary>
public class InGameUi : MonoBehaviour
{
	public UiHeart[] hearts;

	// every heart at an index the health no longer reaches is emptied
	public void UpdateHealthBar (int health)
	{
		for (int i = health; i < hearts.Length; i++) {
			hearts [i].ChangeImage ();
		}
	}
}
