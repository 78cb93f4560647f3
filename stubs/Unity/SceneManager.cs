// Stand-in for Unity's UnityEngine.SceneManagement: scenes by name or build index from the scene
// list, single and additive loads taking effect at the end of the frame.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Engine.SceneData data;

        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data?.isLoaded ?? false;

        public GameObject[] GetRootGameObjects()
        {
            Engine.SceneData scene = data;
            return Engine.objects.Where(o => !o.destroyed && o.transform.parent is null && o.ownScene == scene).ToArray();
        }
    }

    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.loads.Add((sceneName, mode));

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(Engine.SceneList[sceneBuildIndex], mode);

        public static Scene GetActiveScene() => new Scene { data = Engine.active };

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            Engine.active = scene.data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene { data = Engine.loaded.LastOrDefault(s => s.name == name) };

        public static Scene GetSceneAt(int index)
        {
            // A negative index is not checked here and falls through to the list indexer. Unity
            // rejects it with an ArgumentException, as it does an index that is too large.
            if (index >= Engine.loaded.Count)
            {
                throw new ArgumentException("Index " + index + " is out of range: " + Engine.loaded.Count + " scenes are loaded");
            }
            return new Scene { data = Engine.loaded[index] };
        }
    }
}
