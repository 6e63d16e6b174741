/*
 * Counts elapsed time only while the timer is started and the game is unpaused, and shows it in
 * timeText as minutes, seconds and hundredths; GetEndTime returns the raw seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public Text timeText;
	private float timer = 0f;
	private bool running;
	

	// Use this for initialization
	void Start () {
		timeText.text = "00:00.00";
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.paused)
		{
			if (running) {
				UpdateTime();
			}
		}
	}

	void UpdateTime() {
		timer += Time.deltaTime;
		
		// The cast applies to timer before the integer division, so 75.5 gives 1 minute and 15.5
		// seconds, shown as 01:15.50.
		int minutes = (int)timer / 60;
		float seconds = timer % 60;
		string minString = "00:";
		string secString = "00";
		if (minutes > 0) {
			if (minutes < 10) {
				minString = "0" + minutes + ":";
			}
			else {
				minString = "" + minutes + ":";
			}
		}
		
		// Pads single-digit seconds, so 5.25 shows as 05.25.
		if (seconds < 10) {
			secString = string.Format("{0:00.00}", seconds);
		}
		else {
			secString = string.Format("{0:0.00}", seconds);
		}
		
		timeText.text = (minString + secString);
		
	}

	public void StartTimer() {
		running = true;
	}

	public void StopTimer() {
		running = false;
	}

	public float GetEndTime() {
		return timer;
	}

}
