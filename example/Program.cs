using System;
using System.Globalization;
using System.Linq;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The kit's start: builds the example's scenes on the engine stand-in, then takes one command a
    /// line from standard input and, after each, prints the text screen.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ExampleScenes.Start();
            Settle();
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }

                Console.WriteLine($"> {line}");
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException)
                {
                    Console.WriteLine($"Unknown command: {line} ({e.Message})");
                    continue;
                }

                Settle();
            }
        }

        /// <summary>
        /// An action name of InputActions pressed for one frame, "hold ACTION SECONDS", "hover OBJECT",
        /// "click OBJECT" or "wait SECONDS".
        /// </summary>
        public static void Run(string command)
        {
            var verb = command.Split(' ')[0];
            var rest = command.Substring(verb.Length).Trim();
            switch (verb)
            {
                case "hold":
                    var split = rest.LastIndexOf(' ');
                    Hold(rest.Substring(0, split), Seconds(rest.Substring(split + 1)));
                    break;
                case "hover":
                    Host.PointerEnter(Target(rest));
                    break;
                case "click":
                    // A press and release: menu buttons react to the down, UI buttons to the click.
                    var target = Target(rest);
                    Host.PointerDown(target);
                    Host.PointerClick(target);
                    break;
                case "wait":
                    Host.RunSeconds(Seconds(rest));
                    break;
                default:
                    Hold(command, 0f);
                    break;
            }
        }

        private static void Hold(string action, float seconds)
        {
            if (!new[] { "Up", "Down", "Left", "Right", "Confirm", "Back", "Menu", "Next Page", "Previous Page" }.Contains(action))
            {
                throw new ArgumentException("not an action");
            }

            ExampleScenes.Input.Press(action);
            Host.RunFrame();
            Host.RunSeconds(seconds);
            ExampleScenes.Input.Release(action);
        }

        private static float Seconds(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static GameObject Target(string name)
        {
            return Host.Find(name) ?? throw new ArgumentException("no active object of that name");
        }

        /// <summary>Runs frames until the panels and the loading screen rest, then prints the screen.</summary>
        private static void Settle()
        {
            Host.RunSeconds(0.6f);
            for (var frames = 0; frames < 600 && !Host.QuitRequested && !IsSettled(); frames++)
            {
                Host.RunFrame();
            }

            Console.WriteLine(Host.Render());
        }

        private static bool IsSettled()
        {
            return LoadingScreen.Instance.IsHidden() &&
                   Object.FindObjectsOfType<SimpleUiElement>().All(e => e.IsHidden() || e.IsCompletelyVisible());
        }
    }
}
