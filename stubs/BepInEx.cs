// Stand-in for the BepInEx mod loader's API, which is not on these machines: the plug-in attribute,
// the plug-in base class with its config file, the config folder, the log source and the main-thread
// helper, with the members that the plug-in calls. The config file is written and read for real.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            BepInPlugin metadata = GetType().GetCustomAttribute<BepInPlugin>()!;
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"));
        }

        public ConfigFile Config { get; }
    }

    public static class Paths
    {
        /// <summary>BepInEx/config under the game's folder, which here is the running program's.</summary>
        public static string ConfigPath { get; } =
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "BepInEx", "config")).FullName;
    }

    public static class ThreadingHelper
    {
        /// <summary>No Unity main loop runs here, so each call runs at once on the caller's thread.</summary>
        public static ISynchronizeInvoke SynchronizingObject { get; } = new ImmediateInvoker();

        private class ImmediateInvoker : ISynchronizeInvoke
        {
            public bool InvokeRequired => false;

            public IAsyncResult BeginInvoke(Delegate method, object?[]? args) =>
                Task.FromResult(method.DynamicInvoke(args));

            public object? EndInvoke(IAsyncResult result) => ((Task<object?>)result).Result;

            public object? Invoke(Delegate method, object?[]? args) => method.DynamicInvoke(args);
        }
    }
}

namespace BepInEx.Configuration
{
    public abstract class AcceptableValueBase
    {
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase? acceptableValues = null,
            params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
            Tags = tags;
        }

        public string Description { get; }
        /// <summary>
        /// In this stub the acceptable values are stored but never used, so a value that is set or
        /// read from the file is not limited by them, unlike BepInEx, which clamps each value it
        /// sets to them.
        /// </summary>
        public AcceptableValueBase? AcceptableValues { get; }
        public object[] Tags { get; }
    }

    public abstract class ConfigEntryBase
    {
        internal ConfigEntryBase(string section, string key, ConfigDescription description)
        {
            Section = section;
            Key = key;
            Description = description;
        }

        internal string Section { get; }
        internal string Key { get; }
        internal ConfigDescription Description { get; }
        internal abstract string SerializedValue { get; set; }
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        internal ConfigEntry(string section, string key, T value, ConfigDescription description)
            : base(section, key, description) => Value = value;

        public T Value { get; set; }

        /// <summary>Enums are kept by name; other values in the invariant culture.</summary>
        internal override string SerializedValue
        {
            get => Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";
            set
            {
                if (typeof(T).IsEnum)
                {
                    object parsed = Enum.Parse(typeof(T), value.Trim(), true);
                    if (!Enum.IsDefined(typeof(T), parsed))
                        throw new FormatException($"{value} is not a value of {typeof(T).Name}");
                    Value = (T)parsed;
                }
                else
                {
                    Value = (T)Convert.ChangeType(value.Trim(), typeof(T), CultureInfo.InvariantCulture);
                }
            }
        }
    }

    /// <summary>
    /// The file holds <c>[section]</c> headers, <c>## description</c> lines and <c>key = value</c> lines.
    /// </summary>
    public class ConfigFile
    {
        private readonly List<ConfigEntryBase> _entries = new();
        private readonly string _path;

        public ConfigFile(string path) => _path = path;

        /// <summary>
        /// Binding the same section and key a second time adds a second entry in this stub, unlike
        /// BepInEx, which returns the entry already bound.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
        {
            ConfigEntry<T> entry = new(section, key, defaultValue, description);
            if (ReadFile().TryGetValue((section, key), out string? text))
            {
                try
                {
                    entry.SerializedValue = text;
                }
                catch (Exception e) when (e is FormatException or ArgumentException)
                {
                    // A value that doesn't parse leaves the default in place.
                }
            }

            _entries.Add(entry);
            Save();
            return entry;
        }

        public void Save()
        {
            using StreamWriter writer = new(_path);
            // Each saved setting gets only its description line, unlike BepInEx, which also writes
            // lines giving the setting's type and default value.
            foreach (IGrouping<string, ConfigEntryBase> section in _entries.GroupBy(e => e.Section))
            {
                writer.WriteLine($"[{section.Key}]");
                writer.WriteLine();
                foreach (ConfigEntryBase entry in section)
                {
                    writer.WriteLine($"## {entry.Description.Description}");
                    writer.WriteLine($"{entry.Key} = {entry.SerializedValue}");
                    writer.WriteLine();
                }
            }
        }

        /// <summary>Sets each bound entry that the file names; throws where a value doesn't parse.</summary>
        public void Reload()
        {
            // Here a value that fails to parse throws out of Reload and leaves the later entries
            // unread, unlike BepInEx, which logs a warning and keeps that entry's old value.
            Dictionary<(string, string), string> values = ReadFile();
            foreach (ConfigEntryBase entry in _entries)
            {
                if (values.TryGetValue((entry.Section, entry.Key), out string? text))
                    entry.SerializedValue = text;
            }
        }

        private Dictionary<(string, string), string> ReadFile()
        {
            Dictionary<(string, string), string> values = new();
            if (!File.Exists(_path)) return values;
            string section = "";
            foreach (string rawLine in File.ReadAllLines(_path))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line[1..^1];
                else if (!line.StartsWith("#") && line.IndexOf('=') is var equals and > 0)
                    values[(section, line[..equals].Trim())] = line[(equals + 1)..].Trim();
            }

            return values;
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
    }

    /// <summary>Prints <c>[Level  :Source] text</c> lines to the console.</summary>
    public class ManualLogSource
    {
        private readonly string _sourceName;

        public ManualLogSource(string sourceName) => _sourceName = sourceName;

        public void LogDebug(object data) => Console.WriteLine($"[{"Debug",-7}:{_sourceName}] {data}");

        public void LogError(object data) => Console.WriteLine($"[{"Error",-7}:{_sourceName}] {data}");
    }
}
