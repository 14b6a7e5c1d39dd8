/*
 * Swings a hanging blade around a pivot. Each frame it turns the object so its local down axis
 * points along the offset from fixedPoint, and redraws a two-point rope from posLine to just above
 * the blade. When the Player-tagged object enters its trigger, it makes the PlayerController
 * cached in Start bleed one point unless that player is undying. The rope renderer is built on the
 * first frame and parented to the blade.
 */
using UnityEngine;

public class AxeController : MonoBehaviour {
    public Transform fixedPoint;
    private Vector3 currentVector;
    private float angle;
    private PlayerController player;
    public Material mat;
    private LineRenderer lineRenderer;
    private Vector3 startVertex;
    public GameObject posLine;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<PlayerController>();	    
	}
	
	// Update is called once per frame
	void Update () {
        currentVector = transform.position - fixedPoint.position;
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from which side of the pivot the
        // blade hangs on: an offset of (-1,-1) gives 45, made -45, turning the blade down-left.
        if (currentVector.x < 0) {
            angle = -Vector3.Angle(currentVector, -Vector3.up);
        } else {
            angle = Vector3.Angle(currentVector, -Vector3.up);
        }
        transform.eulerAngles = new Vector3(0, 0, angle);

        if (lineRenderer == null) {
            createLine();
        }
        lineRenderer.SetPosition(0, posLine.transform.position);
        lineRenderer.SetPosition(1, gameObject.transform.position + new Vector3(0, 0.2f, 0));
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player") && !player.IsUnDying) {
            player.Bleed(1);
        }
    }

    private void createLine() {
        lineRenderer = new GameObject("Line").AddComponent<LineRenderer>();
        lineRenderer.tag = "Line";
        lineRenderer.transform.SetParent(gameObject.transform);

        // Every Line-tagged renderer in the scene, including the one just created, is moved to the
        // Ground sorting layer at order 0.
        GameObject[] lines = GameObject.FindGameObjectsWithTag("Line");
        for (int i = 0; i < lines.Length; i++) {
            lines[i].GetComponent<LineRenderer>().sortingLayerName = "Ground";
            lines[i].GetComponent<LineRenderer>().sortingOrder = 0;
        }

        lineRenderer.material = mat;
        lineRenderer.SetVertexCount(2);
        lineRenderer.SetWidth(0.05f, 0.05f);
        lineRenderer.useWorldSpace = true;
    }
}
