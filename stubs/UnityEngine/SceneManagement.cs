// Engine stand-in: stands in for Unity's SceneManagement. Scenes are built by the code the host
// registered under their names (see Host), since the scene files of a Unity project are not written.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => Host.Loaded.Count;

        public static Scene GetSceneAt(int index)
        {
            return Host.Loaded[index].ToScene();
        }

        /// <summary>Progress climbs to 0.9 over a few frames; then, once activation is allowed, the scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Host.SceneBuilders.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been registered.");
                return null;
            }

            Debug.Log($"Loading scene {sceneName} ({mode})");
            var operation = new AsyncOperation();
            Host.Operations.Add((operation, () =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    Host.Loaded.ToList().ForEach(Host.Unload);
                }

                Host.Build(sceneName);
                sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
            }));
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var scene = Host.Loaded.FirstOrDefault(s => s.Name == sceneName);
            if (scene == null)
            {
                Debug.LogError($"Scene '{sceneName}' can't be unloaded because it is not loaded.");
                return null;
            }

            Debug.Log($"Unloading scene {sceneName}");
            var operation = new AsyncOperation { progress = 0.9f, Activates = false };
            Host.Operations.Add((operation, () => Host.Unload(scene)));
            return operation;
        }
    }
}
