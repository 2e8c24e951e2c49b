// Engine stand-in: stands in for Unity's UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour and ScriptableObject, with the members the kit's scripts call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;

        internal readonly int Id = ++_nextId;
        internal bool Destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return Id;
        }

        private static bool IsNull(Object o)
        {
            return o is null || o.Destroyed;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.DestroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity accepts only root objects here and otherwise warns and does nothing; this stub
            // first detaches the object from its parent and then moves it.
            go.transform.SetParent(null);
            go.Scene = Host.DontDestroyOnLoadScene;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = original as GameObject ?? ((Component) (Object) original).gameObject;
            var clone = Serializer.Clone(go, parent);
            Host.ActivateNow(clone);
            return original is GameObject ? (T) (Object) clone : (T) (Object) clone.GetComponent(original.GetType());
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : class
        {
            return Host.LiveObjects().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.Components.OfType<T>()).ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> All = new List<ScriptableObject>();

        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = Serializer.FillDefaults(new T());
            All.Add(instance);
            return instance;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal Host.SceneData Scene;
        internal bool IsPrefab;
        internal bool ActiveSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Scene = Host.BuildingScene ?? Host.Loaded.FirstOrDefault();
            Host.Objects.Add(this);
            // Every new object here gets a RectTransform as its first component, whereas Unity
            // gives a plain Transform unless a RectTransform is required.
            Components.Add(new RectTransform { gameObject = this });
        }

        public Transform transform => (Transform) Components[0];
        public bool activeSelf => ActiveSelf;
        public bool activeInHierarchy => ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public SceneManagement.Scene scene => Root.Scene?.ToScene() ?? default;

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        /// <summary>True once the object belongs to a scene that has been built, so its scripts run.</summary>
        internal bool IsLive => !Destroyed && !Root.IsPrefab && Root.Scene != null && Root.Scene.Started;

        public void SetActive(bool value)
        {
            if (ActiveSelf == value)
            {
                return;
            }

            var wasActive = activeInHierarchy;
            ActiveSelf = value;
            if (!IsLive || wasActive == activeInHierarchy)
            {
                return;
            }

            if (value)
            {
                Host.ActivateNow(this);
            }
            else
            {
                Host.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(required.Type) == null)
                {
                    AddComponent(required.Type);
                }
            }

            var component = Serializer.FillDefaults((Component) Activator.CreateInstance(type, true));
            component.gameObject = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour && IsLive && activeInHierarchy)
            {
                Host.Awaken(behaviour);
            }

            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return transform.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.GetComponentsInChildren<T>(includeInactive);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.Children.ToList().SelectMany(c => c.gameObject.SelfAndDescendants()))
            {
                yield return child;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            return gameObject.Components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>Itself first, then the children depth-first in order.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Walk(gameObject, includeInactive).SelectMany(g => g.Components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.activeInHierarchy ? t.GetComponent<T>() : default;
                if (found != null)
                {
                    return found;
                }
            }

            return default;
        }

        private static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return Enumerable.Empty<GameObject>();
            }

            return new[] { go }.Concat(go.transform.Children.ToList().SelectMany(c => Walk(c.gameObject, includeInactive)));
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                if (this is MonoBehaviour behaviour && gameObject.IsLive && gameObject.activeInHierarchy && behaviour.Awakened)
                {
                    if (value)
                    {
                        Host.Enable(behaviour);
                    }
                    else
                    {
                        Host.Disable(behaviour);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awakened;
        internal bool EnableCalled;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }

            var coroutine = new Coroutine(this, routine);
            Host.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Host.Coroutines.Where(c => c.Owner == this).ToList().ForEach(c => c.Finished = true);
        }

        /// <summary>Calls the lifecycle method of that name, the most derived declaration at any access level.</summary>
        internal void Call(string method)
        {
            var key = (GetType(), method);
            if (!LifecycleMethods.TryGetValue(key, out var info))
            {
                for (var type = GetType(); info == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                  BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }

                LifecycleMethods[key] = info;
            }

            try
            {
                info?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static readonly Dictionary<(Type, string), MethodInfo> LifecycleMethods =
            new Dictionary<(Type, string), MethodInfo>();
    }
}
