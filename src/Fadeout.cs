using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen black image: StartFade(-1) fades in from black, StartFade(1) fades out to
/// black. alpha stops at exactly 0 and 1, since callers compare it exactly.
/// </summary>
public class Fadeout : MonoBehaviour
{
	public float alpha = 1;
	public Image fadeImage;

	private float fadeSpeed = 1;
	private float direction;

	// Update is called once per frame
	void Update ()
	{
		alpha += direction * fadeSpeed * Time.deltaTime;
		if (alpha <= 0) {
			alpha = 0;
			direction = 0;
		} else if (alpha >= 1) {
			alpha = 1;
			direction = 0;
		}
		fadeImage.color = new Color (0, 0, 0, alpha);
	}

	public void StartFade (int fadeDirection)
	{
		direction = fadeDirection;
	}
}
