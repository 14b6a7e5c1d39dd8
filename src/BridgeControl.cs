/*
 * Moves a platform back and forth between two marker positions along a sagging arc. Each physics
 * step adds a step to a progress value, which drives a Lerp from start to end. A sine term lowers
 * y by up to 1.7 at the midpoint. When the platform lands on the end point, the ends swap and
 * progress resets. The step is then chosen from the x distance to the nearer end, so the platform
 * slows near either end.
 */
using UnityEngine;

public class BridgeControl : MonoBehaviour {

    public Transform startPos;
    public Transform endPos;
    public float incre;
    private Vector3 startPoint;
    private Vector3 endPoint;
    private Vector3 currentPoint;
    private float increment;
    private float height = -1.7f;

    // Use this for initialization
    void Start () {
        startPoint = startPos.position;
        endPoint = endPos.position;
        // A zero inspector value would stall the platform, so it falls back to 0.015. Whatever
        // value is set here drives only the first step, because the distance table below replaces
        // it afterwards.
        if (incre == 0) {
            incre = 0.015f;
        }
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        increment += incre;

        currentPoint = Vector3.Lerp(startPoint, endPoint, increment);
        // Clamp01 keeps the sine argument between 0 and π, so the sag is zero at both ends and 1.7
        // at progress 0.5. Example: progress 0.25 lowers y by 1.7·sin(π/4), about 1.2.
        currentPoint.y += height * Mathf.Sin(Mathf.Clamp01(increment) * Mathf.PI);

        transform.position = currentPoint;
        // Unity's Vector3 equality is approximate. Once progress passes 1, Lerp clamps to the end
        // and the sine term is zero, so the position matches and the ends swap.
        if(transform.position == endPoint) {
            increment = 0;
            endPoint = startPoint;
            startPoint = transform.position;
        }

        // Each 0.25 band of x distance from either end maps to a step between 0.003 and 0.014.
        // Example: 0.6 from an end falls in the under-0.75 band, so the step is 0.006.
        if(Mathf.Abs(endPoint.x - transform.position.x) < 0.25f || Mathf.Abs(startPoint.x - transform.position.x) < 0.25f) {
            incre = 0.003f;
        } else if(Mathf.Abs(endPoint.x - transform.position.x) < 0.5f || Mathf.Abs(startPoint.x - transform.position.x) < 0.5f) {
            incre = 0.0045f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 0.75f || Mathf.Abs(startPoint.x - transform.position.x) < 0.75f) {
            incre = 0.006f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 1f || Mathf.Abs(startPoint.x - transform.position.x) < 1f) {
            incre = 0.007f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 1.25f || Mathf.Abs(startPoint.x - transform.position.x) < 1.25f) {
            incre = 0.008f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 1.5f || Mathf.Abs(startPoint.x - transform.position.x) < 1.5f) {
            incre = 0.009f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 1.75f || Mathf.Abs(startPoint.x - transform.position.x) < 1.75f) {
            incre = 0.01f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 2f || Mathf.Abs(startPoint.x - transform.position.x) < 2f) {
            incre = 0.011f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 2.25f || Mathf.Abs(startPoint.x - transform.position.x) < 2.25f) {
            incre = 0.012f;
        } else if (Mathf.Abs(endPoint.x - transform.position.x) < 2.5f || Mathf.Abs(startPoint.x - transform.position.x) < 2.5f) {
            incre = 0.013f;
        } else {
            incre = 0.014f;
        }
    }
}
