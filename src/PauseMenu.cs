/*
 * Holds the handlers for the pause menu buttons, all guarded by the active flag, which only
 * ClickHome clears. Resume and restart unpause through GameManager and hide the object tagged
 * PauseMenu; settings hands over to LevelManager's pause options menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
	Color selectedColor;
	
	public float selection = 1;
	
	bool active = true;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (active) {
		}
	}
	
	public void ClickPlay ()
	{
		if (active) {
			GameManager.UnPause ();
			
			GameObject.FindGameObjectWithTag ("PauseMenu").SetActive (false);
			
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (6);
		}
	}
	
	public void ClickRestart ()
	{
		if (active) {
			GameManager.UnPause ();
			
			GameObject.FindGameObjectWithTag ("PauseMenu").SetActive (false);
			
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (6);
			
			// Restart works by having the player take a hit after the game is unpaused.
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().TakeHit ();
		}
	}
	
	public void ClickSettings ()
	{
		if (active) {
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (6);

			GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<LevelManager> ().ActivatePauseOptionsMenu ();
		}
	}

	public void ClickHome ()
	{
		if (active) {
			// Cleared first so that later clicks are ignored while the return to the main menu
			// runs.
			active = false;
			GameObject.FindGameObjectWithTag ("ControlCanvas").GetComponent<ControlCanvas> ().DisableController ();
			GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().ReturnToMain ();
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().fadeMusic = true;
			
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (6);
		}
	}
}
