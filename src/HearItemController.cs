/*
 * Heart pickup. A touch by Player or Bleed, through trigger or collision, calls GameController's
 * AddBlood with this transform and destroys the heart. Touching something tagged wall makes its
 * collider solid so the heart stops against walls.
 */
using UnityEngine;
using AssemblyCSharp;

public class HearItemController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            GameController.Instance.AddBlood(this.transform);
            Destroy(this.gameObject);
        }

        // This runs even after Destroy was requested above, because Destroy takes effect at the
        // end of the frame.
        if (other.gameObject.CompareTag("wall"))
        {
            this.GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            GameController.Instance.AddBlood(this.transform);
            Destroy(this.gameObject);
        }
    }
}
