using UnityEngine;

public class PlatformTurn : MonoBehaviour
{
	SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start ()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		// The alpha of zero hides the sprite while the object and its renderer stay in the scene.
		spriteRenderer.color = new Color (0, 0, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
