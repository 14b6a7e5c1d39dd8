/*
 * Slides a monster left by a fixed step each frame. When the player touches it, the monster either
 * dies, if the player's IsUnDying is true, or calls Bleed(1) on the player. Dying stops the
 * movement, plays a sound, adds gravity and destroys the object after 1.5 seconds.
 */
using UnityEngine;
using AssemblyCSharp;

public class AmazingMonster : MonoBehaviour
{
    PlayerController player;
    float speed = 0.25f;
    bool isDie;

    // Use this for initialization
    void Start()
    {
        this.player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The step is 0.25 units per frame and is not scaled by Time.deltaTime, so the real speed
        // follows the frame rate.
        this.transform.Translate(new Vector2(-this.speed, 0f));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // isDie stops a falling, dead monster from hurting the player again.
        if (other.gameObject.CompareTag("Player") && !this.isDie)
        {
            if (this.player.IsUnDying)
            {
                this.Die();
            }
            else
            {
                this.player.Bleed(1);
            }
        }
    }

    void Die()
    {
        this.speed = 0f;
        this.isDie = true;
        AudioController.Instance.PlayerKillBoss();
        // A Rigidbody2D is added only when missing, so the gravity line below always has a body to
        // change.
        if (!this.gameObject.GetComponent<Rigidbody2D>())
        {
            this.gameObject.AddComponent<Rigidbody2D>();
        }

        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(this.gameObject, 1.5f);
    }
}
