/*
 * Runs a checkpoint that the player unlocks once by touching it. On that first touch it tells the
 * game controller, shows a hidden flag and raises it until it reaches maxY. An object named
 * "Target" ends the level one second later. Any other checkpoint becomes the game controller's
 * current checkpoint.
 */
using System.Collections;
using UnityEngine;

public class CheckpointControl : MonoBehaviour
{
    GameController gameControl;
    public GameObject flag;
    bool isFlagMove;
    public float minY;
    public float maxY;

    bool isTriggered;
    void Start()
    {
        isFlagMove = false;

        flag.SetActive(false);
        gameControl = FindObjectOfType<GameController>();

    }

    void Update()
    {

        // Clamping happens before the move, so the flag can pass maxY for one frame before the
        // next clamp pulls it back.
        flag.transform.position = new Vector3(flag.transform.position.x, Mathf.Clamp(flag.transform.position.y, minY, maxY), flag.transform.position.z);

        if (isFlagMove)
        {
            flag.transform.Translate(Vector2.up * 5f * Time.deltaTime);
        }
        if (flag.transform.position.y >= maxY)
        {
            isFlagMove = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Ensures the unlock, flag and level end happen only on the first player contact.
            if (!isTriggered)
            {
                isTriggered = true;
                gameControl.CheckPointUnlock();
                flag.SetActive(true);
                isFlagMove = true;
                // The level end depends on the object's name, so renaming the target object turns
                // it into an ordinary checkpoint.
                if (gameObject.name.Equals("Target"))
                {
                    StartCoroutine(NextLevel());
                }
                else
                {
                    gameControl.currentCheckpoint = gameObject;
                }


            }
        }
    }


    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(1f);
        gameControl.WinGame();

    }


}
