/*
 * Shows timed power-up icons on a UI canvas in up to two slots side by side. A pickup calls
 * ActivateIcon with a type number and a duration, and SetIconPosition picks the next free slot
 * from the shared activeIcons count and records it in that icon's position field. Each unpaused
 * frame, HandleIcons advances every active icon's timer. It blinks the icon during its last four
 * seconds, hides it when time runs out, and slides a second-slot icon into the first slot once the
 * count drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerIconManager : MonoBehaviour
{
	public GameObject hammerIcon;
	public GameObject featherIcon;
	public GameObject bootsIcon;
	public GameObject beanIcon;
	public GameObject shieldIcon;
	public GameObject eyeIcon;

	/// <summary>
	/// Scratch anchored position written by SetIconPosition or FixIconPosition and copied to an
	/// icon's RectTransform straight after. It keeps its last value whenever neither helper matches
	/// a case.
	/// </summary>
	private Vector2 iconPosition;

	/// <summary>
	/// Per-icon state, repeated in the same shape for all six icons: seconds since activation,
	/// duration, whether it is showing, blink counter, blink phase (1 = full alpha, 2 = dimmed) and
	/// the slot it occupies (1 or 2).
	/// </summary>
	private float hammerTimer = 0;
	private float hammerTimerMax;
	private bool hammerActive = false;
	private float hammerBlinkTimer = 0;
	private float hammerBlinkState = 1;
	private float hammerPosition;

	private float featherTimer = 0;
	private float featherTimerMax;
	private bool featherActive = false;
	private float featherBlinkTimer = 0;
	private float featherBlinkState = 1;
	private float featherPosition;

	private float bootsTimer = 0;
	private float bootsTimerMax;
	private bool bootsActive = false;
	private float bootsBlinkTimer = 0;
	private float bootsBlinkState = 1;
	private float bootsPosition;

	private float beanTimer = 0;
	private float beanTimerMax;
	private bool beanActive = false;
	private float beanBlinkTimer = 0;
	private float beanBlinkState = 1;
	private float beanPosition;

	private float shieldTimer = 0;
	private float shieldTimerMax;
	private bool shieldActive = false;
	private float shieldBlinkTimer = 0;
	private float shieldBlinkState = 1;
	private float shieldPosition;

	private float eyeTimer = 0;
	private float eyeTimerMax;
	private bool eyeActive = false;
	private float eyeBlinkTimer = 0;
	private float eyeBlinkState = 1;
	private float eyePosition;

	/// <summary>
	/// Count of icons currently showing. It is raised only on a fresh activation and lowered only
	/// on expiry, and new slots are assigned from it.
	/// </summary>
	private float activeIcons = 0;

	// Start is called before the first frame update
	void Start()
    {
		// Icons start fully transparent rather than disabled, so showing or hiding one is only a
		// change of alpha.
		hammerIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		featherIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		bootsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		beanIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		shieldIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		eyeIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
    } 

    // Update is called once per frame
    void Update()
    {
		// The icon timers advance only through this call, so icons freeze while the game is
		// paused, blinking included.
		if (!GameManager.paused)
		{
			HandleIcons();
		}
    }

	private void HandleIcons()
	{
		//HANDLING THE HAMMER ICON
		if (hammerActive)
		{ 
			hammerTimer += Time.deltaTime;
			// Blinking starts once the icon is within four seconds of its duration; a duration of
			// 8 blinks from 4 to 8 seconds, and a duration of 4 or less blinks the whole time.
			if (hammerTimer >= hammerTimerMax - 4f)
			{
				
				//handle blinking
				hammerBlinkTimer += Mathf.Max(1f, Mathf.Floor(Time.deltaTime * 100f));
				// The counter grows by the frame's elapsed centiseconds, at least 1, and the alpha
				// flips between 0.2 and 1 only when it lands exactly on a multiple of 4. At 60 fps
				// deltaTime*100 is about 1.67, floored to 1, so the icon flips every fourth frame.
				if (hammerBlinkTimer % 4f == 0)
				{
					if (hammerBlinkState == 1)
					{
						hammerBlinkState = 2;
						hammerIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
					}
					else
					{
						hammerBlinkState = 1;
						hammerIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
					}
				}

			}
			// Expiry hides the icon, resets its blink phase and counter so a later activation
			// starts cleanly, and frees its slot by lowering activeIcons.
			if (hammerTimer >= hammerTimerMax)
			{
				hammerTimer = 0;
				hammerActive = false;
				hammerIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
				hammerBlinkState = 1;
				hammerBlinkTimer = 0;
				activeIcons--;
			}
			// Slot compaction: when the first-slot icon expires, activeIcons drops from 2 to 1, so
			// an icon holding slot 2 moves to slot 1. An icon already passed over earlier in this
			// same frame shifts on the next frame instead.
			if (hammerPosition > activeIcons)
			{
				hammerPosition--;
				FixIconPosition(hammerPosition);
				hammerIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
			}
		}

		//HANDLING THE FEATHER ICON
		if (featherActive)
		{ 
			// Same timer, blink, expiry and slot handling as the hammer block, applied to the
			// feather icon.
			featherTimer += Time.deltaTime;
			if (featherTimer >= featherTimerMax - 4f)
			{
				
				//handle blinking
				featherBlinkTimer += Mathf.Max(1f, Mathf.Floor(Time.deltaTime * 100f));
				if (featherBlinkTimer % 4f == 0)
				{
					if (featherBlinkState == 1)
					{
						featherBlinkState = 2;
						featherIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
					}
					else
					{
						featherBlinkState = 1;
						featherIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
					}
				}

			}
			if (featherTimer >= featherTimerMax)
			{
				featherTimer = 0;
				featherActive = false;
				featherIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
				featherBlinkState = 1;
				featherBlinkTimer = 0;
				activeIcons--;
			}
			if (featherPosition > activeIcons)
			{
				featherPosition--;
				FixIconPosition(featherPosition);
				featherIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
			}
		}

		//HANDLING THE BOOTS ICON
		if (bootsActive)
		{ 
			bootsTimer += Time.deltaTime;
			if (bootsTimer >= bootsTimerMax - 4f)
			{
				
				//handle blinking
				bootsBlinkTimer += Mathf.Max(1f, Mathf.Floor(Time.deltaTime * 100f));
				if (bootsBlinkTimer % 4f == 0)
				{
					if (bootsBlinkState == 1)
					{
						bootsBlinkState = 2;
						bootsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
					}
					else
					{
						bootsBlinkState = 1;
						bootsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
					}
				}

			}
			if (bootsTimer >= bootsTimerMax)
			{
				bootsTimer = 0;
				bootsActive = false;
				bootsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
				bootsBlinkState = 1;
				bootsBlinkTimer = 0;
				activeIcons--;
			}
			if (bootsPosition > activeIcons)
			{
				bootsPosition--;
				FixIconPosition(bootsPosition);
				bootsIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
			}
		}

		//HANDLING THE BEAN ICON
		if (beanActive)
		{ 
			beanTimer += Time.deltaTime;
			if (beanTimer >= beanTimerMax - 4f)
			{
				
				//handle blinking
				beanBlinkTimer += Mathf.Max(1f, Mathf.Floor(Time.deltaTime * 100f));
				if (beanBlinkTimer % 4f == 0)
				{
					if (beanBlinkState == 1)
					{
						beanBlinkState = 2;
						beanIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
					}
					else
					{
						beanBlinkState = 1;
						beanIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
					}
				}

			}
			if (beanTimer >= beanTimerMax)
			{
				beanTimer = 0;
				beanActive = false;
				beanIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
				beanBlinkState = 1;
				beanBlinkTimer = 0;
				activeIcons--;
			}
			if (beanPosition > activeIcons)
			{
				beanPosition--;
				FixIconPosition(beanPosition);
				beanIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
			}
		}

		//HANDLING THE shield ICON
		if (shieldActive)
		{ 
			shieldTimer += Time.deltaTime;
			if (shieldTimer >= shieldTimerMax - 4f)
			{
				
				//handle blinking
				shieldBlinkTimer += Mathf.Max(1f, Mathf.Floor(Time.deltaTime * 100f));
				if (shieldBlinkTimer % 4f == 0)
				{
					if (shieldBlinkState == 1)
					{
						shieldBlinkState = 2;
						shieldIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
					}
					else
					{
						shieldBlinkState = 1;
						shieldIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
					}
				}

			}
			if (shieldTimer >= shieldTimerMax)
			{
				shieldTimer = 0;
				shieldActive = false;
				shieldIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
				shieldBlinkState = 1;
				shieldBlinkTimer = 0;
				activeIcons--;
			}
			if (shieldPosition > activeIcons)
			{
				shieldPosition -= 1;
				FixIconPosition(shieldPosition);
				shieldIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
			}
		}

		//HANDLING THE eye ICON
		if (eyeActive)
		{ 
			eyeTimer += Time.deltaTime;
			if (eyeTimer >= eyeTimerMax - 4f)
			{
				
				//handle blinking
				eyeBlinkTimer += Mathf.Max(1f, Mathf.Floor(Time.deltaTime * 100f));
				if (eyeBlinkTimer % 4f == 0)
				{
					if (eyeBlinkState == 1)
					{
						eyeBlinkState = 2;
						eyeIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
					}
					else
					{
						eyeBlinkState = 1;
						eyeIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
					}
				}

			}
			if (eyeTimer >= eyeTimerMax)
			{
				eyeTimer = 0;
				eyeActive = false;
				eyeIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
				eyeBlinkState = 1;
				eyeBlinkTimer = 0;
				activeIcons--;
			}
			if (eyePosition > activeIcons)
			{
				eyePosition--;
				FixIconPosition(eyePosition);
				eyeIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
			}
		}
	}

	//we can only have two icons displayed at the same time so we only need to keep track
	//of one more icon, actually
	public void ActivateIcon(float type, float maxTime)
	{
		//hammer
		if (type == 1f)
		{
			// Types 1 to 6 select hammer, feather, boots, bean, shield and eye in that order;
			// other values match no branch. Only a fresh activation takes a slot. SetIconPosition
			// must run before activeIcons++ because it reads the count: with one icon showing, it
			// returns the second slot and records position 2.
			if (!hammerActive)
			{
				SetIconPosition(1f);
				hammerIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
				activeIcons++;
			}
			// Re-activating an icon that is already showing restarts its timer with the new
			// duration and keeps its slot and the count unchanged.
			hammerActive = true;
			hammerTimer = 0;
			hammerTimerMax = maxTime;
			hammerIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		//feather
		if (type == 2f)
		{
			if (!featherActive)
			{
				SetIconPosition(2f);
				featherIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
				activeIcons++;
			}
			featherActive = true;
			featherTimer = 0;
			featherTimerMax = maxTime;
			featherIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		//boots
		if (type == 3f)
		{
			if (!bootsActive)
			{
				SetIconPosition(3f);
				bootsIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
				activeIcons++;
			}
			bootsActive = true;
			bootsTimer = 0;
			bootsTimerMax = maxTime;
			bootsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		//bean
		if (type == 4f)
		{
			if (!beanActive)
			{
				SetIconPosition(4f);
				beanIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
				activeIcons++;
			}
			beanActive = true;
			beanTimer = 0;
			beanTimerMax = maxTime;
			beanIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		//shield
		if (type == 5f)
		{
			if (!shieldActive)
			{
				SetIconPosition(5f);
				shieldIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
				activeIcons++;
			}
			shieldActive = true;
			shieldTimer = 0;
			shieldTimerMax = maxTime;
			shieldIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}

		//eye
		if (type == 6f)
		{
			if (!eyeActive)
			{
				SetIconPosition(6f);
				eyeIcon.GetComponent<RectTransform>().anchoredPosition = iconPosition;
				activeIcons++;
			}
			eyeActive = true;
			eyeTimer = 0;
			eyeTimerMax = maxTime;
			eyeIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
	}

	/// <summary>
	/// Maps a slot number to its anchored position: slot 1 at x -285, slot 2 at x -250, on the same
	/// row. Any other value, such as 0 after a slot-1 icon expires, leaves iconPosition as it was.
	/// </summary>
	private void FixIconPosition(float position)
	{
		//first position
		if (position == 1)
		{ 
			iconPosition = new Vector2(-285f, 188f);
		}

		//second position
		if (position == 2)
		{ 
			iconPosition = new Vector2(-250f, 188f);
		}
	}

	//we must decide the position the icon will appear in the pause screen
	//this is rather complicated
	private void SetIconPosition(float type)
	{
		// Chooses the first slot when nothing is showing and the second when one icon is. With two
		// or more already showing, iconPosition keeps its previous value.
		if (activeIcons == 0)
		{ 
			iconPosition = new Vector2 (-285f, 188f);
		}
		else if (activeIcons == 1)
		{
			iconPosition = new Vector2(-250f, 188f);
		}

		//for the less readable stuff here, position 1 is the first, position 2 is second
		//we track these so we know when to fix the positioning if a power goes off,
		//when we can only have two powers at one time, and if the one of the powers goes
		//off, the position of the other power must be changed accordingly (not like this
		//will happen in the game, this is just for robustness' sake
		if (type == 1f)
		{
			// The recorded slot is the count before activation plus one, so it matches the x
			// chosen above: 0 active gives slot 1, and 1 active gives slot 2.
			hammerPosition = activeIcons + 1;
		}

		if (type == 2f)
		{
			featherPosition = activeIcons + 1;
		}

		if (type == 3f)
		{
			bootsPosition = activeIcons + 1;
		}

		if (type == 4f)
		{
			beanPosition = activeIcons + 1;
		}

		if(type == 5f)
		{
			shieldPosition = activeIcons + 1;
		}

		if(type == 6f)
		{
			eyePosition = activeIcons + 1;
		}
	}
}
