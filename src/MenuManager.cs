/*
 * Loads the room scene additively at Start, then polls each frame until it has loaded and makes it
 * the active scene once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{

    private bool init;
    public String roomSceneName = "room1";

	// Use this for initialization
	void Start ()
	{

	    init = false;
        SceneManager.LoadScene(roomSceneName, LoadSceneMode.Additive);
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (init == false)
	    {
	        Scene scene = SceneManager.GetSceneByName(roomSceneName);
	        if (scene.isLoaded)
	        {
	            init = true;
	            // The active scene is where objects created afterwards are placed and whose
	            // lighting settings apply.
	            SceneManager.SetActiveScene(scene);
	        }
	    }
	}
}
