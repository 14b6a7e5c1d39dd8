/*
 * Drives a rolling enemy that creeps forward, charges when the player is in front of it, and dies
 * from a stomp, a bullet or an immune player. Update moves it by its current mode and casts short
 * upward rays for stomps. It also casts a 5-unit ray ahead that starts ChangeStateCo, which steps
 * the Animator through wind-up, charge and recovery. Walls flip both the rotation and the ray
 * direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RollEnemyControl : MonoBehaviour
{
    private CircleCollider2D myCollider;
    public bool isNormal;
    public bool isStartSpecial;
    public bool isSpecial;
    private bool isRaycast;
    private bool isRaycast1;
    private bool isGround;
    private bool isDie;
    /// <summary>
    /// Sign for the sight ray: 1 looks world-left, and -1 looks world-right after a wall turn.
    /// </summary>
    private int direction = 1;
    public LayerMask playerLayer;
    private Animator myAnimator;
    private PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        isDie = false;
        isNormal = true;
        isSpecial = false;
        isStartSpecial = false;
        myCollider = GetComponent<CircleCollider2D>();
        myAnimator = GetComponent<Animator>();
        player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isNormal && !isSpecial)
        {
            // Translate works in local space, so after the 180° wall turn the same call moves it
            // right.
            transform.Translate(Vector3.left * Time.deltaTime * 3);
            if(!isDie)
            {
                // Three 0.05-unit upward rays start 1 unit above the centre at offsets -0.5, 0 and
                // 0.5, so only a player just on top registers. They run only in normal mode, so a
                // charging enemy cannot be stomped.
                isRaycast1 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer.value) ||
                    Physics2D.Raycast(new Vector2(transform.position.x - 0.5f, transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer.value) ||
                    Physics2D.Raycast(new Vector2(transform.position.x + 0.5f, transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer.value);
            }
            if (isRaycast1 && !isDie && !player.IsBleed)
            {
                isDie = true;
                Die();
                player.KillBoss();
            }
        }
        // The coroutine starts on every frame the player is seen. The first run sets isNormal
        // false before yielding, so later runs find it false and do nothing, and only one charge
        // runs at a time.
        isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.left * direction, 5, playerLayer.value);
        if (isRaycast)
        {
            StartCoroutine(ChangeStateCo(isNormal));
        }
        if (isSpecial && !isNormal)
        {
            transform.Translate(Vector3.left * Time.deltaTime * 7);
        }
    }

    /// <summary>
    /// Wind-up 0.3 s, charge 3 s at speed 7, a 0.01 s turn back, then normal mode, with each step
    /// mirrored into the Animator bools.
    /// </summary>
    IEnumerator ChangeStateCo(bool normal)
    {
        if (isNormal)
        {
            isNormal = false;
            isStartSpecial = true;
            isSpecial = false;

            myAnimator.SetBool("isNormal", isNormal);
            myAnimator.SetBool("isStartSpecial", isStartSpecial);
            myAnimator.SetBool("isInSpecial", isSpecial);
            yield return new WaitForSeconds(0.3f);
            
            isStartSpecial = false;
            isSpecial = true;

            myAnimator.SetBool("isStartSpecial", isStartSpecial);
            myAnimator.SetBool("isInSpecial", isSpecial);
            yield return new WaitForSeconds(3);
            
            isStartSpecial = true;
            isSpecial = false;


            myAnimator.SetBool("isStartSpecial", isStartSpecial);
            myAnimator.SetBool("isInSpecial", isSpecial);
            yield return new WaitForSeconds(0.01f);
            
            isNormal = true;
            isStartSpecial = false;


            myAnimator.SetBool("isNormal", isNormal);
            myAnimator.SetBool("isStartSpecial", isStartSpecial);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet") && !isDie)
        {
            other.gameObject.SetActive(false);
            Die();
            GameController.Instance.BulletGun(transform);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        
        if(other.gameObject.CompareTag("wall"))
        {
            transform.Rotate(new Vector3(0, 180, 0));
            direction = direction * -1;
        }
        if(other.gameObject.CompareTag("Player"))
        {
            if (!isDie)
            {
                if (player.IsUnDying)
                {
                    Die();
                }
                else
                {
                    other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    int hurtDirection = 0;
                    // A rotation.y near 0 means the enemy is unturned and moving left, so the
                    // player is pushed left (-1); turned 180° it pushes right.
                    if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    {
                        hurtDirection = -1;
                    }
                    else
                    {
                        hurtDirection = 1;
                    }
                    player.Bleed(hurtDirection);
                }
            }
        }
    }

    /// <summary>
    /// Making the collider a trigger and adding a body if none exists lets it pop up and fall out
    /// of the level; the object is destroyed 1.5 s later.
    /// </summary>
    public void Die()
    {
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", isDie);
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
