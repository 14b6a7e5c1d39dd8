/*
 * Moves the object up and down between minY and maxY. Each frame it clamps y and reverses
 * direction at a bound: after touching minY it rises at 0.66 units per second, and after touching
 * maxY it falls at 0.46.
 */
using UnityEngine;

public class Translate : MonoBehaviour {

    public float minY;
    public float maxY;
    private float speed;
    int direction = -1;
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Clamping first pulls any overshoot back onto the bound, so the checks below see the
        // object exactly there and turn it around.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
        if (transform.position.y <= minY) {
            direction *= -1;
            speed = 0.66f;
        }
        if (transform.position.y >= maxY) {
            direction *= -1;
            speed = 0.46f;
        }
        transform.Translate(Vector3.up * direction * speed * Time.deltaTime);
    }
}
