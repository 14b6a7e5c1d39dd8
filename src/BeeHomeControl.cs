/*
 * Hive that spawns beeMonster copies at its own position. Outside boss use, while the player is
 * within 4 units horizontally it spawns one bee, then waits 4 s before it may spawn again; a
 * bullet kills it. With isInBoss, proximity spawning is off from Start, bullets don't hurt it, and
 * hitting a wall makes it flash red, spawn two bees 1 s apart and deactivate. Touching it calls
 * the player's Bleed.
 */
using UnityEngine;
using System.Collections;

public class BeeHomeControl : MonoBehaviour
{
    public bool isDie;
    public GameObject beeMonster;
    float distance;
    PlayerController player;
    public bool isInBoss;
    bool isGen = true;


    // Use this for initialization
    void Start()
    {

        player = FindObjectOfType<PlayerController>();
        if (isInBoss)
        {
            isGen = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Horizontal gap only: a hive at x 10 and a player at x 7 give 3, which is within range.
        distance = Mathf.Abs(transform.position.x - player.gameObject.transform.position.x);
        if (!isDie && distance <= 4.0f && isGen)
        {

            StartCoroutine(BeeBornCo());
            // The coroutine has already run BeeBorn before its first yield; clearing isGen stops
            // later frames starting more until the coroutine sets the flag again after 4 s.
            isGen = false;


        }

    }


    IEnumerator BeeBornCo()
    {

        BeeBorn();
        yield return new WaitForSeconds(4.0f);
        isGen = true;
    }

    void BeeBorn()
    {

        GameObject enemy = Instantiate(beeMonster);
        enemy.transform.position = transform.position;
        enemy.transform.rotation = Quaternion.identity;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isInBoss && !isDie)
        {
            // Die doesn't set isDie, so it is set here to block repeat hits while the body falls.
            isDie = true;
            other.gameObject.SetActive(false);
            Die();
            GameController.Instance.BulletGun(transform);
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            player.Bleed(1);
        }


    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("wall") && isInBoss)
        {

            StartCoroutine(ChangeColor());

        }
        if (other.gameObject.CompareTag("Player"))
        {
            player.Bleed(1);
        }

    }
    IEnumerator ChangeColor()
    {
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(0.02f);
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        BeeBorn();
        yield return new WaitForSeconds(1.0f);
        BeeBorn();
        gameObject.SetActive(false);
    }
    public void Die()
    {
       
        AudioController.Instance.PlayerKillBoss();
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }

        GetComponent<BoxCollider2D>().isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
