/*
 * Bullet pickup. Touching something tagged Player or Bleed, by trigger or by collision, plays a
 * sound, spawns the collect particle, makes the collider a trigger, removes the Rigidbody2D and
 * adds one bullet to game data. After that the item flies toward the object named "Bullet icon",
 * speeding up as it goes, and destroys itself when it gets close.
 */
using AssemblyCSharp;
using UnityEngine;

public class BulletItemControl : MonoBehaviour
{
    GameDataController gameData;
    GameController gameControl;
    Transform bulletPos;
    bool isCollected;
    float distanceX;
    float distanceY;
    float speed;

    BoxCollider2D myCollider;

    /// <summary>
    /// BulletTranslate reads this flag and stops its bobbing once the item is collected.
    /// </summary>
    public bool IsCollected
    {
        get
        {
            return this.isCollected;
        }
    }

    void Start()
    {
        this.gameData = FindObjectOfType<GameDataController>();
        this.gameControl = FindObjectOfType<GameController>();
        this.speed = 1.5f;
        // GameObject.Find returns null if no object has this exact name, and then reading
        // transform throws.
        this.bulletPos = GameObject.Find("Bullet icon").transform;
        this.myCollider = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        if (this.isCollected)
        {
            // speed starts at 1.5 and grows by 10 per second. Each step is also proportional to
            // the remaining distance, so the item eases in while the pull keeps getting stronger.
            this.speed += Time.deltaTime * 10f;
            this.distanceX = this.bulletPos.position.x - this.gameObject.transform.position.x;
            this.distanceY = this.bulletPos.position.y - this.gameObject.transform.position.y;
            this.gameObject.transform.Translate(new Vector3(distanceX, this.distanceY, 0f) * Time.deltaTime * this.speed);

            // Arrival is tested only from below and left: both coordinates must be at least the
            // icon's value minus 0.4. For an icon at (5, 3), a position of (4.7, 2.7) counts as
            // arrived.
            if (this.transform.position.y >= this.bulletPos.position.y - 0.4f)
            {
                if (this.transform.position.x >= this.bulletPos.position.x - 0.4f)
                {
                    Destroy(this.gameObject);
                    this.speed = 1.5f;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The isCollected guard counts the pickup once, even if both the trigger and the collision
        // callback fire.
        if (!this.isCollected && (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed")))
        {
            AudioController.Instance.BulletCollected();

            this.gameControl.CoinSelectedParticle(this.transform);
            this.myCollider.isTrigger = true;
            // Removing the body stops physics from fighting the manual flight in Update.
            Destroy(this.GetComponent<Rigidbody2D>());
            this.isCollected = true;
            this.gameData.AddBullet(1);
        }

        // A touch from any layer other than 9 or 10 makes the collider solid again, so a dropped
        // item can land and rest on it.
        if (other.gameObject.layer != 10 && other.gameObject.layer != 9)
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
            AudioController.Instance.BulletCollected();

            this.gameControl.CoinSelectedParticle(this.transform);



            this.myCollider.isTrigger = true;
            Destroy(this.GetComponent<Rigidbody2D>());
            this.isCollected = true;
            this.gameData.AddBullet(1);
        }
    }
}
