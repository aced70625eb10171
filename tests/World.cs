using System;
using System.IO;
using Example;
using Xunit;

// The plug-in loads once per process, so the tests share one host and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

public static class World
{
    public static readonly Host Host;

    // Runs before any member of World is first used, the table below included.
    static World()
    {
        Host = new(Path.Combine(Path.GetTempPath(), "SimpleElevatorsTests", Guid.NewGuid().ToString("N")));
        Host.StartWorld();
    }

    public static string ConfigFile => Host.Plugin.Config.ConfigFilePath;

    public static PieceTable HammerTable => ObjectDB.instance.GetItemPrefab("Hammer")!.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces!;
}
