/*
 * A stationary enemy turns to face the player every frame, attacks on contact and dies from a
 * bullet or from a touch while the player IsUnDying. The facing set in Update decides the hurt
 * direction passed to Bleed. Die makes the collider a trigger so the body falls before it is
 * destroyed.
 */
using UnityEngine;

public class FlowerEnemy : MonoBehaviour
{
    private Animator myAnimator;
    private BoxCollider2D myCollider;
    private PlayerController player;
    private bool isDie;
    void Start()
    {
        myAnimator = GetComponent<Animator>();
        myCollider = GetComponent<BoxCollider2D>();
        player = FindObjectOfType<PlayerController>();
    }

    void Update()
    {
        // A player to the left gives rotation 0; a player level with it or to the right gives 180°
        // about Y.
        if((player.gameObject.transform.position.x < transform.position.x))
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            myAnimator.SetTrigger("isAttack");
            if(player.IsUnDying)
            {
                Die();
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                int hurtDirection;
                // For example, a player at x=3 and a flower at x=5 leave the rotation at 0, so
                // hurtDirection is -1. A player at x=7 gives 180°, a quaternion y of 1, and so 1.
                if (transform.rotation.y != 0)
                    hurtDirection = 1;
                else
                    hurtDirection = -1;
                player.Bleed(hurtDirection);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            Die();
            GameController.Instance.BulletGun(transform);
        }
    }
    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", true);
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
