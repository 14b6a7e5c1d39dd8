/*
 * Moves an object up and down between minY and maxY at 0.5 units per second. On reaching the top
 * it reverses, slows to 0.3 and raises minY to 0.1 below maxY, so it hovers at the top. After 1.5
 * seconds DelayTop restores the speed and the original minY.
 */
using UnityEngine;

public class RamieController : MonoBehaviour
{
    private int directionY = 1; //hướng di chuyển 
    private float speed = 0.5f; // tốc đọ di chuyển
    public float minY;
    public float maxY;
    private float startMinY;
    private bool isDelay;
    // Use this for initialization
    void Start()
    {
        // minY is overwritten while the object hovers, so its starting value is kept here for
        // DelayTop.
        this.startMinY = this.minY;
    }

    // Update is called once per frame
    void Update()
    {
        // The clamp keeps y in range, so overshoot from the last step never goes past a bound.
        this.transform.position = new Vector3(this.transform.position.x, Mathf.Clamp(this.transform.position.y, this.minY, this.maxY), this.transform.position.z);

        this.transform.Translate(new Vector2(0, this.speed * Time.deltaTime * this.directionY));

        if (this.transform.position.y <= this.minY)
        {
            this.directionY *= -1;
        }

        if (this.transform.position.y >= this.maxY)
        {
            this.directionY *= -1;
            this.isDelay = true;
            if (this.isDelay)
            {
                this.speed = 0.3f;
                // With minY 0.1 below maxY, the object bounces within that 0.1 band until DelayTop
                // runs.
                this.minY = this.maxY - 0.1f;
            }
            // The call is queued on each frame that y is at or above maxY.
            Invoke("DelayTop", 1.5f);
        }
    }

    void DelayTop()
    {
        this.speed = 0.5f;
        this.isDelay = false;
        this.minY = this.startMinY;
    }
}
