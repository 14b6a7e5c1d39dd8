/*
 * Moves a projectile 0.1 units along its local left each frame and destroys it after 5 s.
 */
using UnityEngine;

public class ChickenBulletController : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 5f);
    }

    private void Update()
    {
        transform.Translate(new Vector2(-0.1f, 0));
    }
}
