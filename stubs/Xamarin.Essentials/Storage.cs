// Stand-in for Xamarin.Essentials Preferences and SecureStorage: JSON files under ~/.cytarex, so values survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    class FileStore
    {
        readonly string name;

        public FileStore(string name) => this.name = name;

        string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cytarex", name);

        Dictionary<string, JToken> Load() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JToken>();

        void Save(Dictionary<string, JToken> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        public T Get<T>(string key, T defaultValue) => Load().TryGetValue(key, out var value) ? value.ToObject<T>() : defaultValue;

        public void Set<T>(string key, T value)
        {
            var values = Load();
            values[key] = JToken.FromObject(value);
            Save(values);
        }

        public bool Remove(string key)
        {
            var values = Load();
            var removed = values.Remove(key);
            Save(values);
            return removed;
        }

        public void Clear() => Save(new Dictionary<string, JToken>());
    }

    public static class Preferences
    {
        static readonly FileStore store = new FileStore("preferences.json");

        public static int Get(string key, int defaultValue) => store.Get(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => store.Get(key, defaultValue);

        public static string Get(string key, string defaultValue) => store.Get(key, defaultValue);

        public static void Set(string key, int value) => store.Set(key, value);

        public static void Set(string key, bool value) => store.Set(key, value);

        /// <summary>
        /// Setting a string is internal here, unlike Xamarin.Essentials, where Preferences.Set for
        /// strings is public.
        /// </summary>
        internal static void Set(string key, string value) => store.Set(key, value);
    }

    /// <summary>
    /// Values go as plain JSON text into securestorage.json, unlike Xamarin.Essentials, which
    /// encrypts them with the platform's key store.
    /// </summary>
    public static class SecureStorage
    {
        static readonly FileStore store = new FileStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(store.Get<string>(key, null));

        public static Task SetAsync(string key, string value)
        {
            store.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => store.Remove(key);

        public static void RemoveAll() => store.Clear();
    }
}
