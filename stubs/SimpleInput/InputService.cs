// Replacement of the maker's Gallenia.SimpleInput package, own code written from the kit's calls. The
// input device is a stand-in: the host presses, holds and releases actions by name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gallenia.SimpleInput
{
    public enum InputType
    {
        KeyboardAndMouse,
        Gamepad,
        Touch
    }

    public interface IAdaptToDifferentInputTypes
    {
        void OnInputTypeChanged(InputType inputType);
    }

    public class InputService
    {
        private readonly Dictionary<string, int> _pressFrames = new Dictionary<string, int>();
        private readonly HashSet<string> _held = new HashSet<string>();

        public InputType LastUsedInputType { get; private set; }
        public bool IsCursorLocked { get; private set; }

        /// <summary>True in the first frame of a press.</summary>
        public bool GetButtonDown(string action)
        {
            return _pressFrames.TryGetValue(action, out var frame) && frame == Time.frameCount;
        }

        public bool GetButton(string action)
        {
            return _held.Contains(action);
        }

        public void Lock()
        {
            IsCursorLocked = true;
            Debug.Log("Cursor locked");
        }

        public void Unlock()
        {
            IsCursorLocked = false;
            Debug.Log("Cursor unlocked");
        }

        /// <summary>Device stand-in: the action goes down in the next frame and stays held until released.</summary>
        public void Press(string action, InputType inputType = InputType.KeyboardAndMouse)
        {
            _pressFrames[action] = Time.frameCount + 1;
            _held.Add(action);
            if (inputType == LastUsedInputType)
            {
                return;
            }

            LastUsedInputType = inputType;
            foreach (var component in Object.FindObjectsOfType<MonoBehaviour>().OfType<IAdaptToDifferentInputTypes>())
            {
                component.OnInputTypeChanged(inputType);
            }
        }

        public void Release(string action)
        {
            _held.Remove(action);
        }
    }
}
