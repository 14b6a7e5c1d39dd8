/*
 * Moves a fired bullet sideways at a constant speed. It picks left or right once, from the
 * player's facing at spawn time, and deactivates and reports to the game controller when it hits a
 * "wall" or "Huc" object.
 */
using UnityEngine;


public class BulletController : MonoBehaviour
{
    PlayerController playerControl;
    GameController gameControl;
    float speed=10f;
    int direction;
    bool isStarted;

    void Start()
    {
        playerControl = FindObjectOfType<PlayerController>();
        gameControl = FindObjectOfType<GameController>();
        // Reads the y component of the player's rotation quaternion. An unrotated player has 0
        // there, so the bullet goes right, and a player turned 180° about y has a nonzero value,
        // so it goes left.
        checkDirection(playerControl.gameObject.transform.rotation.y);

    }
    void Update()
    {
        // Moves 10 units per second along local x, signed by the chosen direction.
        transform.Translate(new Vector2(1, 0) * Time.deltaTime * speed * direction);
    }

    public void checkDirection(float directionPlayer)
    {
        if (directionPlayer == 0)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "wall" || other.gameObject.tag == "Huc")
        {
            this.gameObject.SetActive(false);
            gameControl.BulletGun(transform);

        }

    }


}
