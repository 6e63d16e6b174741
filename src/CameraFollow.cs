using UnityEngine;

/// <summary>
/// Keeps the camera on the player and shakes it briefly, more for a higher strength.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public GameObject player;

	private float shakeTimer;
	private float shakeTimerMax = 0.2f;
	private float shakeAmount;

	// Update is called once per frame
	void Update ()
	{
		float offsetX = 0;
		float offsetY = 0;
		if (shakeTimer > 0) {
			shakeTimer -= Time.deltaTime;
			offsetX = Random.Range (-shakeAmount, shakeAmount);
			offsetY = Random.Range (-shakeAmount, shakeAmount);
		}
		transform.position = new Vector3 (player.transform.position.x + offsetX, player.transform.position.y + offsetY, transform.position.z);
	}

	public void StartShake (int strength)
	{
		shakeAmount = 0.1f * strength;
		shakeTimer = shakeTimerMax;
	}
}
