// Replacement of Zenject (dependency injection), own code written from the kit's calls: installers,
// bindings resolved when a field is injected, [Inject]/[InjectOptional] fields, prefab instantiation
// with injection, scene contexts and the scene loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class InjectOptionalAttribute : Attribute
    {
    }

    public class DiContainer
    {
        private readonly DiContainer _parent;
        private readonly Dictionary<Type, Binding> _bindings = new Dictionary<Type, Binding>();

        internal DiContainer(DiContainer parent)
        {
            _parent = parent;
        }

        public Binding Bind<T>()
        {
            // A second Bind of the same type replaces the first here, while Zenject keeps both, so
            // there a List field gets the results of each binding.
            return _bindings[typeof(T)] = new Binding(typeof(T));
        }

        /// <summary>
        /// The clone is made inactive, injected, then activated, so its scripts have their fields before
        /// Awake and OnEnable.
        /// </summary>
        public T InstantiatePrefabForComponent<T>(GameObject prefab, Transform parent)
        {
            var wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            var clone = Object.Instantiate(prefab, parent);
            prefab.SetActive(wasActive);
            foreach (var behaviour in clone.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Inject(behaviour);
            }

            clone.SetActive(wasActive);
            return clone.GetComponentInChildren<T>(true);
        }

        /// <summary>Fills the [Inject] and [InjectOptional] fields declared in the object's class and its base classes.</summary>
        internal void Inject(object target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var optional = field.IsDefined(typeof(InjectOptionalAttribute));
                    if (optional || field.IsDefined(typeof(InjectAttribute)))
                    {
                        field.SetValue(target, Resolve(field, target, optional));
                    }
                }
            }
        }

        private object Resolve(FieldInfo field, object target, bool optional)
        {
            var isList = field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>);
            var type = isList ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
            var matches = type == typeof(DiContainer) ? new List<object> { this }
                : type == typeof(ZenjectSceneLoader) ? new List<object> { new ZenjectSceneLoader() }
                : Find(type)?.Resolve(target) ?? new List<object>();
            if (isList)
            {
                var list = (IList) Activator.CreateInstance(field.FieldType);
                matches.ForEach(m => list.Add(m));
                return list;
            }

            if (matches.Count == 0 && !optional)
            {
                throw new InvalidOperationException(
                    $"Unable to resolve '{type.Name}' while injecting field '{field.Name}' of '{target.GetType().Name}'.");
            }

            // With several matches, the first is taken here; Zenject throws for a field that is
            // not a list when it resolves to more than one.
            return matches.FirstOrDefault();
        }

        private Binding Find(Type type)
        {
            return _bindings.TryGetValue(type, out var binding) ? binding : _parent?.Find(type);
        }
    }

    /// <summary>How a bound type is found; resolved when a field is injected.</summary>
    public class Binding
    {
        private readonly Type _type;
        /// <summary>
        /// A binding with no From call yields nothing here, whereas Zenject's default creates a new
        /// instance of the bound type.
        /// </summary>
        private Func<object, IEnumerable<object>> _source = _ => Enumerable.Empty<object>();
        private bool _single;
        private List<object> _cached;

        internal Binding(Type type)
        {
            _type = type;
        }

        /// <summary>The first match among the objects of the loaded scenes.</summary>
        public Binding FromComponentInHierarchy(bool includeInactive = true)
        {
            _source = _ => InHierarchy(includeInactive).Take(1);
            return this;
        }

        public Binding FromComponentsInHierarchy()
        {
            _source = _ => InHierarchy(true);
            return this;
        }

        /// <summary>The matches on the injected object and its children, per injection.</summary>
        public Binding FromComponentsInChildren()
        {
            _source = target => ((Component) target).GetComponentsInChildren<Component>(true).Where(_type.IsInstanceOfType);
            return this;
        }

        public Binding FromInstance(object instance)
        {
            _source = _ => new[] { instance };
            return this;
        }

        public Binding AsSingle()
        {
            _single = true;
            return this;
        }

        internal List<object> Resolve(object target)
        {
            if (_cached != null)
            {
                return _cached;
            }

            var matches = _source(target).ToList();
            if (_single && matches.Count > 0)
            {
                _cached = matches;
            }

            return matches;
        }

        private IEnumerable<object> InHierarchy(bool includeInactive)
        {
            return Object.FindObjectsOfType<Component>(includeInactive).Where(_type.IsInstanceOfType);
        }
    }
}
