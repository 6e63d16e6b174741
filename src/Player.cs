/*
 * A platformer character that Update drives each frame while the game is not paused. While alive
 * and in control it runs HandleInput, which does movement and physics, and then HandleAnimation.
 * After RunIn it runs the fading exit instead, and once health is gone it runs the death
 * countdown. HandleInput reads collision flags left by the previous Controller2D.Move call and
 * builds a velocity from running, jumps, wall hanging and capped gravity, whose sign flips with
 * bean. It then passes velocity times deltaTime to Move. Attack throws the dagger, and a second
 * press teleports the player to it.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [SerializeField] private float maxSpeed = 10.0f;
    [SerializeField] private float gravity = -60.0f;
    /// <summary>
    /// Is +1 for normal gravity and -1 while bean is set. It multiplies every jump, gravity step
    /// and cap, and decides whether the above or below flag counts as floor.
    /// </summary>
    [SerializeField] private float gravityDir = 1;
    /// <summary>
    /// These caps are compared with velocity.y * gravityDir, so each is the fastest speed allowed
    /// in the gravity direction, in units per second.
    /// </summary>
    [SerializeField] private float maxGravity = -18.0f;
    [SerializeField] private float featherGravity = -5.0f;
    [SerializeField] private float hangGravity = -5.0f;
    [SerializeField] private float jumpVelocityMax = 20.0f;
    [SerializeField] private float bounceVelocity = 30.0f;
    [SerializeField] private float jumpVelocityMin = 10.0f;
    [SerializeField] private float doubleJumpVelocity = 17.0f;
    [SerializeField] private float wallJumpVelocityX = 14.0f;
    [SerializeField] private float wallJumpVelocityY = 14.8f;
    [SerializeField] private float acceleration = 65.0f;
    /// <summary>
    /// Counted in frames, since daggerTimer goes up once per HandleInput call, not by deltaTime.
    /// </summary>
    [SerializeField] private int daggerTimerMax = 10;
    /// <summary>
    /// Sprite alpha during the exit; HandleRunIn lowers it by 1 per second, so a start of 1 fades
    /// out in about one second.
    /// </summary>
    [SerializeField] private float runInAlpha = 1;
    public bool inControl = true;
    private bool canDoubleJump = true;
    private int daggerType = 1;
    /// <summary>
    /// Seconds the solid white teleport flash lasts before HandleAnimation restores the default
    /// shader.
    /// </summary>
    private float whiteTimerMax = 0.15f;
    /// <summary>
    /// Seconds a hang survives after wall contact ends, unless input cancels it sooner.
    /// </summary>
    private float hangTimerMax = 0.25f;
    public bool alive = true;
    private float deathTimerMax = 1.0f;
    private SpriteRenderer spriteRenderer;
    private Shader shaderGUItext;
    private Shader shaderDefault;
    private Rewired.Player rwPlayer;
    private Animator animator;
    private int health = 1;
    public GameObject dagger;
    public GameObject daggerUp;
    public GameObject shield;
    public GameObject puff;
    public GameObject teleportGfx;
    public GameObject jumpPuff;
    public GameObject landingPuff;
    public GameObject doubleJumpPuff;
    public GameObject deathGfx;
    private float moveSpeed;
    private float bootsVelocity;
    public Vector3 velocity;
    public bool grounded;
    public bool bounce;
    private bool throwing;
    private bool daggerOut;
    private int daggerTimer;
    public bool hammer;
    public bool feather;
    public bool boots;
    public bool bean;
    public bool shieldPower;
    public bool endReached;
    private bool runIn;
    private bool balancing;
    private bool isWhite;
    private float whiteTimer;
    private bool hanging;
    private float hangTimer;
    private float deathTimer;
    private bool endCalled;
    private bool floorCollision;
    private bool timerStarted;
    private float treasures;
    /// <summary>
    /// Toggles between 1 (visible) and 2 (transparent); blinkMax toggles at 0.05 s each, 20 here,
    /// give about one second of immunity.
    /// </summary>
    private int blinkState = 1;
    private int blinkMax = 20;
    // input
    private float inputX;
    private float inputY;
    // puff delay
    private bool puffDelayReached;
    private float puffDelayTimer;

    private Controller2D controller;
    public Text treasureText;
    private bool immune;
    private float blinkTimer;
    private int blinks;

    /// <summary>
    /// The prefab fields are replaced with the scene instances, so later code moves and queries
    /// those instances rather than the prefabs.
    /// </summary>
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        Vector3 daggerPos = new Vector3(transform.position.x, transform.position.y, 0);
        Vector3 shieldPos = new Vector3(transform.position.x, transform.position.y, -4);
        // instantiate dagger objects
        dagger = Instantiate(dagger, daggerPos, Quaternion.identity);
        daggerUp = Instantiate(daggerUp, daggerPos, Quaternion.identity);
        // The shield sits at z -4, and HandleInput puts it back at that depth under the player
        // every frame.
        shield = Instantiate(shield, shieldPos, Quaternion.identity);
        controller = GetComponent<Controller2D>();
        grounded = true;
        shaderGUItext = Shader.Find("GUI/Text Shader");
        shaderDefault = Shader.Find("Sprites/Default");
        // treasures starts at 0, so the text reads "0/5" until IncrementTreasures runs.
        treasureText.text = treasures + "/5";
        rwPlayer = ReInput.players.GetPlayer(0);

        if (GameManager.easyMode)
        {
            health = 3;
        }
    }

    /// <summary>
    /// Disabling the animator while paused freezes the animation, and it is switched back on at the
    /// first unpaused frame. HandleImmunity also runs during the run-in, so a blink in progress
    /// still finishes.
    /// </summary>
    void Update()
    {
        if (!GameManager.paused)
        {
            if(!animator.enabled)
            {
                animator.enabled = true;
            }
            if (alive)
            {
                if (inControl)
                {
                    HandleInput();
                    HandleAnimation();
                }
                else if (!inControl && endReached)
                {
                    HandleRunIn();
                }
                HandleImmunity();
            }
            else if (!alive)
            {
                HandleDeath();
            }
        }
        else
        {
            animator.enabled = false;
        }
    }

    /// <summary>
    /// Swaps in the GUI text shader with white vertex color so the sprite draws as a flat white
    /// shape. HandleAnimation counts whiteTimer and reverts after whiteTimerMax.
    /// </summary>
    private void SetWhiteShader()
    {
        isWhite = true;
        spriteRenderer.material.shader = shaderGUItext;
        spriteRenderer.color = Color.white;
    }

    /// <summary>
    /// While immune, toggles alpha every 0.05 s. When the toggle count reaches blinkMax, it resets
    /// the counters, clears immune and leaves the sprite fully visible.
    /// </summary>
    private void HandleImmunity()
    {
        if (immune)
        {
            blinkTimer += Time.deltaTime;
            if(blinkTimer >= 0.05f)
            {
                blinkTimer = 0;
                blinks++;
                if(blinkState == 1)
                {
                    blinkState = 2;
                    //make alpha 0
                    spriteRenderer.color = new Color(1, 1, 1, 0);
                }
                else
                {
                    blinkState = 1;
                    //make alpha 1
                    spriteRenderer.color = Color.white;
                }

                if (blinks == blinkMax)
                {
                    blinkState = 1;
                    blinks = 0;
                    immune = false;
                    //make alpha 1
                    spriteRenderer.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Also resets whiteTimer, so the next SetWhiteShader flash gets its full duration.
    /// </summary>
    private void SetDefaultShader()
    {
        isWhite = false;
        whiteTimer = 0;
        spriteRenderer.material.shader = shaderDefault;
        //set color to white for default sprite shader
        spriteRenderer.color = Color.white;
    }

    /// <summary>
    /// The order matters: power flags, then collision reads from the last Move, jumps, dagger,
    /// horizontal speed, gravity and caps, then Move. Landing, hang and timer checks follow Move,
    /// and the shield follows last.
    /// </summary>
    private void HandleInput()
    {
        if(shieldPower)
        {
            shield.GetComponent<Shield>().shieldActive = true;
        }
        else
        {
            shield.GetComponent<Shield>().shieldActive = false;
        }

        if(bean)
        {
            gravityDir = -1;
        }
        else
        {
            gravityDir = 1;
        }

        // if bounced off enemy then increase jump height
        if (bounce)
        {
            // bounce is a one-shot flag, consumed and cleared here; it also restores the double
            // jump.
            bounce = false;
            velocity.y = bounceVelocity;
            canDoubleJump = true;
        }

        if(gravityDir == 1)
        {
            // These flags come from the previous frame's Move, because Move for this frame is
            // called further down.
            floorCollision = controller.collisions.below;
        }
        else
        {
            floorCollision = controller.collisions.above;
        }

        // set velocity y to 0 when either collision above or below collision registers
        if (controller.collisions.above || floorCollision)
        {
            // Zeroing before gravity is added means a resting player still moves one frame of
            // gravity into the floor, so Move keeps reporting the contact.
            velocity.y = 0;
        }

        // INPUT //
        inputX = rwPlayer.GetAxis("Move Horizontal");
        inputY = Input.GetAxisRaw("Vertical");

        // Snaps the analog axis to -1, 0 or 1, so the later equality tests on inputX and input.x
        // work; for example, 0.3 becomes 1.
        if(inputX < 0)
        {
            inputX = -1;
        }
        else if (inputX > 0)
        {
            inputX = 1;
        }
        else
        {
            inputX = 0;
        }

        Vector2 input = new Vector2(inputX, inputY);

        if (boots)
        {
            // Adds 8 to ground and wall jumps and 8 / 4 = 2 to the double jump; for example, a
            // ground jump becomes (20 + 8) * gravityDir = 28.
            bootsVelocity = 8.0f;
        }
        else
        {
            bootsVelocity = 0;
        }

        // The three jump branches exclude each other: ground jump first, then a mid-air double
        // jump only when not hanging, then a wall jump while hanging.
        if (rwPlayer.GetButtonDown("Jump") && floorCollision)
        {
            velocity.y = (jumpVelocityMax + bootsVelocity) * gravityDir;
            GameObject jumpPuffInstance = Instantiate(jumpPuff, transform.position, Quaternion.identity);
            jumpPuffInstance.GetComponent<SpriteRenderer>().flipY = spriteRenderer.flipY;
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.JUMP);
        }
        else if (rwPlayer.GetButtonDown("Jump") && !floorCollision && !hanging && canDoubleJump)
        {
            velocity.y = (doubleJumpVelocity + (bootsVelocity / 4)) * gravityDir;
            canDoubleJump = false;
            animator.SetBool("doubleJump", true);
            GameObject doubleJumpPuffInstance = Instantiate(doubleJumpPuff, transform.position, Quaternion.identity);
            doubleJumpPuffInstance.GetComponent<SpriteRenderer>().flipY = spriteRenderer.flipY;
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.DOUBLE_JUMP);
        }
        else if (rwPlayer.GetButtonDown("Jump") && hanging)
        {
            velocity.y = (wallJumpVelocityY + bootsVelocity) * gravityDir;
            // flipX is true when hanging on a wall to the left, so the push is +wallJumpVelocityX,
            // away from it; otherwise it is -14.
            if (spriteRenderer.flipX)
            {
                moveSpeed = wallJumpVelocityX;
            }
            else
            {
                moveSpeed = -wallJumpVelocityX;
            }
            hanging = false;
            hangTimer = 0;
            GameObject doubleJumpPuffInstance = Instantiate(doubleJumpPuff, transform.position, Quaternion.identity);
            doubleJumpPuffInstance.GetComponent<SpriteRenderer>().flipY = spriteRenderer.flipY;
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.JUMP);
        }

        // Variable jump height: releasing Jump while still rising faster than jumpVelocityMin cuts
        // the speed to it, for example 18 to 10. The canDoubleJump condition limits this to the
        // first jump.
        if (rwPlayer.GetButtonUp("Jump") && canDoubleJump && velocity.y * gravityDir >= 0 && Mathf.Abs(velocity.y) > jumpVelocityMin)
        {
            velocity.y = jumpVelocityMin * gravityDir;
        }

        if (daggerOut)
        {
            // The throw lock lifts only when both daggers report inactive and more than
            // daggerTimerMax frames have passed.
            daggerTimer++;
            if (!dagger.GetComponent<Dagger>().active
                && !daggerUp.GetComponent<DaggerUp>().active
                && daggerTimer > daggerTimerMax)
            {
                daggerOut = false;
                daggerTimer = 0;
            }
        }

        // The else-if keeps a throw and a teleport out of the same frame; daggerOut is now true,
        // so the next press takes the teleport branch.
        if (rwPlayer.GetButtonDown("Attack") && !daggerOut && !hanging) //throw dagger
        {
            throwing = true;
            daggerOut = true;
            dagger.GetComponent<Dagger>().SetPosition(transform.position.x, transform.position.y, spriteRenderer.flipX);
            daggerType = 1;
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.THROW_SIDE);
        }
        else if (rwPlayer.GetButtonDown("Attack") && daggerOut) // teleport
        {
            // Teleport hides both daggers and frees the throw. It keeps the player's own z, pushes
            // the player out of overlapping walls and zeroes vertical speed, so the fall restarts
            // from rest.
            dagger.GetComponent<Dagger>().HideDagger();
            daggerUp.GetComponent<DaggerUp>().HideDagger();
            daggerOut = false;
            daggerTimer = 0;

            Instantiate(puff, transform.position, Quaternion.identity);

            Vector3 teleportPosition;
            if (daggerType == 1)
            {
                teleportPosition = new Vector3(dagger.transform.position.x, dagger.transform.position.y, transform.position.z);
            }
            else
            {
                teleportPosition = new Vector3(daggerUp.transform.position.x, daggerUp.transform.position.y, transform.position.z);
            }
            transform.position = teleportPosition;
            MoveOutOfWalls();
            velocity.y = 0;

            SetWhiteShader();
            Vector3 teleportPuffPosition = new Vector3(transform.position.x, transform.position.y, -2);
            Instantiate(puff, teleportPuffPosition, Quaternion.identity);
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().StartShake(1);
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.TELEP);
        }

        //***Movement
        //when there is input and not stuck on hanging
        if (input.x != 0 && hangTimer == 0)
        {
            if (input.x == 1)
            {
                // Reversing on the ground or while hanging drops speed to 0 at once; in the air
                // the turn is gradual.
                if (moveSpeed < 0)
                {
                    if (grounded || hanging)
                    {
                        moveSpeed = 0;
                    }
                }

                if (moveSpeed < maxSpeed)
                {
                    moveSpeed += acceleration * Time.deltaTime;
                }
                // The clamp applies only when grounded, so a 14 wall-jump speed can exceed
                // maxSpeed 10 while airborne.
                if (moveSpeed > maxSpeed && grounded)
                {
                    moveSpeed = maxSpeed;
                }
            }
            else if (input.x == -1)
            {
                if (moveSpeed > 0)
                {
                    if (grounded || hanging)
                    {
                        moveSpeed = 0;
                    }
                }
                    
                if (moveSpeed > -maxSpeed)
                {
                    moveSpeed -= acceleration * Time.deltaTime;
                }
                if (moveSpeed < -maxSpeed && grounded)
                {
                    moveSpeed = -maxSpeed;
                }
            }
        }
        else //no input
        {
            // Without input, speed decays toward zero at the acceleration rate and is clamped so
            // it cannot cross zero; from 10 at 65 per second it stops in about 0.15 s.
            if (moveSpeed > 0)
            {
                moveSpeed -= acceleration * Time.deltaTime;
                if (moveSpeed < 0)
                {
                    moveSpeed = 0;
                }
            }
            else if (moveSpeed < 0)
            {
                moveSpeed += acceleration * Time.deltaTime;
                if (moveSpeed > 0)
                {
                    moveSpeed = 0;
                }
            }
            else
            {
                moveSpeed = 0;
            }
        }
        velocity.x = moveSpeed;

        //calc velocity with gravity at the end
        velocity.y += gravity * gravityDir * Time.deltaTime;
        //max gravity
        if(velocity.y*gravityDir < maxGravity && !hanging && !feather)
        {
            velocity.y = maxGravity * gravityDir;
        }
        else if (velocity.y*gravityDir < featherGravity && !hanging && feather)
        {
            velocity.y = featherGravity * gravityDir;
        }
        else if (velocity.y*gravityDir < hangGravity && hanging)
        {
            velocity.y = hangGravity * gravityDir;
        }

        //Update - core calculation of player position
        controller.Move(velocity * Time.deltaTime);

        //CHECK FOR LANDING AND ADD PUFF
        //use a delay because player will touch surface during jump and will trigger the puff
        if (!puffDelayReached)
        {
            puffDelayTimer += Time.deltaTime;
            if(puffDelayTimer >= 0.1f)
            {
                puffDelayReached = true;
            }
        }
        //check for a landing
        if (!grounded && floorCollision && puffDelayReached)
        {
            GameObject landingPuffInstance = Instantiate(landingPuff, transform.position, Quaternion.identity);
            landingPuffInstance.GetComponent<SpriteRenderer>().flipY = spriteRenderer.flipY;
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.LAND);
        }
        grounded = floorCollision;

        //Hanging Calculations
        if (controller.horizontalCollision && !grounded)
        {
            if (velocity.x < 0 && inputX == -1)
            {
                hanging = true;
                spriteRenderer.flipX = true;
                canDoubleJump = true;
            }
            else if (velocity.x > 0 && inputX == 1)
            {
                hanging = true;
                spriteRenderer.flipX = false;
                canDoubleJump = true;
            }
        }

        //check when to un-hang
        if (!controller.horizontalCollision && hanging)
        {
            // After wall contact ends, the hang lasts up to hangTimerMax, or ends at once when
            // input points the way the sprite faces.
            hangTimer += 1 * Time.deltaTime;
            if (hangTimer >= hangTimerMax)
            {
                hangTimer = 0;
                hanging = false;
            }
            if (!spriteRenderer.flipX && input.x == 1)
            {
                hanging = false;
                hangTimer = 0;
            }
            else if (spriteRenderer.flipX && input.x == -1)
            {
                hanging = false;
                hangTimer = 0;
            }
        }

        // Floor contact clears any hang and restores the double jump.
        if (floorCollision)
        {
            hanging = false;
            hangTimer = 0;
            canDoubleJump = true;
        }

        if (!timerStarted)
        {
            // The first horizontal movement, upward velocity or thrown dagger starts the level
            // Timer once, and tells the Fairy when one exists.
            if (velocity.x != 0 || velocity.y > 0 || daggerOut)
            {
                timerStarted = true;
                GetComponent<Timer>().StartTimer();
                if(GameObject.Find("Fairy") != null)
                {
                    GameObject.Find("Fairy").GetComponent<Fairy>().timeStarted = true;
                }
            }
        }

        Vector3 shieldPos = new Vector3(transform.position.x, transform.position.y, -4);
        shield.transform.position = shieldPos;
    }

    /// <summary>
    /// Sets facing, inverted flipY, running and throw flags on the animator. It also runs the white
    /// flash timer, so the flash only counts down while the player is in control.
    /// </summary>
    void HandleAnimation()
    {
        bool running = false;
        if (gravityDir == 1)
        {
            spriteRenderer.flipY = false;
        }
        else
        {
            spriteRenderer.flipY = true;
        }

        grounded = floorCollision;

        if (velocity.x != 0 && !controller.horizontalCollision)
        {
            // Pushing against a wall does not count as running, even with nonzero velocity.
            running = true;
        }
        else
        {
            running = false;
        }

        if (throwing)
        {
            // throwing is set by a throw in HandleInput and cleared here after one frame, so the
            // trigger fires once per throw.
            animator.SetBool("throw_side", true);
            throwing = false;
        }

        animator.SetBool("running", running);
        animator.SetBool("grounded", grounded);
        animator.SetFloat("yVel", velocity.y);
        animator.SetBool("hanging", hanging);
        animator.SetFloat("gravityDir", gravityDir);
        animator.SetBool("runIn", runIn);

            //START X FLIP
        if (inputX != 0 && !hanging)
        {
            spriteRenderer.flipX = inputX == 1 ? false : true;
        }

        //HANDLE WHITE OVERRIDE
        if (isWhite)
        {
            whiteTimer += 1 * Time.deltaTime;
            if (whiteTimer >= whiteTimerMax)
            {
                SetDefaultShader();
            }
        }

        if (grounded)
        {
            // Balancing is only tested on the ground and is cleared in the air.
            TestBalancing();
        }
        else
        {
            balancing = false;
        }
        animator.SetBool("balancing", balancing);
    }

    /// <summary>
    /// Casts three short rays toward the floor from the left edge, the center and the right edge of
    /// the box. Each ray starts 0.2 inside the bottom edge and is a quarter of the box height long,
    /// and it checks both solid and one-way masks. Positions are measured from transform.position.
    /// </summary>
    private void TestBalancing()
    {
        float collisionSizeY = GetComponent<BoxCollider2D>().size.y;
        float collisionSizeX = GetComponent<BoxCollider2D>().size.x;
        float rayLength = collisionSizeY / 4;
        bool leftRay = false;
        bool midRay = false;
        bool rightRay = false;

        //create 3 raycasts from left side, middle of player + midpoint of ray, right side
        for (int i = -1; i < 2; i++)
        {
            Vector2 direction = Vector2.down;
            if (gravityDir == -1)
            {
                direction = Vector2.up;
            }
            //ray 1
            Vector2 raycastOrigin = new Vector2(transform.position.x + i * collisionSizeX / 2, transform.position.y - (collisionSizeY / 2 - 0.2f) * gravityDir);
            RaycastHit2D hitCorner = Physics2D.Raycast(raycastOrigin, direction, rayLength, controller.collisionMask);
            RaycastHit2D hitCornerOneWay = Physics2D.Raycast(raycastOrigin, direction, rayLength, controller.oneWayMask);
            Debug.DrawRay(raycastOrigin, direction*rayLength, Color.blue);

            if (hitCorner || hitCornerOneWay)
            {
                if (i == -1) { leftRay = true; }
                else if (i == 0) { midRay = true; }
                else { rightRay = true; }
            }
        }

        //check for balancing
        if (!spriteRenderer.flipX) //right
        {
            // Facing right, only the left ray hitting means the front of the body hangs over an
            // edge; facing left mirrors this with only the right ray.
            if (leftRay && !midRay && !rightRay)
            {
                balancing = true;
            }
            else
            {
                balancing = false;
            }
        }
        else//left
        {
            if (!leftRay && !midRay && rightRay)
            {
                balancing = true;
            }
            else
            {
                balancing = false;
            }
        }
    }

    public void TakeHit()
    {
        // Ignored when dead, out of control, shielded or immune. Each accepted hit costs 1 health,
        // so the default 1 dies at once and easy mode's 3 survives two hits.
        if(alive && inControl && !shieldPower && !immune)
        {
            health--;
            immune = true; //make player immune for a little while
            GameObject.FindGameObjectWithTag("UiCanvas").GetComponent<InGameUi>().UpdateHealthBar(health);
            if(health <= 0)
            {
                // On death the sprite turns invisible and the death graphic takes over, given the
                // current velocity and facing. Pausing is disabled and the dagger is hidden, with
                // a puff at its spot if it was out.
                alive = false;
                spriteRenderer.color = new Color(1, 1, 1, 0); //make player invisible
                GameObject deathInstance = Instantiate(deathGfx, transform.position, Quaternion.identity);
                deathInstance.GetComponent<DeathGfx>().SetValues(velocity, GetComponent<SpriteRenderer>().flipX);
                GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>().canPause = false;
                dagger.GetComponent<Dagger>().HideDagger();
                if (daggerOut)
                {
                    Instantiate(puff, dagger.transform.position, Quaternion.identity);
                }
            }

            // The shake and the sound play on every accepted hit, fatal or not.
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().StartShake(2);
            GameObject.FindGameObjectWithTag("AudioHandler").GetComponent<AudioHandler>().PlaySfx(Sounds.DIE);
        }
    }

    //player has given the power and ran off the stage
    //the level has ended
    public void RunIn()
    {
        // Clearing inControl makes Update stop HandleInput and HandleAnimation and call
        // HandleRunIn each frame instead.
        inControl = false;
        endReached = true;
        runIn = true;
        animator.SetBool("runIn", true);
        GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>().canPause = false;
    }

    private void CancelFlip()
    {
        // Clears the doubleJump animator flag that the double jump sets to true.
        animator.SetBool("doubleJump", false);
    }

    /// <summary>
    /// Fades alpha at 1 per second. Once it reaches 0, deathTimer counts another deathTimerMax
    /// seconds, then the stage clear menu opens once, guarded by endCalled. From alpha 1 that is
    /// about two seconds in total.
    /// </summary>
    private void HandleRunIn()
    {
        runInAlpha -=  1 * Time.deltaTime;
        if(runInAlpha <= 0)
        {
            runInAlpha = 0;
            deathTimer += 1 * Time.deltaTime;
            if (deathTimer >= deathTimerMax && !endCalled)
            {
                endCalled = true;
                GameObject.Find("LevelManager").GetComponent<LevelManager>().ActivateStageClearMenu();
                GameObject.Find("LevelManager").GetComponent<LevelManager>().canPause = false;
            }
        }
        spriteRenderer.color = new Color(1, 1, 1, runInAlpha);
    }

    private void MoveOutOfWalls()
    {
        // Casts from the center out to each half extent. A hit at distance d pushes the player
        // back by half minus d; for example, half-height 0.5 with floor at 0.2 gives a 0.3 move
        // up.
        float collisionSize = GetComponent<BoxCollider2D>().size.y / 2;
        float collisionSizeY = GetComponent<BoxCollider2D>().size.y;
        float collisionSizeX = GetComponent<BoxCollider2D>().size.x;

        //TOP
        for (int i = -1; i < 2; i++)
        {
            Vector2 raycastOrigin = new Vector2(transform.position.x + i * collisionSizeX / 2, transform.position.y);
            // Each ray is cast from the current position, so pushes from earlier rays in the order
            // down, up, right, left add up. Only collisionMask is tested here.
            RaycastHit2D hitCorner = Physics2D.Raycast(raycastOrigin, Vector2.down, collisionSize, controller.collisionMask);
            if (hitCorner)
            {
                float pushInDistance = collisionSize - hitCorner.distance;
                Vector3 newPosition = new Vector3(transform.position.x, transform.position.y + pushInDistance, transform.position.z);
                transform.position = newPosition;
            }
        }
        for (int i = -1; i < 2; i++)
        {
            Vector2 raycastOrigin = new Vector2(transform.position.x + i * collisionSizeX / 2, transform.position.y);
            RaycastHit2D hitCorner = Physics2D.Raycast(raycastOrigin, Vector2.up, collisionSize, controller.collisionMask);
            if (hitCorner)
            {
                float pushInDistance = collisionSize - hitCorner.distance;
                Vector3 newPosition = new Vector3(transform.position.x, transform.position.y - pushInDistance, transform.position.z);
                transform.position = newPosition;
            }
        }

        // The same variable is reused as the half width for the side rays.
        collisionSize = GetComponent<BoxCollider2D>().size.x / 2;

        //SIDES
        for (int i = -1; i < 2; i++)
        {
            Vector2 raycastOrigin = new Vector2(transform.position.x, transform.position.y + i * collisionSizeY / 2);
            RaycastHit2D hitCorner = Physics2D.Raycast(raycastOrigin, Vector2.right, collisionSize, controller.collisionMask);
            if (hitCorner)
            {
                float pushInDistance = collisionSize - hitCorner.distance;
                Vector3 newPosition = new Vector3(transform.position.x - pushInDistance, transform.position.y, transform.position.z);
                transform.position = newPosition;
            }
        }
        for (int i = -1; i < 2; i++)
        {
            Vector2 raycastOrigin = new Vector2(transform.position.x, transform.position.y + i * collisionSizeY / 2);
            RaycastHit2D hitCorner = Physics2D.Raycast(raycastOrigin, Vector2.left, collisionSize, controller.collisionMask);
            if (hitCorner)
            {
                float pushInDistance = collisionSize - hitCorner.distance;
                Vector3 newPosition = new Vector3(transform.position.x + pushInDistance, transform.position.y, transform.position.z);
                transform.position = newPosition;
            }
        }
    }

    //player has died
    //showing death for 1 second so no input is taken and fate of player is known
    private void HandleDeath()
    {
        // After deathTimerMax seconds, EndLevel(3) is called once, guarded by endCalled.
        deathTimer += 1 * Time.deltaTime;
        if(deathTimer >= deathTimerMax && !endCalled)
        {
            endCalled = true;
            GameObject.Find("GameManager").GetComponent<GameManager>().EndLevel(3);
        }
    }

    public void IncrementTreasures()
    {
        // The display always shows a denominator of 5, whatever the count.
        treasures++;
        treasureText.text = treasures + "/5";
    }

    public bool GetAlive()
    {
        return alive;
    }
}
