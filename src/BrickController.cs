/*
 * A breakable brick that spawns four fragment copies at its own position, parented under the scene
 * object named ChildQuestions. A Player collision or a Bullet-tagged trigger calls DestroyBrick.
 * DestroyBrick plays the break sound, narrows a linked mushroom's patrol range, lifts the brick
 * one unit and makes its box collider a trigger. It then flings the fragments and schedules
 * everything for removal.
 */
using UnityEngine;

public class BrickController : MonoBehaviour {
    public GameObject fragment1;
    public GameObject fragment2;
    public GameObject fragment3;
    public GameObject fragment4;
    private GameObject child1;
    private GameObject child2;
    private GameObject child3;
    private GameObject child4;
    private GameObject listChilds;
    public GameObject brick;
    public GameObject musMonster;

    // Use this for initialization
    void Start () {
        listChilds = GameObject.Find("ChildQuestions");
        child1 = Instantiate(fragment1);
        child1.transform.parent = listChilds.transform;
        child2 = Instantiate(fragment2);
        child2.transform.parent = listChilds.transform;
        child3 = Instantiate(fragment3);
        child3.transform.parent = listChilds.transform;
        child4 = Instantiate(fragment4);
        child4.transform.parent = listChilds.transform;

        // Positions are set after parenting, and transform.position is in world space, so the
        // fragments start on the brick whatever the parent's transform is.
        child1.transform.position = gameObject.transform.position;
        child2.transform.position = gameObject.transform.position;
        child3.transform.position = gameObject.transform.position;
        child4.transform.position = gameObject.transform.position;
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.CompareTag("Player")) {
            DestroyBrick();
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Bullet")) {
            DestroyBrick();
        }
    }

    /// <summary>
    /// When musMonster is set, the brick's x becomes a wall in the mushroom's range, but only when
    /// the brick lies inside the current bound. A mushroom at or left of the brick gets MaxX set to
    /// brick x minus 0.5, and one to the right gets MinX set to brick x plus 0.5. Example: with the
    /// brick at x 4, a mushroom at 2 and MaxX 6, MaxX becomes 3.5.
    /// </summary>
    private void KillMushroom() {
        if(musMonster) {
            MushroomController mus = musMonster.GetComponent<MushroomController>();
            if(musMonster.transform.position.x <= transform.position.x) {
                if(transform.position.x < mus.MaxX) {
                    mus.MaxX = transform.position.x - 0.5f;
                }
            } else if(musMonster.transform.position.x > transform.position.x) {
                if(transform.position.x > mus.MinX) {
                    mus.MinX = transform.position.x + 0.5f;
                }
            }
        }
    }

    public void DestroyBrick() {
        AudioController.Instance.BrickBreak();
        KillMushroom();
        transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
        // As a trigger, the brick stops blocking bodies for the 0.3 s it stays alive.
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

        Rigidbody2D body1 = child1.GetComponent<Rigidbody2D>();
        Rigidbody2D body2 = child2.GetComponent<Rigidbody2D>();
        Rigidbody2D body3 = child3.GetComponent<Rigidbody2D>();
        Rigidbody2D body4 = child4.GetComponent<Rigidbody2D>();

        // The upper pair is thrown higher (y force 400) than the lower pair (150), left and right
        // halves are pushed by -100 and 100, and all fall with double gravity.
        body1.gravityScale = 2f;
        body1.AddForce(new Vector2(-100, 400));
        body2.gravityScale = 2f;
        body2.AddForce(new Vector2(100, 400));
        body3.gravityScale = 2f;
        body3.AddForce(new Vector2(-100, 150));
        body4.gravityScale = 2f;
        body4.AddForce(new Vector2(100, 150));

        // The brick reference goes at once, the fragments after one second, and this object after
        // 0.3 s.
        Destroy(brick);
        Destroy(child1, 1f);
        Destroy(child2, 1f);
        Destroy(child3, 1f);
        Destroy(child4, 1f);

        Destroy(gameObject, .3f);
    }
}
