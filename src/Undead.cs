/*
 * Walks a ground enemy left and right at a fixed speed through Controller2D, and freezes it and
 * its animation while GameManager.paused is set. It turns back at a wall or where no ground lies
 * ahead. Touching the player calls TakeHit, and an active dagger kills it.
 */
using UnityEngine;

public class Undead : MonoBehaviour
{
    float moveSpeed = 4;
    /// <summary>
    /// Sign of horizontal travel: 1 walks right and -1 walks left. It multiplies moveSpeed.
    /// </summary>
    float direction = 1;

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
        velocity.x = direction * moveSpeed;
        controller.Move(velocity * Time.deltaTime);

        // A sprite that is already flipped forces leftward travel, so flipX sets the starting
        // heading.
        if (spriteRenderer.flipX && direction == 1)
        {
            direction = -1;
        }

        if (controller.horizontalCollision)
        {
            direction = direction * -1;
            spriteRenderer.flipX = direction < 0 ? true : false;
        }

        TestEdgeCollision();
    }

    void TestEdgeCollision()
    {
        float rayDist = 2f;
        float boxW = GetComponent<BoxCollider2D>().size.x;

        // The ray starts at the leading edge at mid height. With boxW 1 and direction -1, it
        // starts 0.5 left of the centre.
        Vector2 start = new Vector2(transform.position.x + direction * boxW / 2f, transform.position.y);
        RaycastHit2D hit = Physics2D.Raycast(start, Vector2.down, rayDist, controller.collisionMask);
        Debug.DrawRay(start, Vector2.down * rayDist, Color.blue);

        // No ground within 2 units below the leading edge means a drop ahead, so the enemy turns
        // and faces back.
        if (!hit)
        {
            direction = direction * -1;
            spriteRenderer.flipX = direction < 0 ? true : false;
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
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(10);
            collision.gameObject.GetComponent<Dagger>().HideDagger();
            Instantiate(puff, collision.gameObject.transform.position, Quaternion.identity);
            Instantiate(puff, this.transform.position, Quaternion.identity);
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().StartShake(1);
            // Only a dagger kills this enemy, and touching the player leaves it alive.
            Destroy(this.gameObject);
        }
    }
}
