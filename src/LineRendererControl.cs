/*
 * Draws a two-point rope every physics step, from posLine to 0.2 above this object. On first use
 * it builds a LineRenderer child with the given material, 0.05 width and world-space points, and
 * moves every Line-tagged renderer to the Ground sorting layer.
 */
using UnityEngine;

public class LineRendererControl : MonoBehaviour {

    public Material mat;
    private LineRenderer lineRenderer;
    private Vector3 startVertex;
    public GameObject posLine;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void FixedUpdate() {
        if (lineRenderer == null) {
            createLine();
        }
        // Because useWorldSpace is set, both points are world positions, and the child's own
        // transform does not shift them.
        lineRenderer.SetPosition(0, posLine.transform.position);
        lineRenderer.SetPosition(1, gameObject.transform.position + new Vector3(0, 0.2f, 0));
    }

    private void createLine() {
        lineRenderer = new GameObject("Line").AddComponent<LineRenderer>();
        lineRenderer.tag = "Line";
        lineRenderer.transform.SetParent(gameObject.transform);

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
