using UnityEngine;


public class Torch : MonoBehaviour {

	public GameObject glow;
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		Instantiate(glow, transform.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.paused)
		{
			if (!animator.enabled) {
				animator.enabled = true;
			}
		}
		else {
			 animator.enabled = false;
		}
	}
}
