using UnityEngine;

/// <summary>
/// Neither Unity callback has a body, so this component adds no behaviour.
/// </summary>
public class GUIuserScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
