/*
 * Switches the linked rope's collider between trigger and solid. It becomes solid when Player or
 * Bleed enters this trigger, or when an object tagged Item enters, which also makes that item's
 * collider solid. When Player or Bleed leaves, the rope goes back to a trigger, unless an item has
 * ever entered: isItemOn is only ever set to true.
 */
using UnityEngine;

public class RopeController : MonoBehaviour
{
    public GameObject rope;
    BoxCollider2D ropeCollider;
    bool isItemOn;

    // Use this for initialization
    void Start()
    {
        // The collider belongs to the rope object, not to this trigger zone.
        this.ropeCollider = rope.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            this.ropeCollider.isTrigger = false; //dính
        }
        if (other.gameObject.CompareTag("Item"))
        {
            Debug.Log("dsadasdsa");
            this.isItemOn = true;
            this.ropeCollider.isTrigger = false; //dính
            other.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            if (!this.isItemOn)
            {
                this.ropeCollider.isTrigger = true;
            }
        }
    }
}
