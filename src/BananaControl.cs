/*
 * Damaging projectile: touching the player while isActive calls Bleed(1) and destroys it. Hitting
 * a wall clears isActive, removes its RotateControl and destroys it 0.1 s later, so it can't hurt
 * anyone during that delay.
 */
using UnityEngine;

public class BananaControl : MonoBehaviour
{

    PlayerController player;
    bool isActive = true;

    // Use this for initialization
    void Start()
    {

        player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("wall"))
        {
            isActive = false;
            Destroy(GetComponent<RotateControl>());
            Destroy(gameObject, 0.1f);
        }
        if (other.gameObject.CompareTag("Player") && isActive)
        {
            player.Bleed(1);
            Destroy(gameObject);
        }
    }
}
