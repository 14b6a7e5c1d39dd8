/*
 * Power-up pickup. When Player or Bleed touches it, by collision or trigger, it passes its own
 * GameObject name to PlayerController's HasItem and destroys itself. A trigger touch from any
 * layer other than 9 or 10 first makes its collider solid so the item can land.
 */
using UnityEngine;
using AssemblyCSharp;

public class ItemBootController : MonoBehaviour
{
    PlayerController playerControl;
    BoxCollider2D myCollider;

    // Use this for initialization
    void Start()
    {
        this.playerControl = FindObjectOfType<PlayerController>();
        this.myCollider = GetComponent<BoxCollider2D>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            // The object's name is the only thing sent, so renaming the object changes what
            // HasItem receives.
            this.playerControl.HasItem(this.gameObject.name);
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // This runs before the pickup check, so the collider is made solid even when the same
        // touch collects the item.
        if (other.gameObject.layer != 10 && other.gameObject.layer != 9)
        {
            this.myCollider.isTrigger = false;
        }
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            this.playerControl.HasItem(this.gameObject.name);
            Destroy(this.gameObject);
        }
    }
}
