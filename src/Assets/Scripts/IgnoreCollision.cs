using UnityEngine;

public class IgnoreCollision : MonoBehaviour {

    public GameObject[] targetObjects;
	// Use this for initialization
	void Start () {
        foreach (GameObject go in targetObjects)
        {
            // Each target and this object need a Collider2D; the pair is ignored in both argument
            // orders.
            Physics2D.IgnoreCollision(go.GetComponent<Collider2D>(), GetComponent<Collider2D>());
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), go.GetComponent<Collider2D>());
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
