// Small replacement for the ServerSync library: it keeps the lock entry and the entries with their
// SynchronizedConfig. Their values would come from the game's server, which is not rebuilt here, so the
// local config file stays the source of truth.
using BepInEx.Configuration;

namespace ServerSync
{
	public class OwnConfigEntryBase(ConfigEntryBase baseConfig)
	{
		public readonly ConfigEntryBase BaseConfig = baseConfig;
		public bool SynchronizedConfig = true;
	}

	public class SyncedConfigEntry<T>(ConfigEntry<T> sourceConfig) : OwnConfigEntryBase(sourceConfig);

	public class ConfigSync(string name)
	{
		public readonly string Name = name;
		public string? DisplayName;
		public string? CurrentVersion;
		public string? MinimumRequiredVersion;
		public ConfigEntryBase? LockingConfig { get; private set; }
		public readonly List<OwnConfigEntryBase> allConfigs = [];

		public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) where T : IConvertible => LockingConfig = lockingConfig;

		public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
		{
			SyncedConfigEntry<T> syncedEntry = new(configEntry);
			allConfigs.Add(syncedEntry);
			return syncedEntry;
		}
	}
}
