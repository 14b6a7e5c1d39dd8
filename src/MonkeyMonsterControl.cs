/*
 * A stationary enemy faces the player every frame and throws a banana every 1.5 s until a bullet
 * kills it. isThrow lets only one ThrowBanana coroutine run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonkeyMonsterControl : MonoBehaviour
{
    private PlayerController player;
    public GameObject banana;

    private bool isThrow = true;
    private int direction;
    private float distance;
    private bool isDie;
    private Animator myAnimator;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        myAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        distance = transform.position.x - player.gameObject.transform.position.x;
        // distance is the monkey's x minus the player's, so a negative value means the player is
        // to the right.
        if (distance < 0)
        {
            direction = -1;
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            direction = 1;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        if (isThrow && !isDie)
        {
            isThrow = false;
            StartCoroutine(ThrowBanana());
        }
    }
    IEnumerator ThrowBanana()
    {
        GameObject bananaBullet = Instantiate(banana);
        bananaBullet.transform.position = this.transform.position;
        bananaBullet.transform.rotation = Quaternion.identity;
        // The banana prefab must carry a Rigidbody2D. Integer Random.Range excludes its maximum,
        // so the push is 100 to 399. With the player to the right, direction is -1 and a roll of
        // 250 gives a force of (250, 0).
        bananaBullet.GetComponent<Rigidbody2D>().AddForce(Vector3.left * Random.Range(100, 400) * direction);
        yield return new WaitForSeconds(1.5f);
        isThrow = true;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Bullet") && !isDie)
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
        myAnimator.SetBool("isDie", isDie);
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        // Only a bullet trigger reaches Die. As a trigger, the box collider lets the body fall
        // after an upward force of 50 until it is destroyed at 1.5 s.
        GetComponent<BoxCollider2D>().isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
