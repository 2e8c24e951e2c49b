// Replacement of the maker's Gallenia.SimpleCodePatterns package, own code written from the kit's calls.
using System.Linq;
using UnityEngine;

namespace Gallenia.SimpleCodePatterns.Singleton
{
    /// <summary>
    /// Instance is the one T among the objects that exist, inactive ones included, found at its Awake or
    /// on first use; Initialize runs once then. Null when there is none.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        private static T _instance;
        private bool _initialized;

        public static T Instance
        {
            get
            {
                if (!_instance)
                {
                    Adopt(FindObjectsOfType<T>(true).FirstOrDefault());
                }

                return _instance;
            }
        }

        private void Awake()
        {
            if (!_instance)
            {
                Adopt((T) this);
            }
        }

        protected virtual void Initialize()
        {
        }

        private static void Adopt(T instance)
        {
            _instance = instance;
            if (instance && !instance._initialized)
            {
                instance._initialized = true;
                instance.Initialize();
            }
        }
    }

    /// <summary>A lazily created Instance.</summary>
    public class Singleton<T> where T : new()
    {
        private static T _instance;

        public static T Instance => _instance ??= new T();
    }
}
