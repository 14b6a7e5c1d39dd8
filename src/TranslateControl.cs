/*
 * Moves an object horizontally at 2 units per second between minX and maxX. It clamps x on each
 * physics step and reverses at either bound.
 */
using UnityEngine;

public class TranslateControl : MonoBehaviour
{
    public float maxX;
    public float minX;
    int direction;

    // Use this for initialization
    void Start()
    {
        // Vector3.left times -1 points right, so the object starts moving toward maxX.
        this.direction = -1;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The clamp pulls back any overshoot from the last step before the bound check runs.
        this.transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), this.transform.position.y, this.transform.position.z);
        if (this.transform.position.x >= maxX || this.transform.position.x <= minX)
        {
            this.direction *= -1;
        }

        this.transform.Translate(Vector3.left * 2f * this.direction * Time.deltaTime);
    }
}
