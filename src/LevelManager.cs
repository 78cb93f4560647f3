using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Конфигурация уровня. Синглтон
/// </summary>
public class LevelManager : MonoBehaviour
{
    private static LevelManager inctance = null;
    public static LevelManager Instance
    {
        get
        {
            return inctance;
        }
    }

    /// <summary>
    /// Имя сцены коммона. Обязательно должна быть в проекте.
    /// </summary>
    public string roomSceneName = "room1";

    /// <summary>
    /// Количество шаров, дающихся в начале уровня
    /// </summary>
    public int ballsCount;
    
    /// <summary>
    /// Количество шаров, дающихся при сбивании банки с бонусным шаром
    /// </summary>
    public int extraBallsCount;
    
    /// <summary>
    /// Включен ли ветер на уровне
    /// </summary>
    public bool enableWind;

    /// <summary>
    /// Платформа уровня: Pc или Fibrum (указывается в сетапе уровня).
    /// Используется для отображения кнопки калибровки для Fibrum. И для учета управления в PC режиме.
    /// </summary>
    public bool isPC;
    
    //дополнительные параметры в сцене не добавлять!

    private bool init = false;

    /// <summary>
    /// thisScene holds the level scene. Its build index is the key under which the level's stars
    /// are saved.
    /// </summary>
    [System.NonSerialized]
    public Scene thisScene;

    void Awake()
    {
        // Немного костыльный Singleton
        if (inctance)
        {
            // A second LevelManager removes only its component and keeps the first one's settings.
            Destroy(this);
            return;
        }
        inctance = this;
    }

    void Start()
    {
        init = false;
        thisScene = SceneManager.GetActiveScene();

        // The room and gamePlay scenes load additively, on top of the level. The room scene named
        // here must be in the build.
        SceneManager.LoadScene(roomSceneName, LoadSceneMode.Additive);
        SceneManager.LoadScene("gamePlay", LoadSceneMode.Additive);
    }

    void Update()
    {
        if (!init)
        {
            Scene gameScene = SceneManager.GetSceneByName("gamePlay");
            Scene roomScene = SceneManager.GetSceneByName(roomSceneName);

            // Additive loads finish in a later frame, so setup is polled each frame until both
            // scenes report isLoaded. The room then becomes active and ShootBall receives this
            // level's settings exactly once.
            if (gameScene.isLoaded && roomScene.isLoaded)
            {
                SceneManager.SetActiveScene(roomScene);
                ShootBall sb = Camera.main.GetComponent<ShootBall>();
                sb.ballsCount = ballsCount;
                sb.extraBallsCount = extraBallsCount;
                sb.enableWind = enableWind;
                sb.Init();
                init = true;
            }
        }
    }
}
