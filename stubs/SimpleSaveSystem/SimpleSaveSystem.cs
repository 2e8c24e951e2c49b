// Replacement of the maker's Gallenia.SimpleSaveSystem package, own code written from the kit's calls:
// one JSON file per save slot under Application.persistentDataPath, and a PlayerPrefs wrapper.
using System;
using System.IO;
using System.Text.Json;
using Gallenia.SimpleSaveSystem.Core.Save_Game_Data;
using UnityEngine;

namespace Gallenia.SimpleSaveSystem.Core.Save_Game_Data
{
    public class SaveGame
    {
        public TimeSpan timePlayed;
        public DateTime lastSaveDate;
    }
}

namespace Gallenia.SimpleSaveSystem.Core
{
    public interface ISaveService
    {
        /// <summary>Makes that slot's save the current one; an empty slot gets a new SaveGame.</summary>
        void Load(int slot);

        SaveGame GetSaveGame();
        bool Exists(int slot);
        void Delete(int slot);
    }

    public class JsonFileSaveService : ISaveService
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        private SaveGame _saveGame;

        public void Load(int slot)
        {
            _saveGame = Exists(slot) ? JsonSerializer.Deserialize<SaveGame>(File.ReadAllText(PathOf(slot)), Options) : new SaveGame();
        }

        public SaveGame GetSaveGame()
        {
            return _saveGame;
        }

        public bool Exists(int slot)
        {
            return File.Exists(PathOf(slot));
        }

        public void Delete(int slot)
        {
            File.Delete(PathOf(slot));
        }

        /// <summary>Writes the save into the slot and makes it the current one.</summary>
        public void Save(int slot, SaveGame saveGame)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(slot), JsonSerializer.Serialize(saveGame, Options));
            _saveGame = saveGame;
        }

        private static string PathOf(int slot)
        {
            return Path.Combine(Application.persistentDataPath, $"save-slot-{slot}.json");
        }
    }
}

namespace Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper
{
    public static class PlayerPrefsGeneric
    {
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
        public static int GetInt(string key) => PlayerPrefs.GetInt(key);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
        public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
        public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
        public static void Save() => PlayerPrefs.Save();
    }
}
