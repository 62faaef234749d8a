// Stand-in for the Windows Phone IsolatedStorageSettings: a dictionary that Save writes to
// IsolatedStore/settings.json under the app's base directory and that is read back on first use
// after a launch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings : Dictionary<string, object>
    {
        private static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "IsolatedStore", "settings.json");
        private static IsolatedStorageSettings _applicationSettings;

        public static IsolatedStorageSettings ApplicationSettings => _applicationSettings ??= Read();

        /// <summary>A new launch reads the file again on first use.</summary>
        internal static void Reload()
        {
            _applicationSettings = null;
        }

        /// <summary>Each value is stored with its type name, so it comes back as the same type.</summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            var entries = this.ToDictionary(e => e.Key, e => e.Value == null ? null
                : new[] { e.Value.GetType().AssemblyQualifiedName, JsonSerializer.Serialize(e.Value, e.Value.GetType()) });
            File.WriteAllText(FilePath, JsonSerializer.Serialize(entries));
        }

        private static IsolatedStorageSettings Read()
        {
            var settings = new IsolatedStorageSettings();
            if (File.Exists(FilePath))
            {
                foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                    settings[entry.Key] = entry.Value == null ? null : JsonSerializer.Deserialize(entry.Value[1], Type.GetType(entry.Value[0], true));
            }
            return settings;
        }
    }
}
