/*
 * Sinks a platform at two units per second while a collider tagged Player is inside its trigger,
 * and stops it when the player leaves.
 */
using UnityEngine;

public class BrigdeController : MonoBehaviour
{
    bool isMove;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (this.isMove)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the rate stays two units
            // per second.
            this.transform.Translate(Vector2.down * Time.deltaTime * 2f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.isMove = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.isMove = false;
        }
    }
}
