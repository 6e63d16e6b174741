/*
 * Runs the main-menu options screen, where music and effects are each a pair of buttons: one shows
 * while that volume is above zero, the other while it is zero. Start reads the stored integer
 * volumes from the GameManager-tagged object to pick the visible button of each pair. ClickMusic
 * and ClickSound swap the pair, write the new integer volume back to GameManager and send the 0–1
 * fraction to AudioHandler. Escape, ClickBack and ClickControls clear the active flag, so input
 * and the link handlers stop responding once a scene change has been requested.
 */
using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
	public Button musicButton1;
	public Button musicButton2;
	public Button soundButton1;
	public Button soundButton2;
	public Button backButton;
	public Button controlsButton;
	
	public Text optionsText;

	float musicValTemp;
	float sfxValTemp;

	/// <summary>
	/// Once false, Update skips the Escape check and the link handlers do nothing, so a second
	/// press cannot request the transition again.
	/// </summary>
	bool active = true;

	private int musicVol = 100;
	private int sfxVol = 100;

	// Use this for initialization
	void Start ()
	{
		musicVol = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume;
		sfxVol = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().sfxVolume;

		musicValTemp = musicVol / 100;
		sfxValTemp = sfxVol / 100;

		// The visible button shows on/off, not level: any volume above zero shows button 1, and
		// zero shows button 2.
		if (musicVol > 0) {
			musicButton1.gameObject.SetActive (true);
			musicButton2.gameObject.SetActive (false);
		} else {
			musicButton1.gameObject.SetActive (false);
			musicButton2.gameObject.SetActive (true);
		}
		if (sfxVol > 0) {
			soundButton1.gameObject.SetActive (true);
			soundButton2.gameObject.SetActive (false);
		} else {
			soundButton1.gameObject.SetActive (false);
			soundButton2.gameObject.SetActive (true);
		}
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
		if (Input.GetKeyDown (KeyCode.Escape)) {
			active = false;
			GameObject.Find ("GameManager").GetComponent<GameManager> ().ReturnToMain ();
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (7);
		}
	}

	/// <summary>
	/// buttonState 1 means the 'on' button was pressed, so music is muted. Any other value turns
	/// music on at a fixed 40 rather than the earlier level: 1 gives 0 and 0.0f, and 2 gives 40 and
	/// 0.4f.
	/// </summary>
	public void ClickMusic (int buttonState)
	{
		if (buttonState == 1) {
			musicButton1.gameObject.SetActive (false);
			musicButton2.gameObject.SetActive (true);

			musicVol = 0;
		} else {
			musicButton1.gameObject.SetActive (true);
			musicButton2.gameObject.SetActive (false);

			musicVol = 40;
		}

		// Converts the percentage to the 0–1 scale AudioHandler takes, so 40 becomes 0.4f while
		// GameManager keeps the integer 40.
		musicValTemp = musicVol / 100f;

		GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume = musicVol;
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().SetMusicVolume (musicValTemp);
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
	}

	/// <summary>
	/// Same toggle for effects, but switching on sets 50. The fraction 0.5f is written straight
	/// into AudioHandler's sfxVolume field rather than passed through a method.
	/// </summary>
	public void ClickSound (int buttonState)
	{
		if (buttonState == 1) {
			soundButton1.gameObject.SetActive (false);
			soundButton2.gameObject.SetActive (true);

			sfxVol = 0;
		} else {
			soundButton1.gameObject.SetActive (true);
			soundButton2.gameObject.SetActive (false);

			sfxVol = 50;
		}

		sfxValTemp = sfxVol / 100f;

		GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().sfxVolume = sfxVol;
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().sfxVolume = sfxValTemp;
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
	}

	public void ClickBack ()
	{
		// Disabling every Button component blocks further clicks on this menu while the transition
		// runs.
		musicButton1.GetComponent<Button> ().enabled = false;
		musicButton2.GetComponent<Button> ().enabled = false;
		soundButton1.GetComponent<Button> ().enabled = false;
		soundButton2.GetComponent<Button> ().enabled = false;
		backButton.GetComponent<Button> ().enabled = false;
		controlsButton.GetComponent<Button> ().enabled = false;


		active = false;
		GameObject.Find ("GameManager").GetComponent<GameManager> ().ReturnToMain ();
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (7);
		// ClickBack saves, but Escape and ClickControls do not.
		GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().SaveGame ();
	}

	/// <summary>
	/// Locks the menu like ClickBack, but asks GameManager for the controls menu instead and does
	/// not save.
	/// </summary>
	public void ClickControls ()
	{
		musicButton1.GetComponent<Button> ().enabled = false;
		musicButton2.GetComponent<Button> ().enabled = false;
		soundButton1.GetComponent<Button> ().enabled = false;
		soundButton2.GetComponent<Button> ().enabled = false;
		backButton.GetComponent<Button> ().enabled = false;
		controlsButton.GetComponent<Button> ().enabled = false;

		active = false;
		GameObject.Find ("GameManager").GetComponent<GameManager> ().LoadControlsMenu ();
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (6);
	}

	/// <summary>
	/// Both link handlers open a page only while the menu is still active.
	/// </summary>
	public void OpenWebsite ()
	{
		if (active) {
			Application.OpenURL ("https://www.publisher.example/");
		}
	}

	public void OpenLorlalia ()
	{
		if (active) {
			Application.OpenURL ("https://twitter.com/example_studio");
		}
	}
}
