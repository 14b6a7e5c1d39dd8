/*
 * Snaps the object's x and y to multiples of cell_size every frame, in the editor as well as in
 * play mode, and leaves z alone. Example: x 2.6 with cell 0.5 gives round(5.2)·0.5 = 2.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorGrid : MonoBehaviour {

    public float cell_size = 1f;
    private float x;
    private float y;
    private float z;

    // Use this for initialization
    void Start () {
        x = 0;
        y = 0;
        z = 0;
    }
	
	// Update is called once per frame
	void Update () {
        x = Mathf.Round(transform.position.x / cell_size) * cell_size;
        y = Mathf.Round(transform.position.y / cell_size) * cell_size;
        z = transform.position.z;
        transform.position = new Vector3(x, y, z);
    }
}
