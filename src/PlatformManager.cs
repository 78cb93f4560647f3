using UnityEngine;

/// <summary>
/// Holds the platform the game runs on; the first instance survives scene loads.
/// </summary>
public class PlatformManager : MonoBehaviour
{
    public enum PlatformEnum { PC, Fibrum, GearVR, FibrumNonVR }

    private static PlatformManager instance = null;
    public static PlatformManager Instance
    {
        get
        {
            return instance;
        }
    }

    public PlatformEnum CurrentPlatform;

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
