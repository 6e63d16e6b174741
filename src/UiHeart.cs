/*
 * Heart icon that ChangeImage switches to the second sprite, so sprites needs at least two
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiHeart : MonoBehaviour
{
	[SerializeField] private Sprite[] sprites;

	private Image image;
	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
	}
	

	public void ChangeImage() {
		image.sprite = sprites[1];
	}
}
