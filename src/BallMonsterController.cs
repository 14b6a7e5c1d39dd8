/*
 * Bobs a monster up and down between minY and maxY while its scale pulses between about 0.7 and 1,
 * and hurts the player on contact. A bullet hit hides the bullet, kills the monster and passes its
 * transform to GameController's BulletGun. Death lifts the lower bound so gravity can drop the
 * body, and the object is destroyed after 1.5 seconds.
 */
using UnityEngine;
using AssemblyCSharp;

public class BallMonsterController : MonoBehaviour
{
    public float minY;
    public float maxY;
    public float speed;

    int direction = 1;
    int directionScale = -1;

    PlayerController player;

    BoxCollider2D myCollider;
    bool isDie;
    // Use this for initialization
    void Start()
    {
        this.player = FindObjectOfType<PlayerController>();
        this.myCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The clamp pulls y back into range each frame. Once Die sets minY to float.MinValue, it
        // no longer holds the body up, so the body can fall.
        this.transform.position = new Vector3(this.transform.position.x, Mathf.Clamp(this.transform.position.y, this.minY, this.maxY), this.transform.position.z);

        // This step is per frame, not per second. The reversal below flips direction after the
        // ball has stepped past a bound, and the next frame's clamp pulls it back.
        this.transform.Translate(new Vector2(0f, 1f) * this.speed * this.direction);
        if (this.transform.position.y >= this.maxY || this.transform.position.y <= this.minY)
        {
            this.direction *= -1;
        }

        this.transform.localScale = new Vector3(this.transform.localScale.x + 0.015f * this.directionScale,
                                                this.transform.localScale.y + 0.015f * this.directionScale,
                                                this.transform.localScale.z);
        // Scale changes by 0.015 per frame, so a swing from 1 down to 0.7 takes about 20 frames.
        // directionScale starts at -1, so the ball shrinks first.
        if (this.transform.localScale.x >= 1f || this.transform.localScale.x <= 0.7f)
        {
            this.directionScale *= -1;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && !this.isDie)
        {
            this.player.Bleed(1);
        }

        // The bullet is deactivated rather than destroyed, so whatever owns it can reuse it.
        if (other.gameObject.CompareTag("Bullet") && !this.isDie)
        {//nếu bị đạn của nhân vật đập vào
            other.gameObject.SetActive(false);
            this.Die();
            GameController.Instance.BulletGun(this.transform);
        }
    }

    /// <summary>
    /// Public, so other components can kill this monster without a bullet hit.
    /// </summary>
    public void Die()
    {
        this.minY = float.MinValue;
        this.isDie = true;
        AudioController.Instance.PlayerKillBoss();
        if (!this.gameObject.GetComponent<Rigidbody2D>())
        {
            this.gameObject.AddComponent<Rigidbody2D>();
        }

        // As a trigger the collider stops blocking anything, so the falling body drops through the
        // ground.
        this.myCollider.isTrigger = true;
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 5;
        Destroy(this.gameObject, 1.5f);
    }
}
