/*
 * Boss alternating between a normal phase, walking along its own left axis and turning at walls,
 * and a special phase drifting left and strongly upward. Update counts down a timer in the normal
 * phase and on expiry starts ChangeStateCo, which spawns an enemy and moves the animator through
 * start-special, special and back to normal. Bullets cost hit points only in the normal phase; ten
 * such hits kill it, and touching it calls the player's Bleed. Die launches it upward and runs a
 * NextLevel chain paying 3 coins per step before WinGame.
 */
using UnityEngine;
using System.Collections;

public class Boss3 : MonoBehaviour
{

    BoxCollider2D myCollider;
    public GameObject enemy;
    int direction = 1;
    public bool isNormal;
    public bool isStartSpecial;
    public bool isSpecial;
    bool isRaycast;
    bool isDie;
    Animator myAnimator;
    PlayerController player;
    /// <summary>
    /// Seconds before the first special phase; later waits are picked in Update.
    /// </summary>
    float timeChangeState = 5.0f;
    public GameObject coinBox;
    public GameObject coinItem;
    int blood = 10;
    // Use this for initialization
    void Start()
    {

        isDie = false;
        isNormal = true;
        isSpecial = false;
        isStartSpecial = false;
        myCollider = GetComponent<BoxCollider2D>();
        myAnimator = GetComponent<Animator>();
        player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame

    void Update()
    {
        if (!isDie)
        {

            // While the special phase runs, isNormal is false, so the else branch runs every
            // frame. The coroutines it starts find isNormal false and do nothing, and the timer is
            // re-picked each frame; the last pick before normal resumes becomes the next wait.
            if (timeChangeState > 0 && isNormal)
            {
                timeChangeState -= Time.deltaTime;
            }
            else
            {
                // Integer Random.Range excludes its maximum, so the wait is 7 to 10 s.
                timeChangeState =Random.Range(7,11);
                StartCoroutine(ChangeStateCo(isNormal));
            }
        }
    }
    void FixedUpdate()
    {
        if (!isDie)
        {
            if (isNormal && !isSpecial)
            {

                // Moves 3 units per second along local left; after a 180-degree wall turn, local
                // left points the other way in the world.
                transform.Translate((Vector3.left) * Time.deltaTime * 3.0f);
            }
            if (isSpecial && !isNormal)
            {

                // Per second this is (-3.5, 14) in local axes: half of left plus 2 up, times 7.
                transform.Translate((Vector3.left / 2 + new Vector3(0, 2, 0)) * Time.deltaTime * 7.0f);
            }
        }

    }



    /// <summary>
    /// Tests the isNormal field, not its argument. Start-special lasts 0.3 s, special 7 to 14 s,
    /// then 0.01 s of start-special before normal.
    /// </summary>
    IEnumerator ChangeStateCo(bool normal)
    {
        if (isNormal)
        {
            Instantiate(enemy, transform.position, Quaternion.identity);
            isNormal = false;
            isStartSpecial = true;
            isSpecial = false;
            myAnimator.SetBool("isNormal", isNormal);
            myAnimator.SetBool("isStartSpecial", isStartSpecial);
            myAnimator.SetBool("isInSpecial", isSpecial);
            yield return new WaitForSeconds(0.3f);
            isStartSpecial = false;
            isSpecial = true;
            myAnimator.SetBool("isStartSpecial", isStartSpecial);
            myAnimator.SetBool("isInSpecial", isSpecial);
            yield return new WaitForSeconds(Random.Range(7,15));
            isStartSpecial = true;
            isSpecial = false;
            myAnimator.SetBool("isStartSpecial", isStartSpecial);
            myAnimator.SetBool("isInSpecial", isSpecial);
            yield return new WaitForSeconds(0.01f);
            isNormal = true;
            isStartSpecial = false;
            myAnimator.SetBool("isNormal", isNormal);
            myAnimator.SetBool("isStartSpecial", isStartSpecial);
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
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            GameController.Instance.BulletGun(transform);
            // Every bullet is consumed and reported, but hit points drop only in the normal phase.
            if (isNormal)
            {
                blood--;
                if (blood < 1)
                {
                    Die();
                }
                StartCoroutine(ChangeColor());
            }
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            int directionBleed;
            // A quaternion y near 0 means unturned and direction -1; near ±1, after a wall turn,
            // it gives direction 1.
            if (Mathf.Abs(transform.rotation.y) < 0.5f)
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
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("wall"))
        {
            transform.Rotate(new Vector3(0, 180, 0));
            direction *= -1;
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            int directionBleed;
            if (Mathf.Abs(transform.rotation.y) < 0.5f)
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
    /// <summary>
    /// Like Boss1.NextLevel but pays 3 coins per step: steps 0 to 100 give 303 coins and 11 coin
    /// copies, and the boss isn't destroyed here.
    /// </summary>
    IEnumerator NextLevel(int i)
    {
        PlayerPrefs.SetInt("Boss3", 1);
        coinBox.SetActive(true);
        yield return new WaitForSeconds(0.001f);
        GameDataController.Instance.AddCoin(3);
        if (i % 10 == 0)
        {
            coinItem.GetComponent<SpriteRenderer>().sortingLayerName = "Control";
            coinItem.GetComponent<SpriteRenderer>().sortingOrder = 5;
            GameObject coin = Instantiate(coinItem, coinBox.transform.position, Quaternion.identity);
            coin.GetComponent<CoinItemController>().IsCollected = true;
        }
        if (i == 100)
        {
            coinBox.SetActive(false);

            GameController.Instance.WinGame();

        }
        else
        {
            StartCoroutine(NextLevel(i + 1));
        }
    }
    public void Die()
    {
       
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", isDie);
        // A trigger collider plus an upward force of 300 under gravity 3 let the body jump and
        // then fall through other colliders.
        myCollider.isTrigger = true;
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        player.gameObject.layer = 10;
        StartCoroutine(NextLevel(0));
    }
}
