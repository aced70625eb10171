// Stand-in for ServerSync: no game server runs here, so it only keeps the entries that it is given.
using BepInEx.Configuration;

namespace ServerSync;

public class ConfigSync
{
    public ConfigSync(string name) { Name = name; }

    public string Name { get; }
    public string? DisplayName { get; set; }
    public string? CurrentVersion { get; set; }
    public string? MinimumRequiredVersion { get; set; }
    public bool ModRequired { get; set; }
    public ConfigEntryBase? LockingConfig { get; private set; }

    public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry) => new(configEntry);

    public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) { LockingConfig = lockingConfig; }
}

public class SyncedConfigEntry<T>
{
    public SyncedConfigEntry(ConfigEntry<T> sourceConfig) { SourceConfig = sourceConfig; }

    public ConfigEntry<T> SourceConfig { get; }
    public bool SynchronizedConfig { get; set; } = true;
}
