// Engine stand-in: stands in for Unity's Transform and RectTransform (hierarchy, scale, anchors).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => Children.Count;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public int GetSiblingIndex()
        {
            return parent == null ? gameObject.Root.Scene?.Roots().IndexOf(gameObject) ?? 0 : parent.Children.IndexOf(this);
        }

        public void SetParent(Transform newParent)
        {
            var wasActive = gameObject.activeInHierarchy;
            if (parent != null)
            {
                gameObject.Scene = gameObject.Root.Scene;
                parent.Children.Remove(this);
            }

            parent = newParent;
            parent?.Children.Add(this);
            if (!gameObject.IsLive || wasActive == gameObject.activeInHierarchy)
            {
                return;
            }

            if (wasActive)
            {
                Host.Deactivate(gameObject);
            }
            else
            {
                Host.ActivateNow(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; } = Vector2.one;
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// Unlike Unity, where the rect also grows with the anchors' spread times the parent's size
        /// and is placed by the pivot, this stub takes the size from sizeDelta alone and always
        /// centres it.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
