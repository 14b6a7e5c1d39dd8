/*
 * A hopping enemy jumps back and forth between minX and maxX and hurts the player on contact. It
 * dies from a stomp, a bullet, a "Huc" object, or a touch while the player IsUnDying. Update
 * starts one Jump coroutine at a time, guarded by isMove, and the coroutine clears that guard when
 * the hop ends. Facing is mirrored through localScale rather than rotation, so the trigger path
 * reads the scale sign for the hurt direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrogMonsterController : MonoBehaviour
{
    public float maxX;
    public float minX;

    private int direction;
    private Animator myAnimator;
    private PlayerController playerControl;
    private GameController gameControl;
    private BoxCollider2D myCollider;
    public LayerMask playerLayer;
    private Rigidbody2D myRigidbody;
    private bool isRaycast;
    private bool isDie;
    private bool isMove = true;
    private bool isChangeDirection;

    private void Start()
    {
        direction = -1;
        myAnimator = GetComponent<Animator>();
        playerControl = FindObjectOfType<PlayerController>();
        gameControl = FindObjectOfType<GameController>();
        myCollider = GetComponent<BoxCollider2D>();
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (!isDie)
        {
            // These are three 0.05-unit upward rays from 1 unit above the centre. Any player they
            // hit kills the frog, with no IsBleed check.
            isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), new Vector2(0, 1),
                0.05f, playerLayer) || Physics2D.Raycast(new Vector2(transform.position.x - 0.5f, transform.position.y + 1),
                new Vector2(0, 1), 0.05f, playerLayer) || Physics2D.Raycast(new Vector2(transform.position.x + 0.5f,
                transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer);
        }
        if (isRaycast && !isDie)
        {
            isDie = true;
            Die();
            playerControl.KillBoss();
        }

        // Clamping runs every frame, even mid-hop, so an overshooting jump leaves the frog pinned
        // at the bound, where the next cycle turns it.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
        if (isMove)
        {
            // This bound test runs only once per cycle, before each hop. Starting at -1, the frog
            // first hops toward minX.
            if ((transform.position.x >= maxX) || (transform.position.x <= minX))
            {
                direction *= -1;
                // Setting y and z to 1 keeps only the mirrored x scale.
                transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
            }
            isMove = false;
            StartCoroutine(Jump());
        }
    }
    /// <summary>
    /// One cycle lasts 5.1 s: 2.7 s idle, 0.9 s of jump animation, a force of (80·direction, 150)
    /// on the body cached in Start, then 1.5 s before isMove lets Update start the next cycle.
    /// </summary>
    IEnumerator Jump()
    {
        yield return new WaitForSeconds(2.7f);
        myAnimator.SetBool("isJump", true);
        yield return new WaitForSeconds(0.9f);
        myRigidbody.AddForce(new Vector2(80 * direction, 150));
        yield return new WaitForSeconds(1.5f);
        myAnimator.SetBool("isJump", false);
        isMove = true;
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (playerControl.IsUnDying)
            {
                Die();
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                // Collision contact always passes 1 as the hurt direction.
                playerControl.Bleed(1);
            }
        }
        if (other.gameObject.CompareTag("Huc"))
        {
            Die();
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            Die();
            gameControl.BulletGun(transform);
        }
        if (other.gameObject.CompareTag("Huc") && !isDie)
        {
            Die();
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            int hurtDirection;
            // A positive x scale, the unmirrored state, gives -1; a mirrored scale gives 1.
            if (transform.localScale.x > 0)
                hurtDirection = -1;
            else
                hurtDirection = 1;
            gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            playerControl.Bleed(hurtDirection);
        }
    }

    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", true);
        myCollider.isTrigger = true;
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
