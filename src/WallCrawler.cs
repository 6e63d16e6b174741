/*
 * Moves an enemy up and down a wall at a fixed speed through Controller2D, and halts it and its
 * animation while GameManager.paused is set. It reverses at a floor or ceiling, or where the wall
 * beside it ends. flipX tells which side the wall is on. Touching the player calls TakeHit. An
 * active dagger is hidden with a puff, but the crawler stays.
 */
using UnityEngine;

public class WallCrawler : MonoBehaviour
{
    float moveSpeed = 3;
    /// <summary>
    /// This field is public, so each instance can start with its own heading: 1 climbs and -1
    /// descends.
    /// </summary>
    public float direction = 1;

    SpriteRenderer spriteRenderer;
    Animator animator;
    Controller2D controller;
    Vector3 velocity;

    public GameObject puff;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        controller = GetComponent<Controller2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.paused)
        {
            if (!animator.enabled)
                animator.enabled = true;

            HandleMovement();
        }
        else
        {
            animator.enabled = false;
        }
    }

    /* MOVEMENT */

    void HandleMovement()
    {
        // Only y is ever set, so velocity.x stays zero and the crawler never leaves its column.
        velocity.y = direction * moveSpeed;
        controller.Move(velocity * Time.deltaTime);

        if (controller.collisions.below || controller.collisions.above)
        {
            direction = direction * -1;
        }

        TestEdgeCollision();
    }

    void TestEdgeCollision()
    {
        float rayDist = 1f;
        float boxH = GetComponent<BoxCollider2D>().size.y;

        Vector2 rayDir = new Vector2(0, 0);
        // An unflipped sprite clings to a wall on its left, and a flipped one to a wall on its
        // right.
        if (!spriteRenderer.flipX)
            rayDir = Vector2.left;
        else
            rayDir = Vector2.right;
        
        // The probe starts at the leading vertical end. With boxH 2 and direction 1, it starts 1
        // unit above the centre.
        Vector2 start = new Vector2(transform.position.x, transform.position.y + direction * boxH / 2f);
        RaycastHit2D hit = Physics2D.Raycast(start, rayDir, rayDist, controller.collisionMask);
        Debug.DrawRay(start, rayDir * rayDist, Color.blue);

        if (!hit)
        {
            direction = direction * -1;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            collision.gameObject.GetComponent<Player>().TakeHit();
        }
        else if (collision.gameObject.tag == "Dagger" && collision.gameObject.GetComponent<Dagger>().GetActive())
        {
            collision.gameObject.GetComponent<Dagger>().HideDagger();
            Instantiate(puff, collision.gameObject.transform.position, Quaternion.identity);
        }
    }
}
