using UnityEngine;

public class RedBridgeController : MonoBehaviour
{
    SpriteRenderer sr;
    BoxCollider2D myCollider;
    float alpha = 1;// t đổi màu theo thời gian
    int direction = 1;
    public float timeDelay;     // thời gian delay màu

    // Use this for initialization
    void Start()
    {
        this.sr = GetComponent<SpriteRenderer>();
        this.myCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        this.alpha = Mathf.Clamp(this.alpha, -0.2f, 1.2f);
        if (this.timeDelay > 0)
        {
            this.timeDelay -= Time.deltaTime;
        }
        else
        {
            this.alpha -= Time.deltaTime * this.direction * 0.8f; // độ mờ dần
            this.sr.color = new Color(1, 1, 1, this.alpha);
            if (this.alpha <= -0.2f || this.alpha >= 1.2)
            {
                this.direction *= -1;
            }

            if (this.alpha > 0.3f)
            { // ko trigger
                this.myCollider.isTrigger = false;
            }
            else
            { // có trigger
                this.myCollider.isTrigger = true;
            }
        }
    }
}
