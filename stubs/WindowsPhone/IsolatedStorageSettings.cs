// Stand-in of the phone's IsolatedStorageSettings: the app's one key-value store, kept in a file
// beside the program, read at first use and written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Settings are kept as a tab-separated text file in the program's own folder, whereas the
        /// phone keeps them in the app's isolated storage.
        /// </summary>
        private static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "ApplicationSettings.txt");

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = Read()); }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public ICollection<string> Keys { get { return values.Keys; } }

        public int Count { get { return values.Count; } }

        public bool Contains(string key) { return values.ContainsKey(key); }

        public void Clear() { values.Clear(); }

        /// <summary>One line a value: key, type, value in invariant text (dates round-trip).</summary>
        public void Save()
        {
            File.WriteAllLines(FilePath, values.Where(v => v.Value != null).Select(v => v.Key + "\t" + v.Value.GetType().FullName + "\t" +
                (v.Value is DateTime ? ((DateTime)v.Value).ToString("o") : Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
        }

        private static IsolatedStorageSettings Read()
        {
            var settings = new IsolatedStorageSettings();
            if (File.Exists(FilePath))
                foreach (string[] line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                    settings.values[line[0]] = line[1] == typeof(DateTime).FullName
                        ? DateTime.Parse(line[2], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                        : Convert.ChangeType(line[2], Type.GetType(line[1]), CultureInfo.InvariantCulture);
            return settings;
        }
    }
}
