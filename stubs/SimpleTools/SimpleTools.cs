// Replacement of the maker's Gallenia.SimpleTools package, own code written from the kit's calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gallenia.SimpleTools.Transform_Handling
{
    public static class ChildDeleter
    {
        /// <summary>Destroys every child; they are detached at once, so the parent's childCount is 0 right after.</summary>
        public static void DeleteAllChildren(Transform parent)
        {
            for (var i = parent.childCount - 1; i >= 0; i--)
            {
                var child = parent.GetChild(i);
                Object.Destroy(child.gameObject);
                child.SetParent(null);
            }
        }
    }
}

namespace Gallenia.SimpleTools.Scriptable_Objects
{
    public static class ScriptableObjectProvider
    {
        /// <summary>Every ScriptableObject of type T that exists.</summary>
        public static List<T> GetAll<T>() where T : ScriptableObject
        {
            return ScriptableObject.All.OfType<T>().Where(s => s).ToList();
        }
    }
}
