/*
 * Draws a sprite that trails a target object and copies the player's motion into its own Animator.
 * Each physics step it picks its sorting layer from PlayerController.IsBoot, eases toward the
 * target, and copies the target's facing. It also passes on the player's horizontal speed,
 * grounded flag and cling flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BootStateControl : MonoBehaviour
{
    private PlayerController playerControl;
    public GameObject target;
    private Animator playerAnimator;
    // Start is called before the first frame update
    void Start()
    {
        playerControl = FindObjectOfType<PlayerController>();
        playerAnimator = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if(!playerControl.IsBoot)
        {
            gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Player";
        }
        // The lerp factor is 40 times the step length. With a 0.02 s fixed step that is 0.8, so
        // the sprite covers 80% of the remaining gap each step.
        transform.position = Vector3.Lerp(transform.position, target.transform.position, 40 * Time.deltaTime);
        if(target.transform.forward.z == -1)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }
        playerAnimator.SetFloat("speed", Mathf.Abs(playerControl.GetComponent<Rigidbody2D>().velocity.x));

        playerAnimator.SetBool("isJump", playerControl.isGround1);
        playerAnimator.SetBool("isCling", playerControl.isCling);
    }

    public void RotateLeft()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    public void RotateRight()
    {
        transform.rotation = Quaternion.identity;
    }
}
