/*
 * Every 5 seconds spawns a copy of the bullet prefab at a randomly chosen spawn point and destroys
 * it 4 seconds later.
 */
using UnityEngine;

public class BossLevelManager : MonoBehaviour
{
    public GameObject bullet;
    public Transform[] listPoint;
    private float timeRespawn = 5f;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (timeRespawn > 0)
        {
            timeRespawn -= Time.deltaTime;
        }
        else
        {
            var newBullet = Instantiate(bullet);
            // Integer Random.Range excludes its upper bound, so every index in listPoint can be
            // picked and none past the end.
            newBullet.transform.position = listPoint[Random.Range(0, listPoint.Length)].position;
            newBullet.transform.rotation = Quaternion.identity;
            timeRespawn = 5f;
            Destroy(newBullet, 4);
        }
    }
}
