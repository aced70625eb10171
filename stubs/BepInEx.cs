// Stand-in for the BepInEx mod loader (BepInEx, BepInEx.Configuration, BepInEx.Logging): a plain
// replacement with only the members that the plug-in calls; its config file is read and written for real.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; }

        public string GUID { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, GetType().GetCustomAttribute<BepInPlugin>()!.GUID + ".cfg"));
        }

        public ConfigFile Config { get; }
    }

    public static class Paths
    {
        /// <summary>
        /// Settable and defaulting to a folder under the working directory in this stub, while in
        /// BepInEx plug-ins cannot set it and the loader fills it from its own folder.
        /// </summary>
        public static string ConfigPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
    }

    /// <summary>
    /// Queues work from other threads onto the engine's frame.
    /// </summary>
    public sealed class ThreadingHelper : ISynchronizeInvoke
    {
        private static readonly ConcurrentQueue<Task<object?>> _queue = new();

        public static ISynchronizeInvoke SynchronizingObject { get; } = new ThreadingHelper();

        /// <summary>
        /// Always true in this stub; BepInEx's ThreadingHelper answers by comparing the calling
        /// thread with Unity's main thread.
        /// </summary>
        public bool InvokeRequired => true;

        public IAsyncResult BeginInvoke(Delegate method, object?[]? args)
        {
            Task<object?> work = new(() => method.DynamicInvoke(args));
            _queue.Enqueue(work);
            return work;
        }

        public object? EndInvoke(IAsyncResult result) => ((Task<object?>)result).Result;

        public object? Invoke(Delegate method, object?[]? args) => method.DynamicInvoke(args);

        internal static void RunQueued()
        {
            while (_queue.TryDequeue(out Task<object?>? work)) work.RunSynchronously();
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
    }

    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) { SourceName = sourceName; }

        public string SourceName { get; }

        public void LogDebug(object data) => Log("Debug", data);
        public void LogInfo(object data) => Log("Info", data);
        public void LogWarning(object data) => Log("Warning", data);
        public void LogError(object data) => Log("Error", data);

        private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{SourceName,10}] {data}");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// Sections of "Key = value" lines, each entry under its description.
    /// </summary>
    public class ConfigFile
    {
        private readonly List<ConfigEntryBase> _entries = new();

        public ConfigFile(string configPath) { ConfigFilePath = configPath; }

        public string ConfigFilePath { get; }

        /// <summary>
        /// Gives the value already in the file, else the default, then writes the file. Binding a
        /// bound key again gives the same entry.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            // A key already bound with another type falls through and is bound a second time here,
            // whereas BepInEx throws on it.
            if (_entries.Find(e => e.Section == section && e.Key == key) is ConfigEntry<T> bound) return bound;
            ConfigEntry<T> entry = new(section, key, defaultValue, configDescription);
            _entries.Add(entry);
            if (Read().TryGetValue((section, key), out string? value)) entry.SetSerializedValue(value);
            Save();
            return entry;
        }

        /// <summary>
        /// Reads the file again into the bound entries; throws on a value that cannot be read.
        /// </summary>
        public void Reload()
        {
            Dictionary<(string, string), string> values = Read();
            foreach (ConfigEntryBase entry in _entries)
            {
                if (values.TryGetValue((entry.Section, entry.Key), out string? value)) entry.SetSerializedValue(value);
            }
        }

        public void Save()
        {
            StringBuilder text = new();
            foreach (IGrouping<string, ConfigEntryBase> section in _entries.GroupBy(e => e.Section))
            {
                text.AppendLine($"[{section.Key}]").AppendLine();
                foreach (ConfigEntryBase entry in section)
                {
                    text.AppendLine($"## {entry.Description.Description}").AppendLine($"{entry.Key} = {entry.GetSerializedValue()}").AppendLine();
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath)!);
            File.WriteAllText(ConfigFilePath, text.ToString());
        }

        private Dictionary<(string, string), string> Read()
        {
            Dictionary<(string, string), string> values = new();
            if (!File.Exists(ConfigFilePath)) return values;
            string section = "";
            foreach (string line in File.ReadAllLines(ConfigFilePath).Select(l => l.Trim()))
            {
                if (line.StartsWith('[') && line.EndsWith(']')) section = line[1..^1];
                else if (!line.StartsWith('#') && line.IndexOf('=') is int i and > 0) values[(section, line[..i].Trim())] = line[(i + 1)..].Trim();
            }
            return values;
        }
    }

    public abstract class ConfigEntryBase
    {
        protected ConfigEntryBase(string section, string key, ConfigDescription description)
        {
            Section = section;
            Key = key;
            Description = description;
        }

        public string Section { get; }
        public string Key { get; }
        public ConfigDescription Description { get; }

        public abstract string GetSerializedValue();
        public abstract void SetSerializedValue(string value);
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        private T _value = default!;

        public ConfigEntry(string section, string key, T defaultValue, ConfigDescription description) : base(section, key, description)
        {
            Value = defaultValue;
        }

        /// <summary>
        /// Kept within the description's acceptable values.
        /// </summary>
        public T Value
        {
            get => _value;
            // Setting a value here neither raises a change event nor saves the file, unlike
            // BepInEx, which does both when saving on set is on.
            set => _value = (T)(Description.AcceptableValues?.Clamp(value!) ?? value!);
        }

        public override string GetSerializedValue() => Convert.ToString(_value, CultureInfo.InvariantCulture)!;

        /// <summary>
        /// A value that cannot be parsed throws here, whereas BepInEx logs a warning and keeps the
        /// current value.
        /// </summary>
        public override void SetSerializedValue(string value) =>
            Value = (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), value) : Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture));
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase? acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
            Tags = tags;
        }

        public string Description { get; }
        public AcceptableValueBase? AcceptableValues { get; }
        public object[] Tags { get; }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public AcceptableValueRange(T minValue, T maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MinValue { get; }
        public T MaxValue { get; }

        public override object Clamp(object value) => MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;
    }
}
