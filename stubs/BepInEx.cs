// Stand-in for BepInEx, the plugin loader that the game runs the plugin in: only the members that the
// plugin and the example call. ConfigFile reads and writes its file for real, in BepInEx's layout.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin(string GUID, string Name, string Version) : Attribute
	{
		public string GUID { get; } = GUID;
		public string Name { get; } = Name;
		public string Version { get; } = Version;
	}

	public static class Paths
	{
		/// <summary>The folder of the plugins' config files; the host sets it before it loads a plugin.</summary>
		public static string ConfigPath { get; set; } = "";
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		public ConfigFile Config { get; }

		protected BaseUnityPlugin() => Config = new ConfigFile(Path.Combine(Paths.ConfigPath, GetType().GetCustomAttribute<BepInPlugin>()!.GUID + ".cfg"));
	}

	public static class ThreadingHelper
	{
		/// <summary>Runs the delegates handed to it one at a time.</summary>
		public static ISynchronizeInvoke SynchronizingObject { get; } = new OneAtATime();

		private class OneAtATime : ISynchronizeInvoke
		{
			private readonly object _gate = new();

			public bool InvokeRequired => true;

			public IAsyncResult BeginInvoke(Delegate method, object?[]? args) => Task.FromResult(Invoke(method, args));

			public object? EndInvoke(IAsyncResult result) => ((Task<object?>)result).Result;

			public object? Invoke(Delegate method, object?[]? args)
			{
				lock (_gate) return method.DynamicInvoke(args);
			}
		}
	}
}

namespace BepInEx.Bootstrap
{
	public static class Chainloader
	{
		public static GameObject ManagerObject { get; private set; } = null!;

		/// <summary>Creates each [BepInPlugin] class of the assembly on a new manager GameObject, which runs its Awake.</summary>
		public static void LoadPlugins(Assembly assembly)
		{
			ManagerObject = new GameObject("BepInEx_Manager");
			foreach (Type type in assembly.GetTypes().Where(type => type.IsDefined(typeof(BepInPlugin)) && type.IsSubclassOf(typeof(BaseUnityPlugin))))
				ManagerObject.AddComponent(type);
		}
	}
}

namespace BepInEx.Configuration
{
	public class ConfigDescription(string description, object? acceptableValues = null, params object[] tags)
	{
		public string Description { get; } = description;
		public object? AcceptableValues { get; } = acceptableValues;
		public object[] Tags { get; } = tags;
	}

	public abstract class ConfigEntryBase(string section, string key, Type settingType, object defaultValue, ConfigDescription description)
	{
		public string Section { get; } = section;
		public string Key { get; } = key;
		public Type SettingType { get; } = settingType;
		public object DefaultValue { get; } = defaultValue;
		public ConfigDescription Description { get; } = description;
		public abstract object BoxedValue { get; set; }
	}

	public class ConfigEntry<T>(string section, string key, T defaultValue, ConfigDescription description)
		: ConfigEntryBase(section, key, typeof(T), defaultValue!, description)
	{
		public T Value { get; set; } = defaultValue;

		public override object BoxedValue
		{
			get => Value!;
			set => Value = (T)value;
		}
	}

	/// <summary>
	/// One config file: "[section]" headers and "key = value" lines, each entry after its "## description",
	/// "# Setting type" and "# Default value" lines. Enums are written by name.
	/// </summary>
	public class ConfigFile
	{
		private readonly object _ioLock = new();
		private readonly List<ConfigEntryBase> _entries = [];

		public ConfigFile(string configPath) => ConfigFilePath = configPath;

		public string ConfigFilePath { get; }

		/// <summary>Binds an entry, taking the value already in the file where there is one, and saves the file.</summary>
		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
		{
			ConfigEntry<T> entry = new(section, key, defaultValue, configDescription);
			lock (_ioLock)
			{
				if (ReadFile().TryGetValue((section, key), out string? text)) entry.BoxedValue = Parse(text, typeof(T));
				_entries.Add(entry);
			}
			Save();
			return entry;
		}

		/// <summary>Sets each bound entry from the file; throws on a value that doesn't parse, leaving that entry as it was.</summary>
		public void Reload()
		{
			lock (_ioLock)
			{
				Dictionary<(string, string), string> values = ReadFile();
				foreach (ConfigEntryBase entry in _entries)
					if (values.TryGetValue((entry.Section, entry.Key), out string? text))
						entry.BoxedValue = Parse(text, entry.SettingType);
			}
		}

		public void Save()
		{
			StringBuilder file = new();
			lock (_ioLock)
			{
				foreach (IGrouping<string, ConfigEntryBase> section in _entries.GroupBy(entry => entry.Section).OrderBy(section => section.Key))
				{
					file.Append($"[{section.Key}]\n\n");
					foreach (ConfigEntryBase entry in section)
						file.Append($"## {entry.Description.Description}\n# Setting type: {entry.SettingType.Name}\n# Default value: {Write(entry.DefaultValue)}\n{entry.Key} = {Write(entry.BoxedValue)}\n\n");
				}
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ConfigFilePath))!);
				File.WriteAllText(ConfigFilePath, file.ToString());
			}
		}

		private Dictionary<(string, string), string> ReadFile()
		{
			Dictionary<(string, string), string> values = new();
			if (!File.Exists(ConfigFilePath)) return values;
			string section = "";
			foreach (string line in File.ReadAllLines(ConfigFilePath).Select(line => line.Trim()))
			{
				if (line.StartsWith('[') && line.EndsWith(']')) section = line[1..^1];
				else if (!line.StartsWith('#') && line.Split('=', 2) is [string key, string value]) values[(section, key.Trim())] = value.Trim();
			}
			return values;
		}

		private static object Parse(string text, Type type) => type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

		private static string Write(object value) => Convert.ToString(value, CultureInfo.InvariantCulture)!;
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource(string sourceName)
	{
		public string SourceName { get; } = sourceName;

		public void LogDebug(object data) => Log("Debug", data);
		public void LogWarning(object data) => Log("Warning", data);
		public void LogError(object data) => Log("Error", data);

		private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{SourceName}] {data}");
	}

	public static class Logger
	{
		public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
	}
}
