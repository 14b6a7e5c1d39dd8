/*
 * A walking enemy patrols between minX and maxX and shoots when a forward raycast sees the player.
 * It dies from a stomp on its head, a bullet, a "Huc" object, or a touch while the player
 * IsUnDying. Fire, DelayFire and StopFire are chained with Invoke and share isFire and isMove,
 * which pause walking for each shot. Die sets isDie, which stops both the raycasts and the firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenMonsterController : MonoBehaviour
{
    public float maxX;
    public float minX;

    /// <summary>
    /// Starts at -1 while unturned and flips together with the 180° Y turn, so the forward ray
    /// looks the way the chicken walks.
    /// </summary>
    private int direction = -1;
    private bool isFire;
    private bool isDie;
    private Animator myAnimator;
    public GameObject bullet;
    private bool isMove = true;
    public LayerMask playerLayer;
    private bool isRaycast;
    private bool isRaycast1;
    private PlayerController playerControl;

    void Start()
    {

        myAnimator = GetComponent<Animator>();
        playerControl = FindObjectOfType<PlayerController>();
    }

    void Update()
    {
        if(!isDie)
        {
             // Looks up to 10 units along x, on the walking side, for a collider on playerLayer.
             isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), new Vector2(10 * direction, 0), 10, playerLayer);
             // Three 0.05-unit upward rays start 1 unit above the centre, at x-0.5, x and x+0.5,
             // to detect a player standing on the head. They are refreshed only while the chicken
             // is alive.
             isRaycast1 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), new Vector2(0, 1),
                    0.05f, playerLayer) || Physics2D.Raycast(new Vector2(transform.position.x - 0.5f, transform.position.y + 1), 
                    new Vector2(0, 1), 0.05f, playerLayer) || Physics2D.Raycast(new Vector2(transform.position.x + 0.5f, 
                    transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer);
        }
        
        if (isRaycast1 && !isDie && !playerControl.IsBleed)
        {
            isDie = true;
            Die();
            playerControl.KillBoss();
        }
        if (isRaycast && isMove && !isDie)
        {
            // A coroutine starts every frame the player is seen, until Fire clears isMove 0.3 s
            // later. Only the first one fires, because the rest arrive within the next 0.3 s,
            // before StopFire resets isFire at the 1 s mark.
            StartCoroutine(FireCo());
        }
        if (isMove)
        {
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
            transform.Translate(Vector3.left * 0.8f * Time.deltaTime);
        }
        if ((transform.position.x >= maxX) || (transform.position.x <= minX))
        {
            direction *= -1;
            transform.Rotate(0, 180, 0);
        }
    }
    private void Fire()
    {
        if (!isFire)
        {
            isFire = true;
            isMove = false;
            // Measured from the sighting, walking stops at 0.3 s, the bullet spawns at 0.8 s and
            // walking resumes at 1.3 s.
            Invoke("DelayFire", 0.5f);
            myAnimator.SetBool("isFire", true);
            Invoke("StopFire", 1);
        }
    }
    private void DelayFire()
    {
        // The bullet copies the chicken's rotation, so its local-left motion heads the way the
        // chicken faces.
        Instantiate(bullet, transform.position, transform.rotation);
    }
    private void StopFire()
    {
        isMove = true;
        isFire = false;
        myAnimator.SetBool("isFire", false);
    }
    IEnumerator FireCo()
    {
        yield return new WaitForSeconds(0.3f);
        Fire();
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
                int hurtDirection;
                if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    hurtDirection = -1;
                else
                    hurtDirection = 1;
                playerControl.Bleed(hurtDirection);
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
            GameController.Instance.BulletGun(transform);
        }
        if (other.gameObject.CompareTag("Huc") && !isDie)
        {
            Die();
        }
        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            if (playerControl.IsUnDying)
            {
                Die();
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                int hurtDirection;
                if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    hurtDirection = -1;
                else
                    hurtDirection = 1;
                playerControl.Bleed(hurtDirection);
            }
        }
    }
    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", true);
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        // Once the box collider is a trigger, the body, pushed up with a force of 50 and given
        // gravity scale 3, falls instead of resting on anything until it is destroyed at 1.5 s.
        GetComponent<BoxCollider2D>().isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
