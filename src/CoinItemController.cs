/*
 * Coin pickup that works like the bullet pickup, but it adds to the coin count and flies to the
 * object named "Coin icon". While the player's IsMagnet is true and the coin has not been picked
 * up by touch, the coin also drifts toward the player whenever it is within 5 units on both axes.
 * The IsCollected setter lets other code start the flight to the icon without the sound or
 * AddCoin.
 */
using UnityEngine;
using AssemblyCSharp;

public class CoinItemController : MonoBehaviour
{
    GameDataController gameData;
    GameController gameControl;
    Transform coinPos;
    bool isCollected;
    float distanceX;
    float distanceY;
    float speed;
    BoxCollider2D myCollider;

    PlayerController player;

    /// <summary>
    /// Write-only. Setting it true skips AddCoin, the sound and the particle, and it leaves isMove
    /// unchanged.
    /// </summary>
    public bool IsCollected
    {
        set
        {
            this.isCollected = value;
        }
    }
    /// <summary>
    /// Cleared on a touch pickup so that the magnet pull stops competing with the flight to the
    /// icon.
    /// </summary>
    bool isMove = true;
    void Start()
    {
        this.speed = 1.5f;
        this.gameData = FindObjectOfType<GameDataController>();
        this.gameControl = FindObjectOfType<GameController>();
        this.player = FindObjectOfType<PlayerController>();
        this.coinPos = GameObject.Find("Coin icon").transform;
        this.myCollider = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        if (this.isCollected)
        {
            // speed starts at 1.5 and rises by 10 per second. The magnet pull below reuses this
            // value, so it also grows after the coin is marked collected.
            this.speed += Time.deltaTime * 10f;
            this.distanceX = this.coinPos.position.x - this.gameObject.transform.position.x;
            this.distanceY = this.coinPos.position.y - this.gameObject.transform.position.y;
            this.gameObject.transform.Translate(new Vector3(distanceX, this.distanceY, 0f) * Time.deltaTime * this.speed);

            if (this.transform.position.y >= this.coinPos.position.y - 0.4f)
            {
                if (this.transform.position.x >= this.coinPos.position.x - 0.4f)
                {
                    Destroy(this.gameObject);
                    this.speed = 1.5f;
                    // The return skips the magnet block for the frame in which Destroy was
                    // requested.
                    return;
                }
            }
        }

        if (this.player.IsMagnet && this.isMove)
        {
            float distX = this.player.transform.position.x - this.transform.position.x;
            float distY = this.player.transform.position.y - this.transform.position.y;
            // This is a square area, not a circle. An offset of (4, 4) is pulled in, but (4, 6) is
            // not.
            if (Mathf.Abs(distX) <= 5 && Mathf.Abs(distY) <= 5)
            {
                // The step is the distance times speed times 6. At speed 1.5, a distance of 4 and
                // a 1/60 s frame, that is 4 × 1.5 × 6 / 60 = 0.6 units.
                this.gameObject.transform.Translate(new Vector3(distX, distY, 0f) * Time.deltaTime * this.speed * 6f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!this.isCollected && (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed")))
        {
            this.isMove = false;
            AudioController.Instance.CoinCollected();

            this.gameControl.CoinSelectedParticle(this.transform);
            this.myCollider.isTrigger = true;
            Destroy(this.GetComponent<Rigidbody2D>());
            this.isCollected = true;
            this.gameData.AddCoin(1);
        }

        // Unlike the bullet pickup, a Player-tagged touch does not make the collider solid again.
        if (other.gameObject.layer != 10 && other.gameObject.layer != 9 && !other.gameObject.CompareTag("Player"))
        {
            this.myCollider.isTrigger = false;
        }

    }

    /// <summary>
    /// Same pickup path as the trigger, used while the collider is solid.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if (!this.isCollected && (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed")))
        {
            this.isMove = false;
            AudioController.Instance.CoinCollected();

            this.gameControl.CoinSelectedParticle(this.transform);
            this.myCollider.isTrigger = true;
            Destroy(this.GetComponent<Rigidbody2D>());
            this.isCollected = true;
            this.gameData.AddCoin(1);
        }
    }
}
