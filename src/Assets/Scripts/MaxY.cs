using UnityEngine;

/// <summary>
/// Pins the object to its starting height; x and z stay free.
/// </summary>
public class MaxY : MonoBehaviour {

    private float y;
	// Use this for initialization
	void Start () {
        y = this.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.position = new Vector3(this.transform.position.x, y, this.transform.position.z);
	}
}
