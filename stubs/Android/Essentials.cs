// Stands in for Xamarin.Essentials' Android part (its served package is a reference assembly that throws): platform
// hooks, the app's package name, and Preferences kept in a JSON file (setting ANDROID_PREFERENCES, default
// ~/.selrotra-android/prefs.json).
using System.IO;
using System.Text.Json.Nodes;
using Android.Content.PM;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// This stub does nothing; Xamarin.Essentials keeps the activity here and follows its
        /// lifecycle, so later calls can reach the current activity.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
        }

        /// <summary>Completes Essentials' own permission requests; the app makes none, so there is nothing to complete.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public static class AppInfo
    {
        public static string PackageName
        {
            get { return Android.App.Application.Context.PackageName; }
        }
    }

    public static class Preferences
    {
        private static readonly object sync = new object();
        private static JsonObject values;

        public static string Get(string key, string defaultValue)
        {
            return Read(key, defaultValue);
        }

        public static int Get(string key, int defaultValue)
        {
            return Read(key, defaultValue);
        }

        public static bool Get(string key, bool defaultValue)
        {
            return Read(key, defaultValue);
        }

        public static void Set(string key, string value)
        {
            Write(key, value);
        }

        public static void Set(string key, int value)
        {
            Write(key, value);
        }

        public static void Set(string key, bool value)
        {
            Write(key, value);
        }

        private static T Read<T>(string key, T defaultValue)
        {
            lock (sync)
            {
                JsonNode node = Load()[key];
                return node != null ? node.GetValue<T>() : defaultValue;
            }
        }

        private static void Write(string key, JsonNode value)
        {
            lock (sync)
            {
                Load()[key] = value;
                string path = Android.App.Application.PreferencesPath;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, values.ToJsonString());
            }
        }

        /// <summary>
        /// The file is read only on first use and kept in memory after that, so later edits to it
        /// go unseen; a missing file gives an empty set, where Xamarin.Essentials uses Android's
        /// SharedPreferences.
        /// </summary>
        private static JsonObject Load()
        {
            if (values == null)
            {
                string path = Android.App.Application.PreferencesPath;
                values = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
            }
            return values;
        }
    }
}
