/*
 * When the player touches the sign, shows the tutorial menu with this sign's type, pauses the game
 * and clears canPause on the LevelManager.
 */
using UnityEngine;

public class TutorialSign : MonoBehaviour {

	public GameObject tutorialMenu;
	public int type = 1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D (Collision2D collision) {
		if (collision.gameObject.name == "Player") {
			tutorialMenu.SetActive(true);
			tutorialMenu.GetComponent<TutorialMenu>().type = type;
			tutorialMenu.GetComponent<TutorialMenu>().active = true;
			GameManager.paused = true;
			GameObject.Find("LevelManager").GetComponent<LevelManager>().canPause = false;
		}
	}
}
