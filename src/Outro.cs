/*
 * Plays the ending as a numbered state machine: fade in, four captions typed one character at a
 * time with two-second pauses between them, then fade out and return to the main menu. States 2,
 * 4, 6 and 8 type text. States 3, 5 and 7 wait and then load the next caption, 9 waits before the
 * fade-out, 10 waits for full opacity, and 11 does nothing further. The Jump button and
 * HandleClick share one skip rule: while typing, they reveal the whole caption; while waiting,
 * they advance at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Outro : MonoBehaviour
{
	Fadeout fadeout;

	/// <summary>
	/// Starts at 1 while the fade-in runs. HandleText increments it when a caption is complete,
	/// moving each typing state to its wait state.
	/// </summary>
	private int state = 1;

	public GameObject introFrames;

	int textLen;
	string tempText = string.Empty;
	string targetText = string.Empty;
	public Text dialogText;
	float textTimer;
	/// <summary>
	/// Caption index from 1 to 4, read by GetTargetText and advanced in step with state.
	/// </summary>
	private int currentText = 1;
	private float textTimerMax = 0.1f;
	private float textSpeed = 2;

	private float idleTimer;

	// Use this for initialization
	void Start ()
	{
		fadeout = GetComponent<Fadeout> ();
        fadeout.StartFade(-1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		HandleState ();
		HandleInput ();
	}
	
	void HandleState ()
	{
		if (state == 1) {
			// The comparison is exact, so the state moves on only once Fadeout reports alpha of
			// exactly 0.
			if (fadeout.alpha == 0) {
				GetTargetText ();
				state = 2;
			}
		} else if (state == 2) {
			HandleText ();
		} else if (state == 3) {
			idleTimer += Time.deltaTime;
			if (idleTimer >= 2) {
				idleTimer = 0;
				state = 4;
				currentText = 2;
				GetTargetText ();
			}		
		} else if (state == 4) {
			HandleText ();
		} else if (state == 5) {
			idleTimer += Time.deltaTime;
			if (idleTimer >= 2) {
				idleTimer = 0;
				state = 6;
				currentText = 3;
				GetTargetText ();
			}		
		} else if (state == 6) {
			HandleText ();
		} else if (state == 7) {
			idleTimer += Time.deltaTime;
			if (idleTimer >= 2) {
				idleTimer = 0;
				state = 8;
				currentText = 4;
				GetTargetText ();
			}		
		} else if (state == 8) {
			HandleText ();
		} else if (state == 9) {
			idleTimer += Time.deltaTime;
			if (idleTimer >= 2) {
				idleTimer = 0;
				fadeout.StartFade (1);
				state = 10;
			}		
		} else if (state == 10) {
			if (fadeout.alpha == 1) {
				GameObject.Find ("GameManager").GetComponent<GameManager> ().ReturnToMain ();
				GameObject.FindGameObjectWithTag ("AudioHandler").GetComponent<AudioHandler> ().fadeMusic = true;
				state = 11;
			}
		}
	}
	
	void HandleInput ()
	{
        if (Input.GetButtonDown("Jump")) {
			if (state == 2 || state == 4 || state == 6 || state == 8) {
				// Setting textLen to the full length makes the next HandleText tick overshoot,
				// clamp, show the whole caption and advance the state.
				textLen = targetText.Length;
			} else if (state == 3 || state == 5 || state == 7) {
				idleTimer = 0;
				state++;
				currentText++;
				GetTargetText ();
			} else if (state == 9) {
				idleTimer = 0;
				fadeout.StartFade (1);
				state = 10;
			}
		}
    }

    public void HandleClick ()
    {
        if (state == 2 || state == 4 || state == 6 || state == 8) {
                textLen = targetText.Length;
        } else if (state == 3 || state == 5 || state == 7) {
                idleTimer = 0;
                state++;
                currentText++;
                GetTargetText();
        } else if (state == 9) {
                idleTimer = 0;
                fadeout.StartFade(1);
                state = 10;
        }
    }

	void GetTargetText ()
	{
		tempText = string.Empty;
		textLen = 0;
		
		if (currentText == 1) {
			targetText = "Finally, you reach the king's treasury and dig into the riches.";
		} else if (currentText == 2) {
			targetText = "Pulling off the greatest heist in history, the story of Daggerhood is sure to live on for generations to come!";
		} else if (currentText == 3) {
			targetText = "Congratulations! You have completed the game! Thank you for playing Daggerhood!";
		} else if (currentText == 4) {
			targetText = "Now try to complete all the challenges!";
		}
	}
	
	void HandleText ()
	{
		// With textSpeed 2 and textTimerMax 0.1, a character is added about every 0.05 seconds, at
		// most one per frame.
		textTimer += textSpeed * Time.deltaTime;
		if (textTimer >= textTimerMax) {
			textTimer = 0;
			textLen++;
			if (textLen >= targetText.Length) {
				textLen = targetText.Length;
                state++;
			}
			tempText = targetText.Substring (0, textLen);
		}
		dialogText.text = tempText;
	}
}
