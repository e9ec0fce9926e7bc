// Small replacement for the ServerSync library, which is not on these machines. It keeps what the
// plug-in gives it: its name and versions, the synced entries and the locking entry. Sending values
// to peers needs the game's server, which is not rebuilt, so nothing is sent.
using System.Collections.Generic;
using BepInEx.Configuration;

namespace ServerSync
{
    public abstract class OwnConfigEntryBase
    {
        public abstract ConfigEntryBase BaseConfig { get; }
        public bool SynchronizedConfig = true;
    }

    public class SyncedConfigEntry<T> : OwnConfigEntryBase
    {
        public readonly ConfigEntry<T> SourceConfig;

        public SyncedConfigEntry(ConfigEntry<T> sourceConfig) => SourceConfig = sourceConfig;

        public override ConfigEntryBase BaseConfig => SourceConfig;
    }

    public class ConfigSync
    {
        public readonly string Name;
        public string? DisplayName;
        public string? CurrentVersion;
        public string? MinimumRequiredVersion;

        public readonly List<OwnConfigEntryBase> allConfigs = new();
        public OwnConfigEntryBase? LockingConfig { get; private set; }

        public ConfigSync(string name) => Name = name;

        public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
        {
            if (allConfigs.Find(entry => entry.BaseConfig == configEntry) is SyncedConfigEntry<T> known)
                return known;
            SyncedConfigEntry<T> syncedEntry = new(configEntry);
            allConfigs.Add(syncedEntry);
            return syncedEntry;
        }

        /// <summary>The entry that locks every synced entry; it is synced itself.</summary>
        public SyncedConfigEntry<T> AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig)
        {
            SyncedConfigEntry<T> syncedEntry = AddConfigEntry(lockingConfig);
            LockingConfig = syncedEntry;
            return syncedEntry;
        }
    }
}
