/*
 * Makes the object's x scale pulse between the bounds. Each frame it grows by 0.006 after reaching
 * scaleMin or below, and shrinks by 0.004 after reaching scaleMax or above.
 */
using UnityEngine;

public class ScaleControl : MonoBehaviour {

    public float scaleMin;
    public float scaleMax;
    private const float INCREMENT = -0.004f;
    private float increment;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.localScale.x <= scaleMin) {
            increment = 0.006f;
        }
        if (transform.localScale.x >= scaleMax) {
            increment = INCREMENT;
        }
        transform.localScale = new Vector3(transform.localScale.x + increment, transform.localScale.y, transform.localScale.z);
    }
}
