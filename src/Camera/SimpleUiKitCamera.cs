/*
 * Empty component whose type lets a scene object be found and injected.
 */
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Camera
{
    public class SimpleUiKitCamera : MonoBehaviour
    {
    }
}
