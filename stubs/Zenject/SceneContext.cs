// Replacement of Zenject (dependency injection): installers, the scene context that runs them, and
// the scene loader that hands extra bindings to the next scene's context.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }

        public virtual void InstallBindings()
        {
        }

        internal void Install(DiContainer container)
        {
            Container = container;
            InstallBindings();
        }
    }

    /// <summary>
    /// Put first into a scene: at its Awake, before the scene's other Awakes, it makes the scene's
    /// container, runs the extra bindings of a ZenjectSceneLoader load and the scene's installers, then
    /// injects every MonoBehaviour of the scene, inactive ones too.
    /// </summary>
    public class SceneContext : MonoBehaviour
    {
        private static SceneContext _first;
        private static DiContainer _root;

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            var sceneName = gameObject.scene.name;
            Container = new DiContainer(_first ? _root : null);
            if (!_first)
            {
                _first = this;
                _root = Container;
            }

            if (ZenjectSceneLoader.ExtraBindings.Remove(sceneName, out var extraBindings))
            {
                extraBindings?.Invoke(Container);
            }

            var behaviours = Object.FindObjectsOfType<MonoBehaviour>(true).Where(b => b.gameObject.scene.name == sceneName).ToList();
            behaviours.OfType<MonoInstaller>().ToList().ForEach(i => i.Install(Container));
            behaviours.ForEach(Container.Inject);
        }
    }

    public class ZenjectSceneLoader
    {
        internal static readonly Dictionary<string, Action<DiContainer>> ExtraBindings = new Dictionary<string, Action<DiContainer>>();

        /// <summary>extraBindings run on the new scene's container before its installers.</summary>
        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode loadMode, Action<DiContainer> extraBindings)
        {
            ExtraBindings[sceneName] = extraBindings;
            return SceneManager.LoadSceneAsync(sceneName, loadMode);
        }
    }
}
