// Stand-in for the game's script host API: Script and ScriptSettings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GTA
{
    /// <summary>A script the host creates once and ticks every frame.</summary>
    public abstract class Script
    {
        public event EventHandler Tick;

        /// <summary>Pauses the script: here game time moves on by <paramref name="ms"/>.</summary>
        public static void Wait(int ms) => StandIn.World.GameTime += ms;

        internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>An ini file of [SECTION] lines and KEY = value lines.</summary>
    public class ScriptSettings
    {
        readonly string fileName;
        readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections =
            new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

        ScriptSettings(string fileName) { this.fileName = fileName; }

        public static ScriptSettings Load(string filename)
        {
            var settings = new ScriptSettings(filename);
            if (!File.Exists(filename))
                return settings;
            string section = "";
            foreach (string raw in File.ReadAllLines(filename))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (line.Contains("=") && !line.StartsWith(";") && !line.StartsWith("//"))
                {
                    int at = line.IndexOf('=');
                    settings.Set(section, line.Substring(0, at).Trim(), line.Substring(at + 1).Trim());
                }
            }
            return settings;
        }

        public bool Save()
        {
            var lines = new List<string>();
            foreach (var section in sections)
            {
                lines.Add("[" + section.Key + "]");
                lines.AddRange(section.Value.Select(pair => pair.Key + " = " + pair.Value));
                lines.Add("");
            }
            // An I/O failure throws from here, where the library's Save returns false.
            File.WriteAllLines(fileName, lines);
            return true;
        }

        public string GetValue(string section, string name, string defaultvalue = null)
        {
            var keys = Keys(section, false);
            int at = keys == null ? -1 : keys.FindIndex(pair => Same(pair.Key, name));
            return at < 0 ? defaultvalue : keys[at].Value;
        }

        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            string text = GetValue(section, name);
            if (text == null)
                return defaultvalue;
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }

        public void SetValue<T>(string section, string name, T value)
        {
            string text = value is IConvertible convertible
                ? convertible.ToString(CultureInfo.InvariantCulture)
                : TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
            Set(section, name, text);
        }

        void Set(string section, string name, string text)
        {
            var keys = Keys(section, true);
            int at = keys.FindIndex(pair => Same(pair.Key, name));
            if (at < 0)
                keys.Add(new KeyValuePair<string, string>(name, text));
            else
                keys[at] = new KeyValuePair<string, string>(keys[at].Key, text);
        }

        List<KeyValuePair<string, string>> Keys(string section, bool create)
        {
            section = section ?? "";
            foreach (var pair in sections)
                if (Same(pair.Key, section))
                    return pair.Value;
            if (!create)
                return null;
            var keys = new List<KeyValuePair<string, string>>();
            sections.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(section, keys));
            return keys;
        }

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
