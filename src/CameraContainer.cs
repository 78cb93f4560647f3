using UnityEngine;

/// <summary>
/// Контейнер для камер у каждой платформы своя камера. Должен всегда быть только один активный экземпляр
/// </summary>
public class CameraContainer : MonoBehaviour {
    /// <summary>
    /// Only one CameraContainer may be active; a later instance removes its own component in Awake,
    /// so every caller reaches the first one through Instance.
    /// </summary>
    private static CameraContainer instance = null;
    /// <summary>
    /// Прочитать доступ к instance (singleton)
    /// </summary>
    public static CameraContainer Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Камера для пк
    /// </summary>
    public GameObject PCCamera;
    /// <summary>
    /// Камера для Fibrum
    /// </summary>
    public GameObject FibrumCamera;
    /// <summary>
    /// Камера для GearVR
    /// </summary>
    public GameObject GearVRCamera;
    /// <summary>
    /// Камера для FibrumNonVR
    /// </summary>
    public GameObject FibrumNonVRCamera;

    void Start()
    {
        // Every camera is switched off first so exactly one stays active, the one GetActiveCamera
        // picks for the current platform.
        PCCamera.SetActive(false);
        FibrumCamera.SetActive(false);
        GearVRCamera.SetActive(false);
        FibrumNonVRCamera.SetActive(false);
        GetActiveCamera().SetActive(true);
    }
	/// <summary>
    /// Немного костыльный singleton
    /// </summary>
	void Awake () {
        // DestroyImmediate(this) removes only this component, not its GameObject, so the duplicate
        // cameras in that object stay in the scene.
        if (Instance != null)
        {
            DestroyImmediate(this);
        }
        else
        {
            instance = this;
        }
	}
    /// <summary>
    /// Вернёт GameObject camera-а в зависимости от платформы
    /// </summary>
    public GameObject GetActiveCamera()
    {
        PlatformManager pf = PlatformManager.Instance;
        GameObject cameraGO = null;
        // With no PlatformManager, for example when a level is opened straight from its scene, the
        // PC camera is used.
        if (pf != null)
        {
            if (pf.CurrentPlatform == PlatformManager.PlatformEnum.PC)
            {
                cameraGO = PCCamera;
            }
            else if (pf.CurrentPlatform == PlatformManager.PlatformEnum.Fibrum)
            {
                cameraGO = FibrumCamera;
            }
            else if (pf.CurrentPlatform == PlatformManager.PlatformEnum.GearVR)
            {
                cameraGO = GearVRCamera;
            }
            else if (pf.CurrentPlatform == PlatformManager.PlatformEnum.FibrumNonVR)
            {
                cameraGO = FibrumNonVRCamera;
            }
        } 
        else // case when PlatformManager is NULL (open level in editor from scene folder)
        {
            cameraGO = PCCamera;
        }
        // Returns null for a platform value none of the branches handles, and Start would then
        // throw on SetActive.
        return cameraGO;
    }
}
