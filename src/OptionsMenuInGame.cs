/*
 * Provides the pause-screen version of the audio toggles: button pairs that swap with volume on or
 * off, with music switched on at 40 and effects at 50, each written to GameManager as an integer
 * and to AudioHandler as a fraction. Click handlers do not change this instance directly. They
 * look up the object tagged OptionsMenuInGame and call its SetMusicState or SetSoundState, so the
 * tagged object's buttons and volumes are the ones that change. Escape and ClickBack both play a
 * sound, save through GameManager and ask LevelManager to hide the pause options menu.
 */
using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class OptionsMenuInGame : MonoBehaviour
{
	public Button musicButton1;
	public Button musicButton2;
	public Button soundButton1;
	public Button soundButton2;
	public Button backButton;

	public Text optionsText;

	float musicValTemp;
	float sfxValTemp;

	private int musicVol = 100;
	private int sfxVol = 100;
	
	// Use this for initialization
	void Start ()
	{
		musicVol = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume;
		sfxVol = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().sfxVolume;
		
		musicValTemp = musicVol / 100;
		sfxValTemp = sfxVol / 100;
		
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
		// There is no active flag here, so Escape is checked every frame while this component is
		// enabled.
		HandleInput ();
	}
	
	void HandleInput ()
	{	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (7);
			GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().SaveGame ();
			GameObject.Find ("LevelManager").GetComponent<LevelManager> ().HidePauseOptionsMenu ();

		}
	}
	
	/// <summary>
	/// The change lands on whichever object the tag lookup returns, which need not be the instance
	/// that received the click.
	/// </summary>
	public void ClickMusic (int buttonState)
	{
		GameObject.FindGameObjectWithTag ("OptionsMenuInGame").GetComponent<OptionsMenuInGame> ().SetMusicState (buttonState);
	}
	
	/// <summary>
	/// buttonState 1 mutes: volume 0 and button 2 shown. Any other value sets 40, which is stored
	/// as 40 and sent as 0.4f.
	/// </summary>
	public void SetMusicState (int buttonState)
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
		
		musicValTemp = musicVol / 100f;

		GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().musicVolume = musicVol;
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().SetMusicVolume (musicValTemp);
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (8);
	}
	
	public void ClickSound (int buttonState)
	{
		GameObject.FindGameObjectWithTag ("OptionsMenuInGame").GetComponent<OptionsMenuInGame> ().SetSoundState (buttonState);
	}
	
	/// <summary>
	/// For effects, 1 gives 0 and any other value gives 50, stored as 50 in GameManager and 0.5f in
	/// AudioHandler.sfxVolume.
	/// </summary>
	public void SetSoundState (int buttonState)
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
	
	/// <summary>
	/// Same sequence as Escape in HandleInput: sound, then save, then hide.
	/// </summary>
	public void ClickBack ()
	{
		GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().PlaySfx (7);
		GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ().SaveGame ();
		GameObject.Find ("LevelManager").GetComponent<LevelManager> ().HidePauseOptionsMenu ();
	}

}
