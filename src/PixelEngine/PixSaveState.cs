using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PixelEngine
{
    /// <summary>
    /// The saved progress: string values by key, kept in memory and written to an XML file by Save.
    /// A key that is present counts as a flag whatever its value.
    /// </summary>
    public static class PixSaveState
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// The save file, by default in the user's local data folder under the game's name.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            Assembly.GetEntryAssembly().GetName().Name, "SaveState.xml");

        /// <summary>
        /// Replaces the values in memory with those in the file; with no file there are none.
        /// </summary>
        public static void Load()
        {
            values.Clear();
            if (File.Exists(FilePath))
            {
                foreach (XElement entry in XDocument.Load(FilePath).Root.Elements("Entry"))
                    values[(string)entry.Attribute("Key")] = entry.Value;
            }
        }

        /// <summary>
        /// Writes every value to the file.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            new XDocument(new XElement("SaveState", values.Select(pair =>
                new XElement("Entry", new XAttribute("Key", pair.Key), pair.Value)))).Save(FilePath);
        }

        /// <summary>
        /// True when the key has a value.
        /// </summary>
        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        /// <summary>
        /// Removes the key and its value.
        /// </summary>
        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        /// <summary>
        /// Stores a bool under the key.
        /// </summary>
        public static void SetBool(string key, bool value)
        {
            values[key] = value.ToString();
        }

        /// <summary>
        /// Stores an int under the key.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        /// <summary>
        /// Stores a string under the key.
        /// </summary>
        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// Sets value and returns true when the key holds a bool; otherwise value keeps what the
        /// caller gave it.
        /// </summary>
        public static bool TryGetBool(string key, ref bool value)
        {
            if (values.TryGetValue(key, out string text) && bool.TryParse(text, out bool result))
            {
                value = result;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets value and returns true when the key holds an int; otherwise value keeps what the
        /// caller gave it.
        /// </summary>
        public static bool TryGetInt(string key, ref int value)
        {
            if (values.TryGetValue(key, out string text) && int.TryParse(text, out int result))
            {
                value = result;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets value and returns true when the key is present; otherwise value keeps what the
        /// caller gave it.
        /// </summary>
        public static bool TryGetString(string key, ref string value)
        {
            if (!values.TryGetValue(key, out string text))
                return false;
            value = text;
            return true;
        }
    }
}
