/*
 * Drives a volume screen by axis input, with three rows: music volume, effects volume and back.
 * Vertical input moves the highlight with wrap-around. Horizontal input changes the highlighted
 * volume in steps of 10, clamped to 0–100, and writes it at once as an integer to GameManager and
 * as a 0–1 fraction to AudioHandler. Each axis acts once per press and then waits for the axis to
 * read zero. SetColors repaints the highlight every frame; X activates the highlighted row, and
 * Escape leaves without saving.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class PauseOptionsMenu : MonoBehaviour
{
	public Text optionsText;
	public Text musicVolText;
	public Text sfxVolText;
	public Text backText;

	public Text musicValueText;
	public Text sfxValueText;

	Color selectedColor;
	
	float musicValTemp;
	float sfxValTemp;

	/// <summary>
	/// Highlighted row: 1 is music, 2 is effects, 3 is back.
	/// </summary>
	float selection = 1;
	
	/// <summary>
	/// These are set when their axis reads exactly 0 and cleared after one step, so holding a
	/// direction moves or adjusts only once.
	/// </summary>
	bool inputReleased = true;
	bool inputHorizontalReleased = true;
	bool active = true;
	
	private int musicVol = 100;
	private int sfxVol = 100;
	
	// Use this for initialization
	void Start ()
	{
		// The highlight colour is given as 0–255 channel values scaled to Unity's 0–1 range.
		selectedColor = new Color (229 / 255f, 88 / 255f, 67 / 255f);
		
		musicVolText.color = selectedColor;
		
		musicVol = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume;
		sfxVol = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().sfxVolume;
		
		musicValTemp = musicVol / 100;
		sfxValTemp = sfxVol / 100;

		musicValueText.text = musicVol.ToString ();
		sfxValueText.text = sfxVol.ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (active) {
			HandleInput ();
		}
	}
	
	void HandleInput ()
	{
		float v = Input.GetAxisRaw ("Vertical");
		float h = Input.GetAxisRaw ("Horizontal");

		if (inputReleased) {
			if (v < 0) {
				// Down (negative vertical) moves to the next row, wrapping from 3 to 1; up wraps
				// from 1 to 3.
				selection++;
				if (selection > 3) {
					selection = 1;
				}
				inputReleased = false;
				GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
			} else if (v > 0) {
				selection--;
				if (selection < 1) {
					selection = 3;
				}
				inputReleased = false;
				GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
			}
		}
		if (v == 0) {
			inputReleased = true;
		}

		if (inputHorizontalReleased) {
			if (h < 0) {
				if (selection == 1) {
					// For example, 30 becomes 20, stored as 20 in GameManager and 0.2f in
					// AudioHandler; at 0 it stays 0.
					musicVol -= 10;
					if (musicVol <= 0) {
						musicVol = 0;
					}
					musicValueText.text = musicVol.ToString ();
					musicValTemp = musicVol / 100f;
					GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume = musicVol;
					GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().SetMusicVolume (musicValTemp);
				} else if (selection == 2) {
					sfxVol -= 10;
					if (sfxVol <= 0) {
						sfxVol = 0;
					}
					sfxValueText.text = sfxVol.ToString ();
					sfxValTemp = sfxVol / 100f;
					GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().sfxVolume = sfxVol;
					GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().sfxVolume = sfxValTemp;
				}
				// The lock and the cursor sound apply even on the back row or at a limit, where no
				// value changed.
				inputHorizontalReleased = false;
				GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
			} else if (h > 0) {
				if (selection == 1) {
					musicVol += 10;
					if (musicVol >= 100) {
						musicVol = 100;
					}
					musicValueText.text = musicVol.ToString ();
					musicValTemp = musicVol / 100f;
					GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume = musicVol;
					GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().SetMusicVolume (musicValTemp);
				} else if (selection == 2) {
					sfxVol += 10;
					if (sfxVol >= 100) {
						sfxVol = 100;
					}
					sfxValueText.text = sfxVol.ToString ();
					sfxValTemp = sfxVol / 100f;
					GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().sfxVolume = sfxVol;
					GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().sfxVolume = sfxValTemp;
				}
				inputHorizontalReleased = false;
				GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
			}
		}
		if (h == 0) {
			inputHorizontalReleased = true;
		}
		
		SetColors ();
		if (Input.GetKeyDown (KeyCode.X)) {
			HandleSelection ();
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (7);
			GameObject.Find ("LevelManager").GetComponent<LevelManager> ().HidePauseOptionsMenu ();
		}
	}
	
	/// <summary>
	/// Only row 3 reacts to X: it plays a sound, saves, then hides the menu. Rows 1 and 2 are
	/// changed with the horizontal axis instead.
	/// </summary>
	void HandleSelection ()
	{
		if (selection == 1) {
		} else if (selection == 2) {
		} else if (selection == 3) {
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (7);
			GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().SaveGame ();
			GameObject.Find ("LevelManager").GetComponent<LevelManager> ().HidePauseOptionsMenu ();
		}
	}
	
	void SetColors ()
	{
		musicVolText.color = Color.white;
		sfxVolText.color = Color.white;
		backText.color = Color.white;

		musicValueText.color = Color.white;
		sfxValueText.color = Color.white;
		
		if (selection == 1) {
			musicVolText.color = selectedColor;
			musicValueText.color = selectedColor;
		} else if (selection == 2) {
			sfxVolText.color = selectedColor;
			sfxValueText.color = selectedColor;
		} else if (selection == 3) {
			backText.color = selectedColor;
		} 
	}

}
