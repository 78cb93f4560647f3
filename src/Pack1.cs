/*
 * Exposes one parameterless method per level of pack 1, each loading scene "level1_<n>" through
 * MySceneManager.LoadLevelScene, which also sets levelNum to n. Private methods like these are
 * reachable only by name-based calls such as SendMessage or Invoke.
 */
using UnityEngine;

public class Pack1 : MonoBehaviour {

    /// <summary>
    /// Pack number used in the scene name; LoadLevel3 loads "level1_3".
    /// </summary>
    private static int PACK_ID = 1;

    void LoadLevel1()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 1);
    }

    void LoadLevel2()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 2);
    }

    void LoadLevel3()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 3);
    }

    void LoadLevel4()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 4);
    }

    void LoadLevel5()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 5);
    }

    void LoadLevel6()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 6);
    }

    void LoadLevel7()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 7);
    }

    void LoadLevel8()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 8);
    }

    void LoadLevel9()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 9);
    }

    void LoadLevel10()
    {
        MySceneManager.LoadLevelScene(PACK_ID, 10);
    }
}
