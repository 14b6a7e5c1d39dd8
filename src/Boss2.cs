/*
 * Boss whose shown logic is only damage and death. Ten bullet hits kill it, each hit flashing it
 * red, and touching it zeroes the player's velocity and calls Bleed. Die sets its animator's death
 * state, drops it, moves the player to layer 10 and runs a NextLevel chain that saves the Boss2
 * flag, pays coins and calls WinGame.
 */
using UnityEngine;
using System.Collections;

public class Boss2 : MonoBehaviour
{
    PlayerController player;
    public GameObject coinBox;

    public GameObject coinItem;
    bool isDie = false;
    int blood = 10;
    /// <summary>
    /// Read-only view of isDie for other components.
    /// </summary>
    public bool IsDie
    {
        get { return isDie; }
    }

    void Start()
    {
        player = FindObjectOfType<PlayerController>();

    }

    void Update()
    {

    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            int directionBleed;
            // The direction is 1 only when the rotation quaternion's y is exactly -1.0, a
            // 180-degree turn about y with that sign; any other rotation gives -1.
            if (transform.rotation.y != -1.0f)
            {
                directionBleed = -1;
            }
            else
            {
                directionBleed = 1;
            }
            player.Bleed(directionBleed);
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            // Starting from 10, the tenth hit reaches 0 and calls Die.
            blood--;
            if (blood < 1)
            {
                Die();
            }
            GameController.Instance.BulletGun(transform);
            StartCoroutine(ChangeColor());
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            int directionBleed;
            if (transform.rotation.y != -1.0f)
            {
                directionBleed = -1;
            }
            else
            {
                directionBleed = 1;
            }
            player.Bleed(directionBleed);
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
    }
    /// <summary>
    /// Doesn't check isDie; its callers do. isDie is set first so the animator receives true, then
    /// a Rigidbody2D is added if absent and the body arcs up and falls.
    /// </summary>
    public void Die()
    {
       
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        GetComponent<Animator>().SetBool("isDie", isDie);
        GetComponent<Animator>().SetBool("isAttack", false);
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        player.gameObject.layer = 10;
        StartCoroutine(NextLevel(0));
    }
    /// <summary>
    /// Same step chain as Boss1.NextLevel, but steps 0 to 300 give 301 coins and 31 coin copies,
    /// and the boss object isn't destroyed here.
    /// </summary>
    IEnumerator NextLevel(int i)
    {
        PlayerPrefs.SetInt("Boss2", 1);
        coinBox.SetActive(true);
        yield return new WaitForSeconds(0.001f);
        GameDataController.Instance.AddCoin(1);
        if (i % 10 == 0)
        {
            coinItem.GetComponent<SpriteRenderer>().sortingLayerName = "Control";
            coinItem.GetComponent<SpriteRenderer>().sortingOrder = 5;
            GameObject coin = Instantiate(coinItem, coinBox.transform.position, Quaternion.identity);
            coin.GetComponent<CoinItemController>().IsCollected = true;
        }
        if (i == 300)
        {

            coinBox.SetActive(false);
            GameController.Instance.WinGame();

        }
        else
        {
            StartCoroutine(NextLevel(i + 1));
        }
    }

}
