/*
 * Boss that first flies an intro route through listPoint, then shuttles between the first two
 * listPoint2 points, each leg a time-based Lerp in FixedUpdate. On each patrol arrival it shows
 * one of two enemy placeholders, and a coroutine swaps it for a falling real enemy once the boss
 * is at x 0 or more. Ten bullet hits kill it, and Die starts a chain of NextLevel steps that save
 * progress, pay coins and finally call WinGame. Touching it calls Bleed with a direction from the
 * player's side.
 */
using UnityEngine;
using System.Collections;

public class Boss1 : MonoBehaviour
{


    PlayerController playerControl;

    public Transform[] listPoint;
    public Transform[] listPoint2;
    Vector3 startPoint;
    Vector3 endPoint;
    Vector3 currentPoint;
    int indexPoint;
    /// <summary>
    /// A leg's progress is (Time.time - startTime) / duration; resetting startTime begins a new
    /// leg.
    /// </summary>
    float startTime;
    public float duration = 1.5f;
    int direction = 0;
    bool isIntro = true;
    bool isNormal = false;
    bool isDie = false;
    public GameObject enemy1;
    public GameObject enemy2;
    /// <summary>
    /// Indexed by Random.Range(0, 2), which returns 0 or 1, so at least two entries are needed.
    /// </summary>
    public GameObject[] listEnemys;
    public GameObject coinBox;
    public GameObject coinItem;
    int blood = 10;

    // Use this for initialization
    void Start()
    {

        playerControl = FindObjectOfType<PlayerController>();
        startPoint = transform.position;

        indexPoint = 0;
        endPoint = listPoint[indexPoint].position;
        startTime = Time.time;
    }
    void FixedUpdate()
    {
        if (!isDie)
        {
            // Lerp caps its fraction at 1, so once a leg's time is up the position equals endPoint
            // and the arrival tests below fire.
            transform.position = Vector3.Lerp(startPoint, endPoint, (Time.time - startTime) / duration);
        }
        if (isIntro && transform.position == endPoint)
        {
            if (indexPoint == 0)
            {
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            if (indexPoint == 2)
            {
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            // At the last intro point, switch to patrol with 5 s legs; the next leg starts from
            // listPoint2[0] wherever the intro ended.
            if (indexPoint == listPoint.Length - 1)
            {
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, transform.localScale.z);
                isIntro = false;
                isNormal = true;
                duration = 5.0f;
                startTime = Time.time;
                indexPoint = 0;
                startPoint = listPoint2[indexPoint].position;
                endPoint = listPoint2[1].position;
            }
            // Skipped on the switch frame, so the patrol setup above isn't overwritten by a next
            // intro point.
            if (isIntro)
            {
                startTime = Time.time;
                indexPoint++;
                startPoint = endPoint;
                endPoint = listPoint[indexPoint].position;
            }
        }
        if (isNormal && transform.position == endPoint)
        {

            int type = Random.Range(0, 2);
            listEnemys[type].SetActive(true);
            StartCoroutine(CreateNewEnemy(type));
            // indexPoint stays 0 during patrol, so each arrival turns the sprite and suspends
            // arrival handling for 3 s through Invoke("delay"); the Lerp keeps moving the boss
            // meanwhile.
            if (indexPoint == 0)
            {

                isNormal = false;
                Invoke("delay", 3);
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            if (indexPoint == 1)
            {

                isNormal = false;
                Invoke("delay", 3);
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            startTime = Time.time;
            // Swap the ends so the next leg runs back the other way.
            Vector3 temppoint = startPoint;
            startPoint = endPoint;
            endPoint = temppoint;
        }
    }
    /// <summary>
    /// Polls every 0.02 s, up to 1000 times (about 20 s), until the boss is at x 0 or more. Then
    /// type 0 drops an enemy2 with gravity 3, and type 1 drops an enemy1 given a Rigidbody2D if
    /// needed, gravity 2 and a solid CircleCollider2D; the placeholder is then hidden. If the boss
    /// never gets there, the placeholder stays shown.
    /// </summary>
    IEnumerator CreateNewEnemy(int i)
    {
        for (var j = 0; j < 1000; j++)
        {
            yield return new WaitForSeconds(0.02f);
            if (transform.position.x >= 0)
            {
                if (i == 0)
                {
                    GameObject enemy = Instantiate(enemy2);
                    enemy.transform.position = listEnemys[i].transform.position;
                    enemy.GetComponent<Rigidbody2D>().gravityScale = 3;
                }
                else
                {
                    GameObject enemy = Instantiate(enemy1);
                    enemy.transform.position = listEnemys[i].transform.position;
                    if (!enemy.GetComponent<Rigidbody2D>())
                    {
                        enemy.AddComponent<Rigidbody2D>();
                    }
                    enemy.GetComponent<Rigidbody2D>().gravityScale = 2;
                    enemy.GetComponent<CircleCollider2D>().isTrigger = false;
                }
                listEnemys[i].SetActive(false);
                break;

            }
        }

    }
    /// <summary>
    /// Called by name through Invoke, so renaming it stops the patrol from resuming.
    /// </summary>
    public void delay()
    {
        isNormal = true;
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
            if (other.gameObject.transform.position.x < transform.position.x)
            {
                directionBleed = -1;
            }
            else
            {
                directionBleed = 1;
            }
            playerControl.Bleed(directionBleed);
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            // Starting from 10, the tenth hit brings blood to 0 and calls Die; isDie then blocks
            // further hits.
            blood--;
            if (blood < 1)
            {
                Die();
            }
            GameController.Instance.BulletGun(transform);
            // isBleed is cleared when ChangeColor finishes its five red-white flashes of 0.04 s
            // each.
            GetComponent<Animator>().SetBool("isBleed", true);
            StartCoroutine(ChangeColor());
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            int directionBleed;
            if (other.gameObject.transform.position.x < transform.position.x)
            {
                directionBleed = -1;
            }
            else
            {
                directionBleed = 1;
            }
            playerControl.Bleed(directionBleed);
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
        GetComponent<Animator>().SetBool("isBleed", false);
    }
    public void Die()
    {
        isDie = true;
        AudioController.Instance.PlayerKillBoss();
        GetComponent<Animator>().SetBool("isDie", true);
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }

        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        StartCoroutine(NextLevel(0));
    }
    /// <summary>
    /// Each step saves the Boss1 flag, shows coinBox, waits 0.001 s, adds one coin and starts the
    /// next step, so steps 0 to 100 give 101 coins. At every tenth step the coinItem's own
    /// SpriteRenderer is set before Instantiate, so the collected copy inherits that sorting; this
    /// makes 11 copies. Step 100 destroys the boss, hides coinBox and calls WinGame.
    /// </summary>
    IEnumerator NextLevel(int i)
    {
        PlayerPrefs.SetInt("Boss1", 1);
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
        if (i == 100)
        {
            Destroy(this.gameObject);
            coinBox.SetActive(false);
            GameController.Instance.WinGame();

        }
        else
        {
            StartCoroutine(NextLevel(i + 1));
        }
    }
}
