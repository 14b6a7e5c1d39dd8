/*
 * Drives the boss attack cycle. After a 4-second wait, and then every 10 seconds while the boss's
 * Boss2 component reports it is alive, it starts the attack animation, shakes the camera and
 * activates both bee homes at random x positions high above. BossIdle clears the attack pose 1.2
 * seconds later.
 */
using UnityEngine;

public class Boss2Control : MonoBehaviour
{
    public GameObject beeHome1;
    public GameObject beeHome2;
    public GameObject boss;
    Animator bossAnimator;
    float minX = -7;
    float maxX = 5.23f;
    float posY = 14.5f;
    /// <summary>
    /// Countdown in seconds to the next attack; it starts at 4 and is reset to 10 after each
    /// attack.
    /// </summary>
    float time = 4;


    void Start()
    {
        bossAnimator = boss.GetComponent<Animator>();
    }

    void Update()
    {

        if (time > 0)
        {
            time -= Time.deltaTime;
        }
        else
        {
            // If the boss is gone or dead, the timer stays at or below zero and this check repeats
            // every frame without attacking.
            if (boss != null && !boss.GetComponent<Boss2>().IsDie)
            {
                bossAnimator.SetBool("isAttack", true);
                bossAnimator.SetBool("isDie", false);
                FindObjectOfType<CameraFollow>().Shake();
                beeHome1.SetActive(true);
                beeHome1.transform.position = new Vector3(Random.Range(minX, maxX), posY, transform.position.z);
                beeHome2.SetActive(true);
                beeHome2.transform.position = new Vector3(Random.Range(minX, maxX), posY, transform.position.z);
                time = 10;
                Invoke("BossIdle", 1.2f);
            }


        }

    }

    void BossIdle()
    {
        bossAnimator.SetBool("isAttack", false);
    }
}
