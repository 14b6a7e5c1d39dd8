/*
 * Spins at 500 degrees per second around negative z. When Player enters its trigger, it calls
 * Bleed(-1) on the player unless the player's IsUnDying is true.
 */
using UnityEngine;
using AssemblyCSharp;

public class SawController : MonoBehaviour
{
    PlayerController player;

    // Use this for initialization
    void Start()
    {
        this.player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * 500f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (!this.player.IsUnDying)
                this.player.Bleed(-1);
        }
    }
}
