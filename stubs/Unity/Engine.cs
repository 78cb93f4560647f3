// Host side of the Unity engine stand-in: what the engine itself does around the scripts (frames
// with Start, Update, Invoke, coroutines and rigidbody moves; destroys and scene loads at the end
// of a frame; Awake and Instantiate), plus the calls the example and the tests make to drive it;
// a reset also sets the plug-in stand-ins back to a store that owns nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class SceneData
        {
            public string name;
            public int buildIndex = -1;
            public bool isLoaded;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
        internal static List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active, building, dontDestroyScene;
        internal static bool makingPrefab;
        internal static double now;
        internal static int frameCount;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static List<string> sceneList;

        static Engine() => Reset();

        /// <summary>The scenes in build order, from the scene list shipped with the game.</summary>
        internal static List<string> SceneList => sceneList ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "BuildScenes.txt"))
            .Where(l => l.Trim() != "").Select(l => l.Trim()).ToList();

        /// <summary>Destroys everything and starts again from one empty, untitled active scene.</summary>
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            components.ForEach(c => c.destroyed = true);
            objects.Clear();
            components.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            loads.Clear();
            builders.Clear();
            now = 0;
            frameCount = 0;
            Time.deltaTime = 0;
            building = null;
            makingPrefab = false;
            active = new SceneData { name = "", isLoaded = true };
            loaded = new List<SceneData> { active };
            dontDestroyScene = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
            Input.EndFrame();
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
            global::Assets.FibrumAPI.Scripts.FibrumAPI.Instance = new global::Assets.FibrumAPI.Scripts.FibrumAPI();
            SA_Singleton<AndroidInAppPurchaseManager>.Instance = new AndroidInAppPurchaseManager();
            AndroidInAppPurchaseManager.ActionProductPurchased = null;
        }

        /// <summary>Says what a scene holds: the builder makes its objects and sets their fields when it loads.</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Registers a scene and loads it at once as the only one.</summary>
        public static void Open(string name, Action build)
        {
            RegisterScene(name, build);
            LoadNow(name, LoadSceneMode.Single);
        }

        /// <summary>A GameObject outside every scene, to be cloned; it gets no calls.</summary>
        public static GameObject Prefab(string name, GameObject parent = null)
        {
            makingPrefab = true;
            GameObject go = Make(name, parent);
            makingPrefab = false;
            return go;
        }

        public static GameObject Make(string name, GameObject parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                parent.transform.Adopt(go.transform);
            }
            return go;
        }

        /// <summary>Sends OnApplicationQuit to every component.</summary>
        public static void Quit() => Broadcast("OnApplicationQuit", null);

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        private static void Broadcast(string message, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && Live(c.gameObject))
                {
                    Call(c, message, value);
                }
            }
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (double end = now + seconds - 1e-6; now < end;)
            {
                Frame(dt);
            }
        }

        public static void Frame(float dt = 0.02f)
        {
            now += dt;
            Time.deltaTime = dt;
            frameCount++;
            // Bodies move once per frame by velocity times this frame's dt, before any Start or
            // Update; unlike Unity's fixed-step physics there is no FixedUpdate, gravity or
            // collision, and only FreezeAll stops the move.
            foreach (Rigidbody body in components.OfType<Rigidbody>().Where(b => !b.destroyed && !b.isKinematic && Live(b.gameObject)).ToArray())
            {
                if (body.constraints != RigidbodyConstraints.FreezeAll)
                {
                    body.transform.position += body.velocity * dt;
                }
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start", null) is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && Runs(mb))
                {
                    Call(mb, "Update", null);
                }
            }
            foreach (var invoke in invokes.Where(i => i.due <= now + 1e-6).ToArray())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.destroyed)
                {
                    Call(invoke.owner, invoke.method, null);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !Live(c.owner.gameObject))
                {
                    coroutines.Remove(c);
                }
                else if (c.frame != frameCount && c.resumeAt <= now + 1e-6)
                {
                    Step(c);
                }
            }
            foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToArray())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            var pending = loads.ToArray();
            loads.Clear();
            foreach (var load in pending)
            {
                LoadNow(load.name, load.mode);
            }
            Input.EndFrame();
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        private static MonoBehaviour[] Behaviours() => components.OfType<MonoBehaviour>().ToArray();

        private static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && Live(mb.gameObject);

        /// <summary>Not destroyed, active, and in a loaded scene (not a prefab).</summary>
        internal static bool Live(GameObject go) => !go.destroyed && go.scene != null && go.scene.isLoaded && go.activeInHierarchy;

        internal static void Step(Coroutine c)
        {
            c.frame = frameCount;
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            // Any yield other than WaitForSeconds resumes on the next frame, so unlike Unity a
            // yielded nested routine is not waited for and WaitForEndOfFrame waits a whole frame.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        /// <summary>Awake, once, for every behaviour on an active object of a loaded scene.</summary>
        internal static void WakeAll()
        {
            if (building != null)
            {
                return;
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.awoken && !mb.destroyed && Live(mb.gameObject))
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
            }
        }

        internal static Component Attach(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            go.components.Add(c);
            components.Add(c);
            return c;
        }

        /// <summary>Calls a message method by name, private or inherited, with its one argument if it takes one.</summary>
        internal static object Call(Component target, string name, object value)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                messages[(type, name)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the script's own exception with its stack, so one failing message stops
                // the whole frame, where Unity logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Kill(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            // Only flags the object; unlike Unity, no OnDisable or OnDestroy is sent, and the
            // engine's lists drop it at the end of the frame.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                go.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            int index = SceneList.IndexOf(name);
            // A registered builder is enough: such a scene loads with buildIndex -1 even when the
            // build list lacks it, where Unity refuses to load it.
            if (index < 0 && !builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                objects.Where(o => o.transform.parent is null && loaded.Contains(o.ownScene)).ToList().ForEach(Kill);
                loaded.ForEach(s => s.isLoaded = false);
                loaded.Clear();
            }
            SceneData scene = new SceneData { name = name, buildIndex = index };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                active = scene;
            }
            building = scene;
            try
            {
                if (builders.TryGetValue(name, out Action build))
                {
                    build();
                }
            }
            finally
            {
                building = null;
            }
            scene.isLoaded = true;
            WakeAll();
            SceneManager.sceneLoaded?.Invoke(new Scene { data = scene }, mode);
        }

        /// <summary>Clones a GameObject with its children, components and serialized fields, re-pointing
        /// references to the original's own objects at their clones; the clone goes into the active scene.</summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, null, map);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
            {
                // Only public fields without NonSerialized are copied, so unlike Unity private
                // SerializeField fields keep their defaults, and a List or other non-Object value
                // is shared with the original rather than copied.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false)))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                }
            }
            WakeAll();
            return (T)map[original];
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object clone))
            {
                return clone;
            }
            if (value is Object[] array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array[i], map), i);
                }
                return copy;
            }
            return value;
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            parent?.Adopt(go.transform);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = Attach(go, c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, go.transform, map);
            }
            return go;
        }

        internal static Camera MainCamera() =>
            components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.tag == "MainCamera" && Live(c.gameObject));
    }
}
