using UnityEngine;

/// <summary>
/// Keeps this music object across scene loads; any object already carrying the same name is
/// destroyed in favour of this new one.
/// </summary>
public class NotDestroyObject : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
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
            Destroy(go);
        }
        gameObject.name = name;

        // Throws if there is no AudioSource on this object.
        gameObject.GetComponent<AudioSource>().Play();
    }
}
