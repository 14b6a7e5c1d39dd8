/*
 * Draws a line from posLine to a point 0.2 above this object, using a two-point LineRenderer made
 * on the first FixedUpdate. Unless isNormal is set, it also moves the object through listPoint
 * back and forth, from its start to point 0 and then 0, 1, 2, 1, 0 for three points. Each leg
 * takes duration seconds.
 */
using UnityEngine;

public class SpringJointController : MonoBehaviour
{
    public GameObject posLine;

    public Material mat;
    LineRenderer lineRenderer;
    Vector3 startVertex;
    public float duration = 1.5f;//thời gian để đi đến điểm kế
    public Transform[] listPoint;

    Vector3 startPoint;
    Vector3 endPoint;
    Vector3 currentPoint;

    int indexPoint;
    float startTime;
    int direction;
    public bool isNormal;


    // Use this for initialization
    void Start()
    {
        // When isNormal is set, the path fields are never set up, and FixedUpdate only draws the
        // line.
        if (!this.isNormal)
        {
            this.startPoint = this.transform.position;
            this.indexPoint = 0;
            this.endPoint = this.listPoint[this.indexPoint].position;
            this.startTime = Time.time;
        }

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The line is created lazily on the first physics step.
        if (this.lineRenderer == null)
        {
            this.createLine();
        }

        this.lineRenderer.SetPosition(0, this.posLine.transform.position);
        this.lineRenderer.SetPosition(1, this.gameObject.transform.position + new Vector3(0, 0.2f, 0));
        if (!this.isNormal)
        {
            // Lerp clamps t at 1, so once duration has passed the position equals endPoint and the
            // test below succeeds.
            this.transform.position = Vector3.Lerp(this.startPoint, this.endPoint, (Time.time - this.startTime) / this.duration);
            if (this.transform.position == this.endPoint)
            {//nếu đi đến điểm kế
                // Direction is set only at the two ends, so the index walks out to the last point
                // and back.
                if (this.indexPoint == 0)
                {
                    this.direction = 1;
                }

                if (this.indexPoint == this.listPoint.Length - 1)
                {
                    this.direction = -1;
                }

                // Restarting the timer here makes the next leg begin at t = 0 from the point just
                // reached.
                this.startTime = Time.time;
                this.indexPoint = this.indexPoint + this.direction;
                //thay đối điểm đi đến và cái cũ
                this.startPoint = this.endPoint;
                this.endPoint = this.listPoint[this.indexPoint].position;
            }
        }
    }
    void createLine()
    {
        this.lineRenderer = new GameObject("Line").AddComponent<LineRenderer>();
        this.lineRenderer.tag = "Line";
        this.lineRenderer.transform.SetParent(this.gameObject.transform);
        // Every object tagged Line gets sorting layer Ground and order 0, including lines from
        // other instances, not just this one.
        GameObject[] go = GameObject.FindGameObjectsWithTag("Line");
        for (int i = 0; i < go.Length; i++)
        {
            go[i].GetComponent<LineRenderer>().sortingLayerName = "Ground";
            go[i].GetComponent<LineRenderer>().sortingOrder = 0;
        }
        this.lineRenderer.material = this.mat;
        // Two vertices and a width of 0.05 at both ends.
        this.lineRenderer.SetVertexCount(2);
        this.lineRenderer.SetWidth(0.05f, 0.05f);
        // World space makes the SetPosition coordinates world positions, even though the line is
        // parented to this object.
        this.lineRenderer.useWorldSpace = true;
    }
}
