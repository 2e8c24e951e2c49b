// Engine stand-in: what Unity's serializer does for the kit. A new component or asset gets empty values
// for its serialized fields, and Instantiate deep-clones an object and its children with their
// components, copying the fields Unity serializes; references to objects inside the original, and event
// listeners on them, point to their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        /// <summary>Null serialized strings, lists, events and curves become empty ones, as after loading.</summary>
        internal static T FillDefaults<T>(T target)
        {
            foreach (var field in SerializedFields(target.GetType()).Where(f => f.GetValue(target) == null))
            {
                var type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(target, "");
                }
                else if (!typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(target, Activator.CreateInstance(type));
                }
            }

            return target;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform))
            {
                foreach (var field in SerializedFields(pair.Key.GetType()))
                {
                    field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
                }
            }

            clone.SelfAndDescendants().ToList().ForEach(g => g.IsPrefab = false);
            clone.transform.SetParent(parent);
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { IsPrefab = true, ActiveSelf = original.activeSelf };
            map[original] = clone;
            var from = (RectTransform) original.transform;
            var to = (RectTransform) clone.transform;
            map[from] = to;
            // Only these five layout values are copied from the original transform, whereas
            // Unity's Instantiate copies the whole transform.
            to.localScale = from.localScale;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            to.anchoredPosition = from.anchoredPosition;
            to.sizeDelta = from.sizeDelta;
            foreach (var component in original.Components.Skip(1))
            {
                var copy = (Component) Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = clone;
                clone.Components.Add(copy);
                map[component] = copy;
            }

            foreach (var child in original.transform.Children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(to);
            }

            return clone;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            return Host.Hierarchy(type).SelectMany(t => t.GetFields(Host.AnyInstanceField)).Where(f =>
                !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))));
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
                // Arrays are not generic types, so they reach the default case: the clone shares
                // the original's array, and the references in it are not remapped, whereas Unity
                // copies serialized arrays.
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList) Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                    {
                        copy.Add(Map(item, map));
                    }

                    return copy;
                case Events.UnityEvent unityEvent:
                    return unityEvent.Clone(map);
                case not null when value.GetType().Namespace == "UnityEngine.Events":
                    return Activator.CreateInstance(value.GetType());
                default:
                    return value;
            }
        }
    }
}
