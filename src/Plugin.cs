/*
 * This is the plugin entry point. On Awake it loads localization, binds the config entries and
 * registers them with ServerSync, sets up the prefabs, applies every Harmony patch in the
 * assembly, and starts watching the config file. Edits to the file on disk reload the config while
 * the game runs, and the config is saved when the plugin is destroyed.
 */
using BepInEx;
using HarmonyLib;
using System.IO;
using System.Reflection;
using ServerSync;
using BepInEx.Configuration;
using SimpleElevators.Functions;

namespace SimpleElevators
{
	[BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        private const string modGUID = "seltetor.SimpleElevators";
        public const string modName = "SimpleElevators";
        public const string modAuthor = "seltetor";
        public const string modVersion = "1.2.0";
        public const string modLink = "https://valheim.thunderstore.io/package/seltetor/SimpleElevators/";
		private static string configFileName = "seltetor.SimpleElevators.cfg";
		/// <summary>
		/// The watcher reacts to configFileName, while the reload handler checks that this exact
		/// path exists.
		/// </summary>
		private static string configFileFullPath = BepInEx.Paths.ConfigPath + System.IO.Path.DirectorySeparatorChar + configFileName;

		public static readonly BepInEx.Logging.ManualLogSource SELogger = BepInEx.Logging.Logger.CreateLogSource(modName);

        private static readonly Harmony _harmony = new(modGUID);
        private static readonly ConfigSync _configSync = new(modGUID) { DisplayName = modName, CurrentVersion = modVersion, MinimumRequiredVersion = modVersion, ModRequired = true };

        internal static ConfigFile _config = null!;
        private static ConfigEntry<Toggle> _serverConfigLocked = null!;
        public static ConfigEntry<Toggle> _enableTriggers = null!;
        public static ConfigEntry<float> _platformSpeed = null!;

        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedConfig = true)
		{
			// Adds a synced or not-synced note to the user-facing description, keeping its range
			// and tags, then binds the entry and registers it with ConfigSync.
			ConfigDescription extendedDescription = new ConfigDescription(description.Description + (synchronizedConfig ? " [Synced with Server]" : " [Not Synced with Server]"), description.AcceptableValues, description.Tags);
			ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

			SyncedConfigEntry<T> syncedConfigEntry = _configSync.AddConfigEntry(configEntry);
			syncedConfigEntry.SynchronizedConfig = synchronizedConfig;

			return configEntry;
		}

        private void ConfigWatcher()
        {
            FileSystemWatcher fileSystemWatcher = new FileSystemWatcher(BepInEx.Paths.ConfigPath, configFileName);
            fileSystemWatcher.Changed += new FileSystemEventHandler(OnConfigChanged);
            fileSystemWatcher.Created += new FileSystemEventHandler(OnConfigChanged);
            fileSystemWatcher.Renamed += new RenamedEventHandler(OnConfigChanged);
            fileSystemWatcher.IncludeSubdirectories = true;
            // Watcher events arrive off the main thread, so routing them through BepInEx's
            // synchronizing object makes Config.Reload run on the main thread.
            fileSystemWatcher.SynchronizingObject = BepInEx.ThreadingHelper.SynchronizingObject;
            fileSystemWatcher.EnableRaisingEvents = true;
        }

        private void OnConfigChanged(object sender, FileSystemEventArgs e)
        {
            // A rename can move the file away, and without the file there is nothing to reload, so
            // the handler returns.
            if (!System.IO.File.Exists(configFileFullPath)) return;
            try
            {
                Logging.LogDebug("OnConfigChanged called..");
                Config.Reload();
            }
            catch
            {
                Logging.LogError($"There was an issue loading your {configFileName}");
                Logging.LogError("Please check your config entries for spelling and format!");
            }
        }

        public void Awake()
        {
            // Handed on for the pieces' costs, which are bound when the game's item database wakes.
            _config = Config;
            LocalizationManager.Localizer.Load();

            _serverConfigLocked = config<Toggle>("1- ServerSync", "Lock Configuration", Toggle.On, new ConfigDescription("If On, the configuration is locked and can be changed by server admins only."));
            // Registering this entry as the lock lets ServerSync decide whether clients may change
            // the synced values.
            _configSync.AddLockingConfigEntry(_serverConfigLocked);

            _enableTriggers = config("2- General", "Automatic Triggers", Toggle.On, new ConfigDescription("If On, platforms will move automatically when player step on it."));
            // The range limits the speed to 1 through 5. The default of 2 moves a platform two
            // units per second, and the elevator setups read it whenever they build an Elevator.
            _platformSpeed = config("2- General", "Platform Speed", 2f, new ConfigDescription("Elevator platforms speed when moving.", new AcceptableValueRange<float>(1f, 5f)));
            
            // The entries are bound before this line because the static fields start out null and
            // the elevator setups read _platformSpeed.
            SetupPrefabs.Init();
            _harmony.PatchAll(Assembly.GetExecutingAssembly());
            ConfigWatcher();
        }

        private void OnDestroy()
		{
			Config.Save();
		}
    }

    public enum Toggle
    {
        Off = 0,
        On = 1
    }
}
