using UnityEngine;

public class BulletTranslate : MonoBehaviour
{
    public float timeDelay; // Thời gian delay trước khi start 
    private float speed; //tốc độ
    int direction;
    bool isCollected;
    bool isMove; // bool kiểm tra if thời gian delay = 0 : active is move
    public float minY;
    public float maxY;

    // Use this for initialization
    void Start()
    {
        this.speed = 0.6f;
        this.direction = -1;
        this.isMove = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!this.GetComponent<BulletItemControl>().IsCollected)
        {
            this.transform.position = new Vector3(this.transform.position.x, Mathf.Clamp(this.transform.position.y, this.minY, this.maxY), this.transform.position.z);

            if (this.timeDelay >= 0)
            {
                this.timeDelay -= Time.deltaTime;
            }
            else
            {
                this.isMove = true;
            }

            if (this.transform.position.y <= this.minY || this.transform.position.y >= this.maxY)
            { // nếu vị trí lớn hơn hoặc nhỏ hơn max,min
                this.direction *= -1;
            }

            if (this.isMove)
            {
                this.transform.Translate(Vector3.up * this.direction * this.speed * Time.deltaTime);
            }
        }
    }
}
