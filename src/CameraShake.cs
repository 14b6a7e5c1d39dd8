/*
 * Jitters the object's local position inside a 0.05-unit sphere while a shake timer runs;
 * otherwise it re-anchors the object at its current x and y with z fixed at -10.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	// Transform of the camera to shake.
	public Transform camTransform;

	private float shakeDecay;
	private float shakeIntensity;

	private Vector3 originalPos;
	
	void Awake()
	{
		camTransform = transform;
	}

	void Update()
    {
		camTransform = transform;
		if (shakeIntensity > 0)
        {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * .05f;
			shakeIntensity -= Time.deltaTime;

		}
		else
        {

			shakeIntensity = 0;
			originalPos = new Vector3(transform.position.x, transform.position.y, -10);
			gameObject.transform.position = originalPos;
		}
	}

    public void Shake()
    {
		// The timer drops by Time.deltaTime each frame, so one call shakes for about 2 seconds.
		shakeIntensity = 2f;
	}
}
