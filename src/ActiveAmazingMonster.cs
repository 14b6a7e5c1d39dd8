/*
 * Activates the assigned monster object whenever a collider tagged Player enters this object's 2D
 * trigger.
 */
using UnityEngine;

public class ActiveAmazingMonster : MonoBehaviour
{
    public GameObject amazingMonster;

    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.amazingMonster.SetActive(true);
        }

    }
}
