/*
 * Menu action that opens the serialized link with the platform's default URL handler.
 */
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class DiscordMenuAction : MonoBehaviour, IMenuAction
    {
        [SerializeField] private string discordUrl = "https://discord.gg/ExampleInvite";

        public void Execute()
        {
            Application.OpenURL(discordUrl);
        }
    }
}
