/*
 * Patrols a rectangle of local positions, stepping by vX and vY each frame and reversing an axis
 * at its bounds, turning to face its horizontal travel. Each frame three short upward raycasts
 * look for the player standing on top; a hit while the player isn't bleeding kills the bat and
 * calls KillBoss. Touching the player calls Bleed, unless IsUnDying is set, in which case the bat
 * dies instead; bullets and objects tagged Huc also kill it. Once isDie is set, movement and all
 * further hits stop.
 */
using UnityEngine;

public class BatMonsterController : MonoBehaviour
{

    public float minX;
    public float minY;
    public float maxX;
    public float maxY;
    /// <summary>
    /// Distance per Update along each axis, not scaled by Time.deltaTime; a zero vX skips the
    /// facing turns below.
    /// </summary>
    public float vX;
    public float vY;
    int directionX = -1;
    int directionY = 1;
    bool isDie = false;
    bool isChange = false;
    PlayerController playerControl;
    Animator myAnimator;
    public LayerMask playerLayer;
    bool isRaycast;

    // Use this for initialization
    void Start()
    {

        playerControl = FindObjectOfType<PlayerController>();
        myAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDie)
        {
            // Rays start 1.0 above the pivot at x-0.5, x and x+0.5 and reach 0.05 upward, so only
            // something in playerLayer sitting right on top of the bat counts.
            isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1.0f), new Vector2(0, 1), 0.05f, playerLayer)
                        || Physics2D.Raycast(new Vector2(transform.position.x - 0.5f, transform.position.y + 1.0f), new Vector2(0, 1), 0.05f, playerLayer)
                        || Physics2D.Raycast(new Vector2(transform.position.x + 0.5f, transform.position.y + 1.0f), new Vector2(0, 1), 0.05f, playerLayer);
            
           
            if (isRaycast && !isDie && !playerControl.IsBleed)
            {
                isDie = true;
                Die();
                playerControl.KillBoss();
            }


            // Clamping first pulls back any overshoot from the previous step, so the bound tests
            // below see a value no further out than the edge.
            transform.localPosition = new Vector3(
                     Mathf.Clamp(transform.localPosition.x, minX, maxX),
                             Mathf.Clamp(transform.localPosition.y, minY, maxY),
                             transform.localPosition.z
                     );

            // Translate defaults to the object's own axes, so the 180-degree turns set below also
            // change which way this step points in the world.
            transform.Translate(new Vector2(vX * directionX, vY * directionY));
            if (transform.localPosition.x <= minX)
            {
                directionX *= -1;
                if (vX != 0)
                    transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));

            }
            if (transform.localPosition.x >= maxX)
            {
                directionX *= -1;
                if (vX != 0)
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            if (transform.localPosition.y <= minY || transform.localPosition.y >= maxY)
            {
                directionY *= -1;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.CompareTag("Player") && !isDie)
        {
            
            if (playerControl.IsUnDying)
            {

                Die();
            }
            else
            {
               
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                int directionBleed;
                // The quaternion's y is about 0 when unturned and about ±1 after a 180-degree turn
                // about y, so facing decides the direction passed to Bleed.
                if (Mathf.Abs(transform.rotation.y) < 0.5f)
                {
                    directionBleed = -1;
                }
                else
                {
                    directionBleed = 1;
                }

                playerControl.Bleed(directionBleed);

            }
        }
        if (other.gameObject.CompareTag("Huc") && !isDie)
        {
            
            {
                Die();
            }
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
        if (other.gameObject.CompareTag("Huc") && !isDie)
        {
            Die();
        }
        if (other.gameObject.CompareTag("Player"))
        {
            if (!isDie)
            {
                if (playerControl.IsUnDying)
                {

                    Die();
                }
                else
                {
                    
                    other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    int directionBleed;
                    if (Mathf.Abs(transform.rotation.y) < 0.5f)
                    {
                        directionBleed = -1;
                    }
                    else
                    {
                        directionBleed = 1;
                    }
                    playerControl.Bleed(directionBleed);
                }
            }
        }
    }
    /// <summary>
    /// Doesn't test isDie itself; every caller checks it first. Adds a Rigidbody2D if absent,
    /// pushes up by 50 with gravity 3 so the body arcs and falls, and destroys it after 1.5 s.
    /// </summary>
    public void Die()
    {
       
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetBool("isDie", true);
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50));
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        Destroy(gameObject, 1.5f);
    }
}
