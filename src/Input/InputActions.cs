/*
 * Action names that the menu and dialog scripts pass as strings to the input service. The abstract
 * class only groups the constants and is never instantiated.
 */
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Input
{
    internal abstract class InputActions
    {
        public const string Down = "Down";
        public const string Up = "Up";
        public const string Right = "Right";
        public const string Left = "Left";
        public const string Back = "Back";
        public const string Confirm = "Confirm";
        public const string NextPage = "Next Page";
        public const string PreviousPage = "Previous Page";
        public const string Menu = "Menu";
    }
}
