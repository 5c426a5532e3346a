/*
 * Spawns four damage effect prefabs as children at the object's origin when the component is
 * added, then removes them and itself after half a second. CharacterControl adds one per hit, so
 * overlapping hits each run their own instance.
 */
using UnityEngine;
using System.Collections;

public class DamageParticles : MonoBehaviour {

    GameObject d1;
    GameObject d2;
    GameObject d3;
    GameObject d4;

	// Use this for initialization
	void Start () {
        d1 = Instantiate(Resources.Load("Prefabs/Damage1")) as GameObject;
        d1.transform.parent = gameObject.transform;
        d1.transform.localPosition = new Vector3(0, 0, 0);
        d2 = Instantiate(Resources.Load("Prefabs/Damage2")) as GameObject;
        d2.transform.parent = gameObject.transform;
        d2.transform.localPosition = new Vector3(0, 0, 0);
        d3 = Instantiate(Resources.Load("Prefabs/Damage3")) as GameObject;
        d3.transform.parent = gameObject.transform;
        d3.transform.localPosition = new Vector3(0, 0, 0);
        d4 = Instantiate(Resources.Load("Prefabs/Damage4")) as GameObject;
        d4.transform.parent = gameObject.transform;
        d4.transform.localPosition = new Vector3(0, 0, 0);

        StartCoroutine(destroySelf());

	}

    /// <summary>
    /// Only this component is destroyed, not its host, so the fighter can take another instance on
    /// its next hit.
    /// </summary>
    IEnumerator destroySelf()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(d1);
        Destroy(d2);
        Destroy(d3);
        Destroy(d4);
        Destroy(this);
    }
}
