/*
 * Makes the camera follow the player inside fixed bounds, with a short shake and slow zooms.
 * FixedUpdate eases the position toward the player and clamps it, and it stops moving while the
 * player is dead. Update runs a countdown: once the player has been inactive long enough, the view
 * zooms in toward size 4.2, and when the player becomes active again the countdown resets and the
 * view zooms back out to size 5.
 */
using UnityEngine;


public class CameraFollow : MonoBehaviour
{

    private Vector2 velocity;
    private float smoothTimeX;
    private float smoothTimeY;
    public GameObject player;
    PlayerController playerControl;
    float shakeIntensity;
    Vector3 originalPos;
    bool isZoomIn, isZoomOut;
    float camSizeMin = 4.2f;
    float increment = 0.4f;
    float timeLerp = 1f;
    /// <summary>
    /// Seconds of player inactivity before zoom-in starts. It begins at 2 and is reset to 3 each
    /// frame the player is active.
    /// </summary>
    float timeToZoom = 2f;

    public float minX = -1.07f;
    public float maxX;
    public float minY;



    void Start()
    {
        // A 4:3 screen (1.33) passes this test, so narrower displays get 2 extra units of travel
        // on each side.
        if (((float)Screen.width / Screen.height) <= 1.4f)
        {
            minX -= 2;
            maxX += 2;
        }

        player = GameObject.FindGameObjectWithTag("Player");
        playerControl = FindObjectOfType<PlayerController>();
        // Zero is treated as unset and replaced with a default floor.
        if (minY == 0)
        {
            minY = -0.63f;
        }
        smoothTimeX = 0.05f;
        smoothTimeY = 0.3f;
    }
    void Update()
    {
        if (!playerControl.IsActive)
        { 
            timeToZoom -= Time.deltaTime;
        }
        else
        {
            timeToZoom = 3f;
            isZoomOut = true;
        }

        // Recomputed every frame, so zoom-in runs only while the countdown stays below zero.
        if (timeToZoom < 0)
        {
            isZoomIn = true;
        }
        else
        {
            isZoomIn = false;
        }   
        if (isZoomIn)
        {
            ZoomIn();
        }
        if (isZoomOut)
        {
            ZoomOut();
        }
   
    }

    /// <summary>
    /// Gives about 2 seconds of jitter, since FixedUpdate subtracts its frame time from this value.
    /// </summary>
    public void Shake()
    {
        shakeIntensity = 2;
    }

    void FixedUpdate()
    {
        if (!playerControl.IsDead)
        {
            float posX = Mathf.SmoothDamp(transform.position.x, player.transform.position.x, ref velocity.x, smoothTimeX);
            // Aims 0.9 units above the player. Y uses a slower smooth time than x (0.3 vs 0.05),
            // so vertical motion lags more.
            float posY = Mathf.SmoothDamp(transform.position.y, player.transform.position.y + 0.9f, ref velocity.y, smoothTimeY);

            if (posX < minX)
            {
                posX = minX;
            }
            if (posX > maxX)
            {
                posX = maxX;
            }
            if (posY <= minY)
            {
                posY = minY;
            }
            transform.position = new Vector3(posX, posY, transform.position.z);

            if (shakeIntensity > 0)
            {
                // Forces z back to -10 before adding the jitter of up to 0.08 units. The next step
                // then starts from the clamped follow position, so the offsets do not build up.
                originalPos = new Vector3(transform.position.x, transform.position.y, -10);
                gameObject.transform.position = originalPos;    
                transform.position = originalPos+ Random.insideUnitSphere * 0.08f;
                shakeIntensity -= Time.deltaTime;
            }
            else
            {
                shakeIntensity = 0;
                originalPos = new Vector3(transform.position.x, transform.position.y, -10);
                gameObject.transform.position = originalPos;
            }
        }
    }

    void ZoomIn()
    {
        if (Camera.main.orthographicSize > camSizeMin)
        {
            // Lerping toward size − 0.4 with t = deltaTime removes 0.4 × deltaTime per frame, so
            // going from 5 to 4.2 takes about 2 seconds.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, Camera.main.orthographicSize - increment, timeLerp * Time.deltaTime);
        }
        else
        {
            isZoomIn = false;
        }
    }

    void ZoomOut()
    {
        if (Camera.main.orthographicSize < 5)
        {
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, Camera.main.orthographicSize + increment, timeLerp * Time.deltaTime);
        }
        else
        {
            isZoomOut = false;
        }
    }


}
