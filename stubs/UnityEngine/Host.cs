// Engine stand-in, for the host only: NOT part of Unity's API. The program that would load the kit is
// the engine; here the host (the example, the tests) drives the stand-in through this class: it
// registers scene builders, sets serialized fields as Unity's serializer would, makes prefabs, runs
// frames, sends pointer events and reads a plain text "screen" in place of the renderer. The rest of
// the class is the stand-in's own player loop (lifecycle, coroutines, scene operations, destruction).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<SceneData> Loaded = new List<SceneData>();
        internal static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        internal static readonly List<(AsyncOperation Operation, Action Complete)> Operations = new List<(AsyncOperation, Action)>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        internal static SceneData DontDestroyOnLoadScene = new SceneData("DontDestroyOnLoad") { Started = true };
        internal static SceneData BuildingScene;

        private static readonly List<string> LogLines = new List<string>();

        /// <summary>Set by Application.Quit: the host ends its frame loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Whether Debug output is also written to the console (the example's default).</summary>
        public static bool Echo { get; set; } = true;

        public static void RegisterScene(string sceneName, Action build)
        {
            SceneBuilders[sceneName] = build;
        }

        public static void SetApplicationInfo(string companyName, string version)
        {
            Application.companyName = companyName;
            Application.version = version;
        }

        /// <summary>An asset to instantiate: it belongs to no scene and its scripts never run.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { IsPrefab = true, Scene = null };
        }

        /// <summary>Sets fields by name, at any access level, as Unity's serializer does when it loads a scene.</summary>
        public static T Set<T>(T target, params (string Field, object Value)[] fields) where T : Object
        {
            foreach (var (field, value) in fields)
            {
                // Unity's serializer fills only public fields and fields marked SerializeField.
                // This sets any instance field with that name, searching from the object's own
                // type through its base types, and throws MissingFieldException when none has it.
                var info = Hierarchy(target.GetType()).Select(t => t.GetField(field, AnyInstanceField)).FirstOrDefault(f => f != null)
                           ?? throw new MissingFieldException(target.GetType().Name, field);
                info.SetValue(target, value);
            }

            return target;
        }

        public static void RunFrame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.unscaledDeltaTime;

            // This loop calls only Start and Update. Unity also runs FixedUpdate and LateUpdate
            // each frame, which this loop does not call.
            foreach (var behaviour in BehavioursOf(LiveObjects()).Where(b => b.Awakened && !b.Started && IsRunning(b)))
            {
                behaviour.Started = true;
                behaviour.Call("Start");
            }

            foreach (var behaviour in BehavioursOf(LiveObjects()).Where(b => b.Started && IsRunning(b)))
            {
                behaviour.Call("Update");
            }

            foreach (var coroutine in Coroutines.ToList().Where(c => !c.Finished && c.IsReady))
            {
                coroutine.Step();
            }

            Coroutines.RemoveAll(c => c.Finished);
            AdvanceOperations();
            DestroyQueue.ToList().ForEach(DestroyNow);
            DestroyQueue.Clear();
        }

        public static void RunSeconds(float seconds)
        {
            for (var frames = (int) Math.Round(seconds / Time.FrameStep); frames > 0; frames--)
            {
                RunFrame();
            }
        }

        /// <summary>The first active object of that name in the loaded scenes.</summary>
        public static GameObject Find(string name)
        {
            return LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static void PointerEnter(GameObject target)
        {
            Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(new PointerEventData()));
        }

        public static void PointerDown(GameObject target)
        {
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData()));
        }

        public static void PointerClick(GameObject target)
        {
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
        }

        /// <summary>What the stand-ins logged since the last call.</summary>
        public static List<string> TakeLog()
        {
            var lines = LogLines.ToList();
            LogLines.Clear();
            return lines;
        }

        /// <summary>
        /// In place of the renderer: the visible objects of the loaded scenes (active, CanvasGroup alpha
        /// above 0 up the chain), indented, with their texts, alphas, fills and slider values.
        /// </summary>
        public static string Render()
        {
            var text = new StringBuilder();
            foreach (var scene in Loaded.Append(DontDestroyOnLoadScene))
            {
                text.AppendLine($"[{scene.Name}]");
                scene.Roots().ForEach(r => Render(r, 1, 1f, text));
            }

            return text.ToString();
        }

        /// <summary>A clean start: every object is destroyed, time restarts, PlayerPrefs are read again from disk.</summary>
        public static void Reset()
        {
            foreach (var scene in Loaded.ToList().Append(DontDestroyOnLoadScene))
            {
                Unload(scene);
            }

            Objects.Clear();
            Coroutines.Clear();
            Operations.Clear();
            DestroyQueue.Clear();
            ScriptableObject.All.ForEach(s => s.Destroyed = true);
            ScriptableObject.All.Clear();
            DontDestroyOnLoadScene = new SceneData("DontDestroyOnLoad") { Started = true };
            Time.time = Time.realtimeSinceStartup = Time.frameCount = 0;
            Time.timeScale = 1f;
            Application.targetFrameRate = -1;
            SetApplicationInfo("", "");
            PlayerPrefs.Reload();
            Screen.Reset();
            QuitRequested = false;
            LogLines.Clear();
        }

        internal static void Write(string prefix, object message)
        {
            var line = prefix + message;
            LogLines.Add(line);
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }

        /// <summary>The objects of the loaded scenes and of DontDestroyOnLoad, in hierarchy order.</summary>
        internal static IEnumerable<GameObject> LiveObjects()
        {
            return Loaded.Append(DontDestroyOnLoadScene).SelectMany(s => s.Roots()).SelectMany(r => r.SelfAndDescendants());
        }

        internal static void Build(string sceneName)
        {
            var scene = new SceneData(sceneName);
            Loaded.Add(scene);
            BuildingScene = scene;
            try
            {
                SceneBuilders[sceneName]();
            }
            finally
            {
                BuildingScene = null;
            }

            scene.Started = true;
            // Here Awake runs in creation order, by Id, while Unity guarantees no order between
            // objects. As in Unity, scripts on inactive objects wait until ActivateNow.
            foreach (var behaviour in BehavioursOf(scene.Roots().SelectMany(r => r.SelfAndDescendants())).OrderBy(b => b.Id))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Awaken(behaviour);
                }
            }
        }

        internal static void Unload(SceneData scene)
        {
            Loaded.Remove(scene);
            scene.Roots().ForEach(DestroyNow);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (behaviour.Awakened)
            {
                return;
            }

            behaviour.Awakened = true;
            behaviour.Call("Awake");
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.Destroyed)
            {
                Enable(behaviour);
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.EnableCalled)
            {
                behaviour.EnableCalled = true;
                behaviour.Call("OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.EnableCalled)
            {
                behaviour.EnableCalled = false;
                behaviour.Call("OnDisable");
            }
        }

        /// <summary>Awake and OnEnable for the scripts of an object that has become active, and of its children.</summary>
        internal static void ActivateNow(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy)
            {
                return;
            }

            foreach (var behaviour in BehavioursOf(go.SelfAndDescendants()))
            {
                if (!behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }

                if (!behaviour.Awakened)
                {
                    Awaken(behaviour);
                }
                else if (behaviour.enabled)
                {
                    Enable(behaviour);
                }
            }
        }

        /// <summary>OnDisable for an object that has become inactive, and its children; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var behaviour in BehavioursOf(go.SelfAndDescendants()))
            {
                Disable(behaviour);
                behaviour.StopAllCoroutines();
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.Destroyed)
            {
                return;
            }

            if (target is GameObject go)
            {
                var all = go.SelfAndDescendants().ToList();
                var behaviours = BehavioursOf(all);
                behaviours.ForEach(Disable);
                behaviours.ForEach(b => b.StopAllCoroutines());
                behaviours.Where(b => b.Awakened).ToList().ForEach(b => b.Call("OnDestroy"));
                go.transform.parent?.Children.Remove(go.transform);
                foreach (var g in all)
                {
                    g.Components.ForEach(c => c.Destroyed = true);
                    g.Destroyed = true;
                    Objects.Remove(g);
                }
            }
            else if (target is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    Disable(behaviour);
                    behaviour.StopAllCoroutines();
                    if (behaviour.Awakened)
                    {
                        behaviour.Call("OnDestroy");
                    }
                }

                component.gameObject.Components.Remove(component);
                component.Destroyed = true;
            }
            else
            {
                target.Destroyed = true;
            }
        }

        /// <summary>Scene operations climb to 0.9 by 0.3 a frame, then complete in the order they were asked for.</summary>
        private static void AdvanceOperations()
        {
            var blocked = false;
            foreach (var entry in Operations.ToList())
            {
                var operation = entry.Operation;
                if (blocked || operation.progress < 0.9f || operation.Activates && !operation.allowSceneActivation)
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                    blocked = true;
                    continue;
                }

                Operations.Remove(entry);
                entry.Complete();
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        private static List<MonoBehaviour> BehavioursOf(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(g => g.Components).OfType<MonoBehaviour>().ToList();
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.Destroyed && behaviour.enabled && behaviour.gameObject.IsLive && behaviour.gameObject.activeInHierarchy;
        }

        private static void Send<T>(GameObject target, Action<T> call)
        {
            // Unlike Unity's EventSystem, nothing is raycast. The event goes to the given object,
            // active or not, or else to the nearest parent that has an enabled handler, and every
            // handler on that object gets it. Unity's ExecuteEvents also requires the handler to
            // be active, and sends pointer enter to each entered object up the chain, not just the
            // nearest.
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.Components.OfType<T>().Where(h => h is not Behaviour b || b.enabled).ToList();
                if (handlers.Count > 0)
                {
                    handlers.ForEach(call);
                    return;
                }
            }
        }

        private static void Render(GameObject go, int depth, float alpha, StringBuilder text)
        {
            var group = go.GetComponent<CanvasGroup>();
            alpha *= group?.alpha ?? 1f;
            if (!go.activeSelf || alpha <= 0f)
            {
                return;
            }

            var details = new List<string>();
            if (go.GetComponent<TMPro.TMP_Text>() is { } label)
            {
                details.Add($"\"{label.text}\"" + (label.color.a < 1f ? " (dim)" : ""));
            }

            if (group != null && group.alpha < 1f)
            {
                details.Add($"alpha {group.alpha:0.00}");
            }

            if (go.GetComponent<Image>() is { } image && image.fillAmount < 1f)
            {
                details.Add($"fill {image.fillAmount:0.00}");
            }

            if (go.GetComponent<Slider>() is { } slider)
            {
                details.Add($"value {slider.value:0.00}");
            }

            var children = new StringBuilder();
            go.transform.Children.ForEach(c => Render(c.gameObject, depth + 1, alpha, children));
            if (details.Count > 0 || children.Length > 0)
            {
                text.AppendLine(new string(' ', depth * 2) + go.name + (details.Count > 0 ? ": " + string.Join(", ", details) : ""));
                text.Append(children);
            }
        }

        internal static IEnumerable<Type> Hierarchy(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                yield return type;
            }
        }

        internal const BindingFlags AnyInstanceField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal sealed class SceneData
        {
            internal readonly string Name;
            internal bool Started;

            internal SceneData(string name)
            {
                Name = name;
            }

            internal List<GameObject> Roots()
            {
                return Objects.Where(g => g.Scene == this && g.transform.parent == null && !g.IsPrefab && !g.Destroyed).ToList();
            }

            internal SceneManagement.Scene ToScene()
            {
                return new SceneManagement.Scene { name = Name };
            }
        }
    }
}
