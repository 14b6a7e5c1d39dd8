/*
 * Bee that chases the player while alive, turned to face them. It dies when a bullet hits it, or
 * when one of three short upward raycasts finds the player standing on it while not bleeding,
 * which also calls KillBoss. Touching it calls the player's Bleed.
 */
using UnityEngine;

public class BeeMonsterControl : MonoBehaviour
{

    PlayerController player;
    float incre;
    public LayerMask playerLayer;
    bool isRaycast;
    bool isDie;

    // Use this for initialization
    void Start()
    {

        player = FindObjectOfType<PlayerController>();


    }

    // Update is called once per frame
    void Update()
    {
        if (!isDie)
        {
            // incre grows by 0.00003 every frame and is the Lerp fraction, so the bee covers a
            // growing share of the remaining gap: after 1000 frames that is 3% per frame. Lerp
            // caps the fraction at 1, which puts the bee on the player.
            incre += 0.00003f;
            transform.position = Vector3.Lerp(transform.position, player.gameObject.transform.position, incre);


            if (transform.position.x > player.transform.position.x)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }
        isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.65f), new Vector2(0, 1), 0.005f, playerLayer)
                       || Physics2D.Raycast(new Vector2(transform.position.x - 0.5f, transform.position.y + 0.65f), new Vector2(0, 1), 0.005f, playerLayer)
                       || Physics2D.Raycast(new Vector2(transform.position.x + 0.5f, transform.position.y + 0.65f), new Vector2(0, 1), 0.005f, playerLayer);
        if (isRaycast && !isDie && !player.IsBleed)
        {
            isDie = true;
            Die();
            player.KillBoss();
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            Die();
            GameController.Instance.BulletGun(transform);
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            player.Bleed(1);
        }
    }
    public void Die()
    {
        isDie = true;
        AudioController.Instance.PlayerKillBoss();
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        // A trigger collider lets the dying body fall through other colliders until it is
        // destroyed after 1.5 s.
        GetComponent<BoxCollider2D>().isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
