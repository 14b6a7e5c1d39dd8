/*
 * Spins at 1000 degrees per second when isNormal is set. Otherwise it rocks back and forth at 30
 * degrees per second, reversing every 0.6 seconds after a first swing of 0.3.
 */
using UnityEngine;

public class RotateControl : MonoBehaviour
{
    int direction;
    float timeDirection = 0.3f;
    public bool isNormal;

    // Use this for initialization
    void Start()
    {
        this.direction = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isNormal)
        {
            this.transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
        }
        else
        {
            if (this.timeDirection >= 0)
            {
                this.timeDirection -= Time.deltaTime;
            }
            else
            {
                this.direction *= -1;
                // The first swing lasts only 0.3 s, so it moves 9 degrees and then swings 18 back.
                // The rocking therefore stays within about ±9 degrees of the starting angle.
                this.timeDirection = 0.6f;
            }

            this.transform.Rotate(0f, 0f, 30f * Time.deltaTime * this.direction);
        }

    }
}
