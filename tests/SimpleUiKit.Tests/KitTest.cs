/*
 * Base for xUnit tests that run the example program against a scripted host with its own temporary
 * data folder. The constructor sets the data-path variable before restarting, so the program reads
 * that folder; Dispose resets the host and deletes it. Helpers feed input actions, advance time,
 * and read text, dimness and log lines. Parallel runs are disabled because all tests share static
 * host and input state.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using Gallenia.SimpleInput;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SimpleUiKit.Tests
{
    /// <summary>Each test starts the example on a clean engine stand-in with its own data folder.</summary>
    public abstract class KitTest : IDisposable
    {
        /// <summary>
        /// Format "N" gives 32 hex digits without hyphens, so each test instance gets a distinct
        /// folder name.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "kit-test-" + Guid.NewGuid().ToString("N"));

        protected KitTest()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, _dataPath);
            Host.Echo = false;
            Restart();
        }

        public void Dispose()
        {
            Host.Reset();
            Directory.Delete(_dataPath, true);
        }

        /// <summary>A new start of the program: the same data folder, everything else fresh.</summary>
        protected static void Restart()
        {
            Host.Reset();
            ExampleScenes.Start();
            Host.RunSeconds(0.1f);
        }

        /// <summary>Presses an action for one frame, then lets the animations it starts end.</summary>
        protected static void Press(string action, float settle = 0.6f, InputType type = InputType.KeyboardAndMouse)
        {
            ExampleScenes.Input.Press(action, type);
            // Keeping the action down for exactly one frame lets it register as a press before
            // release.
            Host.RunFrame();
            ExampleScenes.Input.Release(action);
            Host.RunSeconds(settle);
        }

        protected static void Hold(string action, float seconds)
        {
            ExampleScenes.Input.Press(action);
            Host.RunSeconds(seconds);
            ExampleScenes.Input.Release(action);
        }

        protected static T Get<T>() where T : class
        {
            // Passing true includes inactive objects; First throws if none exist.
            return Object.FindObjectsOfType<T>(true).First();
        }

        protected static string Text(string name)
        {
            return Host.Find(name).GetComponent<TMP_Text>().text;
        }

        protected static bool IsDim(string name)
        {
            // Any alpha below 1, even 0.99, counts as dim.
            return Host.Find(name).GetComponent<TMP_Text>().color.a < 1f;
        }

        protected static void AssertLogged(string line)
        {
            Assert.Contains(line, Host.TakeLog());
        }
    }
}
