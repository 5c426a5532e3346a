using UnityEngine;

public class TestCharacterSelectIdle : MonoBehaviour
{

	#region Use this for initialization
	void Start()
	{
        
	}
	#endregion

	#region Update is called once per frame
	void FixedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
        }
    }
	#endregion
}
