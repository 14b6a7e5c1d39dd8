/*
 * Moves and animates the player from keyboard input or from the public button methods. Both only
 * set flags, and Update turns those flags into Rigidbody2D velocity every frame. Two overlap
 * circles decide the grounded, cling and double-jump rules. A state value with delayed coroutines
 * handles knockback after a hit and the timed boot power-up. Enemies call Bleed, KillBoss and Die,
 * and items call HasItem. Shooting takes ammo from GameDataController and bullets from a pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D playerRigid;
    private Animator playerAnimator;
    private bool isMoveLeft;
    private bool isMoveRight;
    private bool isJump;
    private bool isGround;
    /// <summary>
    /// Result of the foot circle alone; BootStateControl and the landing dust use it, while
    /// isGround also counts the second circle.
    /// </summary>
    public bool isGround1;
    private bool isDoubleJump;
    /// <summary>
    /// True when only the second circle touches ground; Update clears it whenever the foot circle
    /// also hits.
    /// </summary>
    public bool isCling;

    /// <summary>
    /// Gate for the landing dust: cleared when the dust plays and set again 0.1 s after leaving
    /// ground, so the effect fires once per landing.
    /// </summary>
    private bool isMovingPlatform;
    private bool isDead;
    private bool isBleed;
    private bool isBoot;
    private bool isActive;
    private bool isMagnet;
    private bool isUnDying;

    /// <summary>
    /// When set in the Inspector, Start holds right permanently and raises speed to 6.
    /// </summary>
    public bool autoRun;

    public LayerMask whatIsGround;
    public Transform groundCheck;
    public Transform groundCheck2;
    public float groundCheckRadius;

    public ParticleSystem movingPlatform;
    public ParticleSystem bloodParticle;

    private GameDataController gameData;
    private ObjectPooler bulletPool;
    private GameController gameControl;
    private CircleCollider2D playerCollider;

    /// <summary>
    /// Horizontal speed in units per second: 5 normally, 6 with autoRun, 7 during the boot
    /// power-up, and back to 5 when it ends.
    /// </summary>
    private float speed = 5;
    /// <summary>
    /// Vertical launch speed: 13 normally, 14 while clinging, 15 with the boot; an air jump uses
    /// one less, e.g. 12.
    /// </summary>
    private float jumpForce = 13;

    public GameObject bootStateAnim;
    public GameObject magnetAnim;

    enum State
    {
        normal = 1,
        bleed = 2,
        boot = 3,
    }
    private State statePlayer;


    public bool IsUnDying
    {
        get { return isUnDying; }
    }
    public bool IsMagnet
    {
        get { return isMagnet; }
    }
    public bool IsActive
    {
        get { return isActive;  }
    }
    public bool IsDead
    {
        get { return isDead;  }
        set { isDead = value;  }
    }
    public bool IsBoot
    {
        get { return isBoot; }
    }
    public bool IsBleed
    {
        get { return isBleed;  }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The state starts as boot although isBoot is false. Only the bleed value blocks movement,
        // so this acts like normal until Bleed or HasItem changes it.
        statePlayer = State.boot;
        isDoubleJump = true;
        playerRigid = GetComponent<Rigidbody2D>();
        playerAnimator = GetComponent<Animator>();
        playerCollider = GetComponent<CircleCollider2D>();
        bulletPool = GameObject.Find("BulletPooler").GetComponent<ObjectPooler>();
        gameData = FindObjectOfType<GameDataController>();
        gameControl = FindObjectOfType<GameController>();
        isMovingPlatform = true;
        isDead = false;
        isBleed = false;
        isBoot = false;
        if (autoRun)
        {
            isMoveRight = true;
            speed = 6;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // The foot circle gives isGround1, either circle gives isGround, and the second circle
        // gives isCling before it is narrowed below. Touching a ledge with only groundCheck2
        // leaves isGround true, isGround1 false and isCling true.
        isGround1 = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, whatIsGround);
        isGround = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, whatIsGround) || Physics2D.OverlapCircle(groundCheck2.position, groundCheckRadius, whatIsGround);
        isCling = Physics2D.OverlapCircle(groundCheck2.position, groundCheckRadius, whatIsGround);
        // The else-if makes left win when both arrows are held.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (!isDead)
            {
                isActive = true;
                isMoveLeft = true;
                transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow) && !isDead)
        {
            isActive = true;
            isMoveRight = true;
            transform.rotation = Quaternion.identity;
        }

        // The jump sound plays on every press. On ground the jump is queued for the block below in
        // this same frame; in the air it uses the one spare double jump at jumpForce - 1.
        if (Input.GetKeyDown(KeyCode.UpArrow) && !isDead)
        {
            AudioController.Instance.PlayerJump();
            isActive = true;
            if (isGround)
            {
                isJump = true;
            }
            if (!isGround && isDoubleJump)
            {
                playerRigid.velocity = new Vector2(playerRigid.velocity.x, jumpForce - 1);
                isDoubleJump = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Space) && !isDead)
        {
            isActive = true;
            Fire();
            
        }

        // Releasing an arrow clears its flag, and StopRun zeroes horizontal speed 0.1 s later. If
        // another direction is held by then, its flag reapplies speed on the next frame.
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            isActive = false;
            isMoveLeft = false;
            StartCoroutine(StopRun());
        }

        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            isActive = false;
            isMoveRight = false;
            StartCoroutine(StopRun());
        }

        if (isJump && !isDead)
        {
            playerRigid.velocity = new Vector2(playerRigid.velocity.x, jumpForce);
            isJump = false;
        }

        // Velocity is overwritten every frame, so this is skipped during bleed to let the
        // knockback force from Bleed play out.
        if (isMoveLeft && !isDead && statePlayer != State.bleed)
        {
            playerRigid.velocity = new Vector2(-1 * speed, playerRigid.velocity.y);
        }
        if (isMoveRight && !isDead && statePlayer != State.bleed)
        {
            playerRigid.velocity = new Vector2(1 * speed, playerRigid.velocity.y);
        }

        if (isGround)
        {
            isDoubleJump = true;
        }

        // Dust plays once at the player's position on landing; every airborne frame starts another
        // coroutine that re-arms it after 0.1 s.
        if (isGround1)
        {
            if (isMovingPlatform)
            {
                isMovingPlatform = false;
                movingPlatform.transform.position = transform.position;
                movingPlatform.Play();
            }
        }
        else
        {
            StartCoroutine(ChangeMovingPlatform());
        }
        if(isGround1 && isCling)
        {
            isCling = false;
        }
        // Cling jumps get 14 instead of 13; while isBoot is set this is skipped so the boot's 15
        // stays.
        if(isCling && !isBoot)
        {
            jumpForce = 14;
        }
        else if (!isBoot)
        {
            jumpForce = 13;
        }

        playerAnimator.SetFloat("speed", Mathf.Abs(playerRigid.velocity.x));
        // The isJump parameter receives the grounded value, so it is true while standing.
        playerAnimator.SetBool("isJump", isGround);
        playerAnimator.SetBool("isCling", isCling);
    }

    IEnumerator ChangeMovingPlatform()
    {
        yield return new WaitForSeconds(0.1f);
        isMovingPlatform = true;
    }

    IEnumerator StopRun()
    {
        yield return new WaitForSeconds(0.1f);
        playerRigid.velocity = new Vector2(0, playerRigid.velocity.y);
    }

    /// <summary>
    /// Unlike the keys, the button handlers clear the opposite direction so only one is active.
    /// </summary>
    public void MoveLeftDown()
    {
        isActive = true;
        isMoveRight = false;
        isMoveLeft = true;
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    public void MoveLeftUp()
    {
        isActive = false;
        isMoveLeft = false;
        StartCoroutine(StopRun());
    }

    public void MoveRightDown()
    {
        isActive = true;
        isMoveLeft = false;
        isMoveRight = true;
        transform.rotation = Quaternion.identity;
    }

    public void MoveRightUp()
    {
        isActive = false;
        isMoveRight = false;
        StartCoroutine(StopRun());
    }

    /// <summary>
    /// Update has normally already cleared isJump by now, so the sound plays only while an air jump
    /// is still available. The jump logic matches the up-arrow branch.
    /// </summary>
    public void Jump()
    {
        if(isJump || isDoubleJump)
        {
            AudioController.Instance.PlayerJump();
        }
        isActive = true;
        if (isGround)
        {
            isJump = true;
        }
        if (!isGround && isDoubleJump)
        {
            playerRigid.velocity = new Vector2(playerRigid.velocity.x, jumpForce - 1);
            isDoubleJump = false;
        }
    }

    /// <summary>
    /// The fire animation and sound play even with no ammo. Only with _Bullet above zero is one
    /// bullet spent and a pooled bullet placed 0.5 above the player. rotation.y is the quaternion
    /// component: 0 facing right and 1 after the 180° turn used for left.
    /// </summary>
    public void Fire()
    {

        AudioController.Instance.PlayerFire();
        isActive = true;
        playerAnimator.SetBool("isFire", true);
        StartCoroutine(StopFireCo());
        
        if (gameData._Bullet <= 0)
        {
            return;
        }
        else
        {
            gameData.SubBullet(1);
        }
        GameObject bullet = bulletPool.getPoolObject();
        bullet.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        bullet.SetActive(true);
        bullet.GetComponent<BulletController>().checkDirection(gameObject.transform.rotation.y);
    }

    IEnumerator StopFireCo()
    {
        yield return new WaitForSeconds(0.2f);
        playerAnimator.SetBool("isFire", false);
    }

    /// <summary>
    /// Bounce after stomping an enemy. Speed is zeroed first, so the upward 400 force gives the
    /// same hop whatever the fall speed.
    /// </summary>
    public void KillBoss()
    {
        if(!isDead)
        {
            playerRigid.velocity = Vector3.zero;
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 400));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bridge"))
        {
            // Parenting to a bridge carries the player along with it; leaving the trigger
            // unparents.
            transform.SetParent(other.gameObject.transform);
        }
        if(other.gameObject.CompareTag("Game Over"))
        {
            if(!GameController.Instance.isGameOver)
            {
                GameController.Instance.GameOver();
            }
        }
        // Enemy shots always knock the player right and are destroyed on contact.
        if(other.gameObject.CompareTag("ChickenBullet"))
        {
            Bleed(1);
            Destroy(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bridge"))
        {
            transform.SetParent(null);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Ramie") && !isUnDying)
        {
            Die();
        }
    }

    /// <summary>
    /// direction sets the sign of the sideways knockback: -1 gives force (-350, 50), applied after
    /// velocity is zeroed. Tag Bleed lasts until ChangeState restores tag Player 1.1 s later. Layer
    /// 10, set only while Blood stays above zero after PlayerBleed, is also restored to 9 then.
    /// Movement returns after 0.4 s.
    /// </summary>
    public void Bleed(int direction)
    {
        if (!isDead)
        {
            AudioController.Instance.PlayerBleed();
            bloodParticle.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
            bloodParticle.Play();
            isBleed = true;
            playerAnimator.SetBool("isBleed", isBleed);
            StartCoroutine(ChangeColor());
            playerRigid.velocity = Vector3.zero;
            playerRigid.AddForce(new Vector2(350 * direction, 50));
            gameObject.tag = "Bleed";
            statePlayer = State.bleed;
            gameControl.PlayerBleed();
            if (GameController.Instance.Blood > 0)
            {
                gameObject.layer = 10;
            }
            StartCoroutine(ChangeState(State.normal));
        }
    }

    /// <summary>
    /// isDead blocks movement, jump and fire input. Making the collider a trigger lets the upward
    /// hop be followed by a fall through floors with triple gravity.
    /// </summary>
    public void Die()
    {
        Handheld.Vibrate();
        isDead = true;
        isBleed = true;
        playerAnimator.SetBool("isBleed", isBleed);
        playerCollider.isTrigger = true;
        StartCoroutine(ChangeColor());
        playerRigid.velocity = Vector3.zero;
        playerRigid.AddForce(new Vector2(0, 300));
        playerRigid.gravityScale = 3;
    }

    /// <summary>
    /// Items are matched by object name, so spawned copies need the (Clone) suffix where listed.
    /// The boot raises speed to 7 and jump to 15 for 10 s, and the magnet ends after 10 s via
    /// Invoke.
    /// </summary>
    public void HasItem(string item)
    {
        if(item == "ItemBoot(Clone)")
        {
            isBoot = true;
            statePlayer = State.boot;
            StartCoroutine(ChangeState(State.normal));
            speed = 7;
            jumpForce = 15;
        }
        if(item == "ItemMagnet(Clone)" || item == "ItemMagnet")
        {
            magnetAnim.SetActive(true);
            isMagnet = true;
            Invoke("UnMagnet", 10); // 10s
        }
        if(item == "ItemUnDying")
        {
            Debug.Log("Undying");
            isUnDying = true;
            StartCoroutine(Undying());
        }
    }

    private void UnMagnet()
    {
        isMagnet = false;
        magnetAnim.SetActive(false);
    }

    /// <summary>
    /// 100 rounds of four 0.02 s waits keep the player immune for at least 8 s.
    /// </summary>
    IEnumerator Undying()
    {
        for (int i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.green;
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.blue;
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.yellow;
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        isUnDying = false;
    }

    /// <summary>
    /// Twenty red-white flashes take at least 0.8 s.
    /// </summary>
    IEnumerator ChangeColor()
    {
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    /// <summary>
    /// The branch is chosen by the current state, not by newState. After a hit it waits 0.4 s
    /// before ending bleed, then 0.7 s more before restoring tag and layer. After the boot it waits
    /// 10 s before restoring speed and jump.
    /// </summary>
    IEnumerator ChangeState(State newState)
    {
        if(statePlayer == State.bleed)
        {
            yield return new WaitForSeconds(0.4f);
            isBleed = false;
            playerAnimator.SetBool("isBleed", isBleed);
            statePlayer = newState;
            yield return new WaitForSeconds(0.7f);
            gameObject.tag = "Player";
            gameObject.layer = 9;
        }
        if(statePlayer == State.boot)
        {
            yield return new WaitForSeconds(10f);
            statePlayer = newState;
            speed = 5;
            jumpForce = 13;
            isBoot = false;
        }
    }

    public void PlayerRespawn()
    {
        statePlayer = State.normal;
        playerRigid.velocity = Vector3.zero;
        isDead = false;
        isBleed = false;
        playerCollider.isTrigger = false;
        playerRigid.isKinematic = false;
        gameObject.tag = "Player";
        playerAnimator.SetBool("isBleed", isBleed);
    }
}
