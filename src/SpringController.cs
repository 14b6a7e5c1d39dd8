/*
 * A spring pad. When the player lands, the pad squashes its y scale by 0.1 per frame down to 0.7,
 * then resets to 1 and pushes the player's Rigidbody2D up with a force of 800. Leaving the pad
 * cancels the squash and restores full scale after half a second.
 */
using UnityEngine;
using AssemblyCSharp;

public class SpringController : MonoBehaviour
{
    bool isSpring;

    PlayerController player;
    bool isSpringPlayer;// kiểm tra lò xo có đẩy nhân vật chúng chưa
    // Use this for initialization
    void Start()
    {
        this.player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isSpring)
        {
            this.isSpringPlayer = false;
            // The clamp keeps y scale within 0.7 to 1 before each step, so from 1 the squash takes
            // about three frames.
            this.transform.localScale = new Vector3(this.transform.localScale.x, Mathf.Clamp(this.transform.localScale.y, 0.7f, 1f), this.transform.localScale.z);
            this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y - 0.1f, this.transform.localScale.z);
            if (this.transform.localScale.y <= 0.7)
            {
                this.isSpring = false;
                // The scale snaps back before the push, so the pad looks released as the player
                // launches.
                this.transform.localScale = new Vector3(this.transform.localScale.x, 1, this.transform.localScale.z);
                if (!this.isSpringPlayer)
                {
                    this.isSpringPlayer = true;
                    // The push is applied only after the squash finishes. If the player leaves
                    // first, OnCollisionExit2D clears isSpring and no push happens.
                    this.player.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 800f));
                    this.isSpringPlayer = false;
                }

            }
        }





    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player") && !this.isSpringPlayer)
        {
            this.isSpring = true;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.isSpring = false;
            // NormalScale sets x and z to 1 as well, not just y.
            Invoke("NormalScale", 0.5f);
        }
    }

    void NormalScale()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
