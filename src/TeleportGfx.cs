using UnityEngine;

public class TeleportGfx : MonoBehaviour {

	private Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.paused) {
			animator.enabled = true;
		}
		else {
			animator.enabled = false;
		}
	}

	public void RemoveObject() {
		Destroy(this.gameObject);
	}
}
