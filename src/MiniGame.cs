/*
 * Turns the current scenes into a balloon mini game: at Start it deactivates every root object of
 * the active scene, and of the scene at index 1 when that is loaded, except those named in the
 * keep list, then starts spawning balloons. CreateBaloon reschedules itself every 0.1 seconds with
 * no stop condition in this class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGame : MonoBehaviour
{
    /// <summary>
    /// Root objects with exactly these names stay active; matching is by whole name.
    /// </summary>
    private string[] gameObjectsNamesUsedInMiniGame = new string[4] { "NON VR PLAYER", "SyraNexCamera", "Scene", "MusicGO" };
    public GameObject baloon;
	
	// Use this for initialization
	void Start ()
	{
	    foreach (GameObject gameObject in SceneManager.GetActiveScene().GetRootGameObjects())
	    {
	        bool canBeDeactivated = true;
            foreach (string notDeactivatableName in gameObjectsNamesUsedInMiniGame)
	        {
	            if (notDeactivatableName == gameObject.name)
	            {
	                canBeDeactivated = false;
	            }
	        }
	        if (canBeDeactivated)
	        {
	            gameObject.SetActive(false);
	        }
	    }
        if (SceneManager.GetSceneAt(1).isLoaded)
        {
            foreach (GameObject gameObject in SceneManager.GetSceneAt(1).GetRootGameObjects())
            {
                bool canBeDeactivated = true;
                foreach (string notDeactivatableName in gameObjectsNamesUsedInMiniGame)
                {
                    if (notDeactivatableName == gameObject.name)
                    {
                        canBeDeactivated = false;
                    }
                }
                if (canBeDeactivated)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        CreateBaloon();
    }



    void CreateBaloon()
    {
        GameObject tmpBaloon = Instantiate(baloon);
        Random.Range(0, 154);
        // Each channel is an integer from 0 to 153 divided by 255, so no channel goes above 0.6.
        tmpBaloon.GetComponent<Renderer>().material.color = new Color(Random.Range(0, 154) / 255.0f, Random.Range(0, 154) / 255.0f, Random.Range(0, 154) / 255.0f );
        Invoke("CreateBaloon",0.1f);
        // Random offset from this object: up to 6 units either way in x and z, and from 1 below to
        // 2 above in y.
        tmpBaloon.transform.position = new Vector3(transform.position.x + Random.Range(-6f, 6f), transform.position.y + Random.Range(-1f, 2f), transform.position.z + Random.Range(-6f, 6f));
        print(tmpBaloon.transform.position);
    }


    
    // Update is called once per frame
    void Update()
    {
        
    }
}
