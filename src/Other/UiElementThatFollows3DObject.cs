/*
 * Tests whether a screen point lies in front of the camera (z ≥ 0) and inside the canvas area.
 * That area is the rect size times the local scale, and points on its edges count as inside.
 */
namespace Gallenia.SimpleUiKit.Core.Other
{
    using UnityEngine;

    public abstract class UiElementThatFollows3DObject
    {
        public static bool IsInFrontOfCameraAndInSight(RectTransform canvasRectTransform, Vector3 screenPoint)
        {
            Rect rect = canvasRectTransform.rect;
            Vector3 scale = canvasRectTransform.localScale;
            return screenPoint.z >= 0
                   && screenPoint.x <= (rect.width * scale.x)
                   && screenPoint.y <= (rect.height * scale.y)
                   && screenPoint.x >= 0
                   && screenPoint.y >= 0;
        }
    }
}
