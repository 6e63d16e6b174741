using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause, pause options and stage clear menus of a level. The menus are held by reference, since a
/// hidden menu can't be found by its tag.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public bool canPause = true;
	public int treasures;
	public int level = 1;

	public GameObject pauseMenu;
	public GameObject pauseOptionsMenu;
	public GameObject stageClearMenu;
	public GameObject[] stars;
	public Text treasureText;

	public void PauseGame ()
	{
		if (canPause) {
			GameManager.paused = true;
			pauseMenu.SetActive (true);
		}
	}

	public void ActivatePauseOptionsMenu ()
	{
		pauseMenu.SetActive (false);
		pauseOptionsMenu.SetActive (true);
	}

	public void HidePauseOptionsMenu ()
	{
		pauseOptionsMenu.SetActive (false);
		pauseMenu.SetActive (true);
	}

	public void ActivateStageClearMenu ()
	{
		Timer timer = GameObject.FindGameObjectWithTag ("Player").GetComponent<Timer> ();
		timer.StopTimer ();

		// one star for each star time the level's time is within
		StarTimes starTimes = GetComponent<StarTimes> ();
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (timer.GetEndTime () <= starTimes.GetStarTime (level, i + 1));
		}
		treasureText.text = treasures + "/5";
		stageClearMenu.SetActive (true);
	}
}
