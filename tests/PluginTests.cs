/*
 * Checks the plugin's three config entries as written to the shared config file, and how the
 * plugin reacts when that file changes while frames run. The second test swaps Console.Out to
 * capture log lines. Its finally block restores the writer, the file and the loaded values, so
 * later tests start from the defaults.
 */
using System;
using System.IO;
using SimpleElevators;
using Xunit;

namespace Tests;

public class PluginTests
{
    [Fact]
    public void Start_BindsTheThreeSettingsWithTheirTags()
    {
        string text = File.ReadAllText(World.ConfigFile);

        // The section order and the synced tag on each description are part of what is matched.
        Assert.Matches(@"\[1- ServerSync\]\s+## .+ \[Synced with Server\]\s+Lock Configuration = On", text);
        Assert.Matches(@"\[2- General\]\s+## .+ \[Synced with Server\]\s+Automatic Triggers = On\s+## .+ \[Synced with Server\]\s+Platform Speed = 2\s", text);
        try
        {
            Plugin._platformSpeed.Value = 9f;
            // Setting 9 reads back as 5, so the test expects the speed to be held to an upper
            // bound.
            Assert.Equal(5f, Plugin._platformSpeed.Value);
        }
        finally
        {
            Plugin._platformSpeed.Value = 2f;
        }
    }

    [Fact]
    public void SettingsReload_OnAChangedFile_LogsAnUnreadableValue_AndSavesOnDestroy()
    {
        string original = File.ReadAllText(World.ConfigFile);
        TextWriter console = Console.Out;
        StringWriter log = new();
        try
        {
            File.WriteAllText(World.ConfigFile, original.Replace("Platform Speed = 2", "Platform Speed = 4"));
            // An edited file is picked up while frames run, without an explicit Reload call.
            Assert.True(World.Host.RunFrames(() => Plugin._platformSpeed.Value == 4f));

            Console.SetOut(log);
            // A non-numeric speed must produce the two error lines checked below.
            File.WriteAllText(World.ConfigFile, original.Replace("Platform Speed = 2", "Platform Speed = fast"));
            Assert.True(World.Host.RunFrames(() => log.ToString().Contains("Please check")));
            Assert.Contains("[Error  :SimpleElevators] There was an issue loading your seltetor.SimpleElevators.cfg", log.ToString());
            Assert.Contains("[Error  :SimpleElevators] Please check your config entries for spelling and format!", log.ToString());

            Plugin._platformSpeed.Value = 3f;
            // Destroying the plugin must write the in-memory value 3 back to the file.
            UnityEngine.Object.Destroy(World.Host.Plugin);
            Assert.Contains("Platform Speed = 3", File.ReadAllText(World.ConfigFile));
        }
        finally
        {
            Console.SetOut(console);
            File.WriteAllText(World.ConfigFile, original);
            World.Host.Plugin.Config.Reload();
        }
    }
}
