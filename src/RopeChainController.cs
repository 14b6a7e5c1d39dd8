using UnityEngine;

public class RopeChainController : MonoBehaviour
{
    public float duration = 1.5f;//thời gian để đi đến điểm kế
    public Transform[] listPoint;
    Vector3 startPoint;
    Vector3 endPoint;
    Vector3 currentPoint;
    int indexPoint;

    float startTime;

    int direction;
    // Use this for initialization
    void Start()
    {
        this.startPoint = this.transform.position;
        this.indexPoint = 0;
        this.endPoint = this.listPoint[this.indexPoint].position;
        this.startTime = Time.time;

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        this.transform.position = Vector3.Lerp(this.startPoint, this.endPoint, (Time.time - this.startTime) / this.duration);
        if (this.transform.position == this.endPoint)
        {//nếu đi đến điểm kế
            if (this.indexPoint == 0)
            {
                this.direction = 1;
            }

            if (this.indexPoint == this.listPoint.Length - 1)
            {
                this.direction = -1;
            }

            this.startTime = Time.time;
            this.indexPoint = this.indexPoint + this.direction;
            //thay đối điểm đi đến và cái cũ
            this.startPoint = this.endPoint;
            this.endPoint = this.listPoint[this.indexPoint].position;
        }
    }
}
