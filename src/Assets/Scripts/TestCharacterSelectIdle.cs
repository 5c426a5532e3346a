using UnityEngine;

public class TestCharacterSelectIdle : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
        
	}

	// Update is called once per frame
	void FixedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
        }
    }
}
