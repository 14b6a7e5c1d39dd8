/*
 * A walking enemy patrols between minX and maxX and hurts the player on contact. It dies from a
 * bullet, from a "Huc"-tagged object, or from the player touching it while IsUnDying. Update moves
 * it only while isDie is false. Every hit path ends in Die, which sets isDie, makes the collider a
 * trigger and schedules destruction. After that, contacts arrive through OnTriggerEnter2D, whose
 * branches all skip a dead monster.
 */
using UnityEngine;

public class BuleMushroomMonster : MonoBehaviour
{
    /// <summary>
    /// These are the world-space x bounds of the patrol. Update clamps to them and turns around on
    /// reaching either one.
    /// </summary>
    public float maxX;
    public float minX;

    private int direction;
    private Animator myAnimator;
    private PlayerController playerControl;
    private GameController gameControl;
    private CircleCollider2D myCollider;
    private bool isDie;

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
        if (!isDie)
        {
            // Clamping first pins x onto a bound once it is reached or passed, so the equality
            // test below fires. Translate then moves 2 units per second along local left, which
            // points back inward after the 180° Y turn.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
            if ((transform.position.x >= maxX) || (transform.position.x <= minX))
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
                // The quaternion y component is 0 when unturned and ±1 after the 180° turn. An
                // unturned monster, walking toward -x, gives -1 and a turned one gives 1.
                if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    hurtDirection = -1;
                else
                    hurtDirection = 1;
                playerControl.Bleed(hurtDirection);
            }
        }
        if (other.gameObject.CompareTag("Huc"))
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
                playerControl.Bleed(hurtDirection);
            }
        }
    }
    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", true);
        // As a trigger the collider no longer collides with anything. The added or existing
        // Rigidbody2D is pushed up with a force of 50 and given gravity scale 3, so it falls until
        // Destroy removes it after 1.5 s.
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
