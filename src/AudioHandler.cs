using UnityEngine;

/// <summary>
/// Kept across scenes. Plays the sound effects from one clip list and the music, at the volumes
/// GameManager holds.
/// </summary>
public class AudioHandler : MonoBehaviour
{
	public enum SoundID
	{
		powerPickup = 9
	}

	public AudioClip[] sfx;
	public AudioSource sfxSource;
	public AudioSource musicSource;

	public float sfxVolume = 1;
	public bool fadeMusic;
	private float fadeSpeed = 1;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		GameManager gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		sfxVolume = gameManager.sfxVolume / 100f;
		SetMusicVolume (gameManager.musicVolume / 100f);
		musicSource.Play ();
	}

	// Update is called once per frame
	void Update ()
	{
		// the music fades out, then stops
		if (fadeMusic) {
			musicSource.volume -= fadeSpeed * Time.deltaTime;
			if (musicSource.volume <= 0) {
				musicSource.volume = 0;
				musicSource.Stop ();
				fadeMusic = false;
			}
		}
	}

	public void PlaySfx (int id)
	{
		sfxSource.PlayOneShot (sfx [id], sfxVolume);
	}

	public void SetMusicVolume (float volume)
	{
		musicSource.volume = volume;
	}
}
