using UnityEngine;

/// <summary>
/// Opened by a tutorial sign. Shows the page of the sign's type until Jump closes it.
/// </summary>
public class TutorialMenu : MonoBehaviour
{
	public int type = 1;
	public bool active;
	public GameObject[] pages;

	// Update is called once per frame
	void Update ()
	{
		if (active) {
			for (int i = 0; i < pages.Length; i++) {
				pages [i].SetActive (i == type - 1);
			}
			if (Input.GetButtonDown ("Jump")) {
				active = false;
				GameManager.UnPause ();
				GameObject.Find ("LevelManager").GetComponent<LevelManager> ().canPause = true;
				gameObject.SetActive (false);
			}
		}
	}
}
