/*
 * An enemy moves at speed in one of two ways, chosen by isNormal. It either walks back and forth
 * between minX and maxX, or crawls around the edge of the rectangle set by all four bounds. Bounds
 * are compared with localPosition, so they are relative to the parent transform. Player contact
 * hurts the player, or kills the enemy while IsUnDying, and a bullet kills it.
 */
using UnityEngine;

public class MudMonsterController : MonoBehaviour
{
    public float minX;
    public float minY;
    public float maxX;
    public float maxY;
    public bool isNormal;
    public float speed;

    private PlayerController player;
    private Animator myAnimator;
    private bool isDie;

    private void Start()
    {
        player = FindObjectOfType<PlayerController>();
        myAnimator = GetComponent<Animator>();
        // A speed of zero in the inspector falls back to 0.8 units per second.
        if (speed == 0)
        {
            speed = 0.8f;
        }
    }

    private void Update()
    {
        if (!isDie)
        {
            if (isNormal)
            {
                transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, minX, maxX), transform.localPosition.y, transform.localPosition.z);
                transform.Translate(Vector2.left * Time.deltaTime * speed);
                // This is checked after Translate, so overshooting a bound triggers the turn, and
                // the next frame's clamp pulls x back.
                if ((transform.localPosition.x >= maxX) || (transform.localPosition.x <= minX))
                {
                    transform.Rotate(new Vector3(0, 180, 0));
                }
            }
            else
            {
                transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, minX, maxX), Mathf.Clamp(transform.localPosition.y, minY, maxY),
                    transform.localPosition.z);
                transform.Translate(Vector2.left * Time.deltaTime * speed);

                // The enemy turns only at the four corners. For example, unrotated under an
                // unrotated parent and moving toward minX along the bottom edge, a -90° Z turn at
                // (minX, minY) points local left along +y, so it climbs the left edge.
                if ((transform.localPosition.x >= maxX && transform.localPosition.y >= maxY) 
                    || (transform.localPosition.x >= maxX && transform.localPosition.y <= minY) 
                    || (transform.localPosition.x <= minX && transform.localPosition.y <= minY) 
                    || (transform.localPosition.x <= minX && transform.localPosition.y >= maxY))
                {
                    transform.Rotate(new Vector3(0, 0, -90));

                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            if(player.IsUnDying)
            {
                Die();
            }
            else
            {
                player.Bleed(1);
            }
        }
        if(other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            GameController.Instance.BulletGun(transform);
            Die();
        }
    }
    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        // Unlike the patrol, this uses an animator trigger and adds no upward force, so the body
        // just drops under gravity scale 3.
        myAnimator.SetTrigger("isDie");
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        GetComponent<BoxCollider2D>().isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
