using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes. Holds the pause and easy mode flags, the 0–100 volumes saved in
/// PlayerPrefs, and the scene changes the menus and the player ask for.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static bool paused;
	public static bool easyMode;

	public int musicVolume = 100;
	public int sfxVolume = 100;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		musicVolume = PlayerPrefs.GetInt ("musicVolume", 100);
		sfxVolume = PlayerPrefs.GetInt ("sfxVolume", 100);
	}

	public static void UnPause ()
	{
		paused = false;
	}

	public void SaveGame ()
	{
		PlayerPrefs.SetInt ("musicVolume", musicVolume);
		PlayerPrefs.SetInt ("sfxVolume", sfxVolume);
		PlayerPrefs.Save ();
	}

	public void ReturnToMain ()
	{
		UnPause ();
		SceneManager.LoadScene ("MainMenu");
	}

	public void LoadControlsMenu ()
	{
		SceneManager.LoadScene ("Controls");
	}

	// the player's death passes 3; the level starts again
	public void EndLevel (int endType)
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
