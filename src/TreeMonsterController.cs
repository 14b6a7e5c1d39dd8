/*
 * Moves an enemy slowly up and down between minY and maxY at 0.7 units per second, pausing 0.7 s
 * at each end. It also mirrors its sprite every 0.3 s. Its trigger hurts the player on contact, or
 * kills the enemy if the player is immune, and a bullet kills it.
 */
using UnityEngine;

public class TreeMonsterController : MonoBehaviour
{
    private bool isMove = true;
    private bool isDie;
    private int directionY = 1;
    public float minY;
    public float maxY;
    private PlayerController player;
    private Animator myAnimator;
    private float timeRotate = 0.3f;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        myAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
        if (!isDie && isMove)
            transform.Translate(new Vector2(0, 0.7f * Time.deltaTime * directionY));

        // A countdown flips localScale.x, so the sprite faces the other way roughly three times a
        // second.
        if (timeRotate > 0)
        {
            timeRotate -= Time.deltaTime;
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            timeRotate = 0.3f;
        }
        
        
        // Direction flips and movement pauses once per arrival. isMove stays false during the
        // wait, which keeps this check from firing again.
        if (isMove && (transform.position.y >= maxY || transform.position.y <= minY))
        {

            directionY = directionY * -1;
            isMove = false;
            Invoke("TimeDelay", 0.7f);
        }
    }
    void TimeDelay()
    {
        isMove = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            if (player.IsUnDying)
            {
                Die();
            }
            else
            {
                player.Bleed(1);
            }
        }
        if (other.gameObject.CompareTag("Bullet") && !isDie)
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
        myAnimator.SetTrigger("isDie");
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        // The body gets gravity 3, and the object is destroyed 1.5 s later.
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
