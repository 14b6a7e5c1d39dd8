/*
 * A walking enemy moves 2 units per second between minX and maxX. It turns at either bound or
 * whenever its collider stops touching a whatisGround layer. A stomp while the player is not
 * bleeding, a bullet, a "Huc" object, or a touch while IsUnDying kills it. Other player contact
 * hurts the player and turns its own collider into a trigger, so later player contact reaches
 * OnTriggerEnter2D.
 */
using UnityEngine;

public class MushroomController : MonoBehaviour
{
    public float maxX;
    public float minX;
    public float MaxX
    {
        get
        {
            return maxX;
        }
        set
        {
            maxX = value;
        }
    }
    public float MinX
    {
        get
        {
            return minX;
        }
        set
        {
            minX = value;
        }
    }
    private int direction;
    private Animator myAnimator;
    private PlayerController playerControl;
    private GameController gameControl;
    private bool isGround;
    public LayerMask whatisGround;
    private CircleCollider2D myCollider;
    public LayerMask playerLayer;
    private bool isRaycast;
    private bool isDie;

    public int Direction { get => direction; set => direction = value; }

    private void Start()
    {
        direction = -1;
        myAnimator = GetComponent<Animator>();
        playerControl = FindObjectOfType<PlayerController>();
        gameControl = FindObjectOfType<GameController>();
        myCollider = GetComponent<CircleCollider2D>();
    }

    private void Update()
    {
        // Ground contact is sampled every frame, even after death, but only the living branch
        // below acts on it.
        isGround = Physics2D.IsTouchingLayers(myCollider, whatisGround);
        if (!isDie)
        {
            isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), new Vector2(0, 1),
                0.05f, playerLayer) || Physics2D.Raycast(new Vector2(transform.position.x - 0.5f, transform.position.y + 1),
                new Vector2(0, 1), 0.05f, playerLayer) || Physics2D.Raycast(new Vector2(transform.position.x + 0.5f,
                transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer);
        }

        // Head contact while the player IsBleed does not count as a stomp.
        if (isRaycast && !isDie && !playerControl.IsBleed)
        {
            isDie = true;
            Die();
            playerControl.KillBoss();
        }

        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
        if (!isDie)
        {
            // Losing ground contact reverses the walk just as a bound does. The clamp above makes
            // x equal the bound once it is reached, so the >= and <= tests fire.
            if ((transform.position.x >= maxX) || (transform.position.x <= minX) || !isGround)
            {
                direction *= -1;
                transform.Rotate(0, 180, 0);
            }
            transform.Translate(Vector3.left * 2 * Time.deltaTime);
        }

    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (playerControl.IsUnDying)
            {
                Die();
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                int hurtDirection;
                // The quaternion y is 0 when unturned and ±1 after the 180° Y turn. Walking toward
                // -x therefore gives -1, and turned gives 1.
                if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    hurtDirection = -1;
                else
                    hurtDirection = 1;
                // From here on the collider is a trigger, so the player is no longer blocked and
                // later touches come through OnTriggerEnter2D.
                gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
                playerControl.Bleed(hurtDirection);
            }
        }
        if(other.gameObject.CompareTag("Huc"))
        {
            Die();
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            Die();
            gameControl.BulletGun(transform);
        }
        if (other.gameObject.CompareTag("Huc") && !isDie)
        {
            Die();
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            if (playerControl.IsUnDying)
            {
                Die();
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                int hurtDirection;
                if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    hurtDirection = -1;
                else
                    hurtDirection = 1;
                gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
                playerControl.Bleed(hurtDirection);
            }

        }
    }
    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", true);
        // Once the collider cached in Start is a trigger, the body gets an upward force of 50 and
        // gravity scale 3, then falls until it is destroyed at 1.5 s.
        myCollider.isTrigger = true;
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
