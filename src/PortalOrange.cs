/*
 * A linked portal that sends an active object tagged Dagger to its partner's x and y, keeping the
 * dagger's z, by calling TeleportFlip. It then disables both itself and its partner for 0.5 s, so
 * the arriving dagger isn't sent straight back. The cooldown advances only while unpaused.
 */
using UnityEngine;

public class PortalOrange : MonoBehaviour {

    private Animator animator;
    public GameObject puff;
    public GameObject portal;
    private float activeTimer;
    private float activeTimerMax = 0.5f;
    public bool active = true;
    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (!GameManager.paused)
        {
            if (!animator.enabled)
            {
                animator.enabled = true;
            }
            HandleTimer();
        }
        else
        {
            animator.enabled = false;
        }
    }

    private void HandleTimer()
    {
        if (!active)
        {
            activeTimer += 1 * Time.deltaTime;
            if (activeTimer >= activeTimerMax)
            {
                active = true;
                activeTimer = 0;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Dagger" && active && collision.gameObject.GetComponent<Dagger>().GetActive() && portal != null)
        {
            Instantiate(puff, collision.gameObject.transform.position, Quaternion.identity);
            Vector3 targetPosition = new Vector3(portal.transform.position.x, portal.transform.position.y, collision.gameObject.transform.position.z);
            // The partner must also carry PortalOrange, because its active flag is reached through
            // that component; puffs are spawned at the dagger's position before and after the
            // call.
            collision.gameObject.GetComponent<Dagger>().TeleportFlip(targetPosition);
            active = false;
            portal.GetComponent<PortalOrange>().active = false;
            Instantiate(puff, collision.gameObject.transform.position, Quaternion.identity);
        }
    }
}
