/*
 * Keeps a growing list of reusable copies of poolObject, starting with five inactive ones.
 * getPoolObject returns the first copy that is not active in the hierarchy, and creates and keeps
 * a new one when all are in use. A copy stays free until the caller activates it and becomes free
 * again when it is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPooler : MonoBehaviour {
    public GameObject poolObject;
    private int poolAmount;
    private List<GameObject> listPools;

    // Use this for initialization
    void Start () {
        poolAmount = 5;
        listPools = new List<GameObject>();
        for (int i =0; i < poolAmount; i++) {
            GameObject obj = Instantiate(poolObject);
            obj.SetActive(false);
            listPools.Add(obj);
        }
	}
	
	public GameObject getPoolObject () {
        for (int i = 0; i < listPools.Count; i++) {
            if (!listPools[i].activeInHierarchy) {
                return listPools[i];
            }
        }
        GameObject obj = Instantiate(poolObject);
        obj.SetActive(false);
        listPools.Add(obj);
        return obj;
    }
}
