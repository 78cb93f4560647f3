using UnityEngine;

/// <summary>
/// Keeps the first object with this name; a later copy destroys itself instead.
/// </summary>
public class OculusDontDestroy : MonoBehaviour {
	

	// Use this for initialization
	void Awake()
	{
		// Must be a root object before DontDestroyOnLoad can apply to it.
		transform.parent = null;
		string name = gameObject.name;

		DontDestroyOnLoad(gameObject);

		// if it is a valid object (that is, if it is a duplicate of an already existing object),
		// then call the destroy method right after instantiating it
		gameObject.name = "temp";

		//searching the duplicate
		GameObject go = GameObject.Find(name);

		//Destroying the duplicate
		if (go != null) 
		{
			// Only the copy is destroyed; the rename below still runs in this frame.
			Destroy(gameObject);
		}
		gameObject.name = name;
	}
}
