/*
 * Rocks a star back and forth like RotateControl's non-normal mode. When Player or Bleed enters
 * its trigger, it plays a sound, moves the assigned particle system to the star and plays it, adds
 * one star to game data, shows starCollected and hides itself.
 */
using UnityEngine;

public class StarItemController : MonoBehaviour
{
    float timeDirection;
    int direction;
    public GameObject starCollected;
    GameDataController gameData;
    public ParticleSystem starParticle;
    // Use this for initialization
    void Start()
    {
        this.gameData = FindObjectOfType<GameDataController>();
        this.direction = 1;
        // A first swing of 0.3 s, half the later 0.6 s, keeps the rocking at about ±9 degrees
        // around the start angle.
        this.timeDirection = 0.3f;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.timeDirection >= 0)
        {
            this.timeDirection -= Time.deltaTime;
        }
        else
        {
            this.direction *= -1;
            this.timeDirection = 0.6f;
        }

        this.transform.Rotate(0f, 0f, 30f * Time.deltaTime * this.direction);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.CompareTag("Bleed"))
        {
            AudioController.Instance.StarCollected();
            // The particle system is moved before Play so the burst appears where the star was.
            this.starParticle.transform.position = this.transform.position;
            this.starParticle.Play();
            this.gameData.AddStarInLevel(1);
            this.starCollected.SetActive(true);
            // Deactivating the star stops further trigger calls, so it is counted once.
            this.gameObject.SetActive(false);
        }
    }
}
