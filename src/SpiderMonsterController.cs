/*
 * Moves a hanging enemy up and down between minY and maxY with a one-second pause at each end. It
 * draws a thread from posLine to itself with a LineRenderer built on the first Update. A short
 * upward ray detects a stomp and bullets kill it. Touching the player hurts the player unless the
 * player is immune.
 */
using UnityEngine;

public class SpiderMonsterController : MonoBehaviour
{
    private bool isMove = true;
    private bool isDie;
    private bool isRaycast;
    private int directionY = 1;
    public float minY;
    public float maxY;
    private PlayerController player;
    private Animator myAnimator;
    public LayerMask playerLayer;
    private BoxCollider2D myCollider;

    public Material mat;
    private LineRenderer lineRenderer;
    private Vector3 startVertex;
    public GameObject posLine;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        myAnimator = GetComponent<Animator>();
        myCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
    	// The line is made here on first use. Its two ends then follow the anchor and a point 0.2
    	// above the enemy until it dies.
    	if (lineRenderer == null)
        {
            createLine();
        }
        if (!isDie)
        {
        	lineRenderer.SetPosition(0, posLine.transform.position);
            lineRenderer.SetPosition(1, gameObject.transform.position + new Vector3(0, 0.2f, 0));
        }

        if (!isDie)
        {
            isRaycast = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), new Vector2(0, 1), 0.05f, playerLayer.value);
        }
        if (isRaycast && !isDie && !player.IsBleed)
        {
            isDie = true;
            Die();
            player.KillBoss();
        }
        // Clamping before the move lets one frame overshoot a limit, and the check below then
        // flips direction and pauses. The first step after TimeDelay moves off the limit, so it is
        // not caught again.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
        if (!isDie && isMove)
            transform.Translate(new Vector2(0, 5 * Time.deltaTime * directionY));

        if (isMove && (transform.position.y >= maxY || transform.position.y <= minY))
        {
            isMove = false;
            directionY = directionY * -1;
            Invoke("TimeDelay", 1);
        }
    }

    void TimeDelay()
    {
        isMove = true;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (player.IsUnDying)
            {
                Die();
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                player.Bleed(1);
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
    }

    public void Die()
    {
        // Lowering minY stops the clamp from holding the body, so gravity 5 can pull it down.
        minY = float.MinValue;
        AudioController.Instance.PlayerKillBoss();
        isDie = true;
        myAnimator.SetTrigger("isDie");
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        myCollider.isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 5;
        Destroy(transform.GetChild(0).gameObject);
        // The thread object is parented here, so it is destroyed along with the enemy.
        Destroy(gameObject, 1.5f);
    }

    private void createLine()
    {
        lineRenderer = new GameObject("Line").AddComponent<LineRenderer>();
        lineRenderer.tag = "Line";
        lineRenderer.transform.SetParent(gameObject.transform);
        // Every object tagged Line in the scene, including other enemies' threads, is moved to the
        // Control sorting layer.
        GameObject[] line = GameObject.FindGameObjectsWithTag("Line");
        for (int i = 0; i < line.Length; i++)
        {
            line[i].GetComponent<LineRenderer>().sortingLayerName = "Control";
        }
        lineRenderer.material = mat;
        lineRenderer.SetVertexCount(2);
        lineRenderer.SetWidth(0.05f, 0.05f);
        lineRenderer.useWorldSpace = true;
    }
}
