using System;
using System.Threading;
using BepInEx;
using SimpleElevators;
using UnityEngine;

namespace Example;

/// <summary>
/// The host's part: a small game world, the plug-in loaded as the mod loader does, and frames.
/// </summary>
public class Host
{
    public readonly Plugin Plugin;
    private readonly GameObject[] _items;

    public Host(string? configPath = null)
    {
        if (configPath != null) Paths.ConfigPath = configPath;
        Localization.instance.AddWord("KEY_Use", "E");
        Localization.instance.AddWord("piece_use", "Use");

        // The item prefabs outlive the worlds, as the game's do; the Hammer carries its build table.
        GameObject hammer = new("Hammer");
        hammer.AddComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces = new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
        _items = new[] { new GameObject("Wood"), new GameObject("Copper"), new GameObject("Iron"), new GameObject("BlackMarble"), new GameObject("SurtlingCore"), hammer };
        foreach (GameObject item in _items[..^1]) item.AddComponent<ItemDrop>();

        Plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
    }

    /// <summary>
    /// Wakes the scene, then the item database, as the game does when a world starts.
    /// </summary>
    public void StartWorld()
    {
        GameObject workbench = new("piece_workbench");
        workbench.AddComponent<CraftingStation>();
        Wake<ZNetScene>("_NetScene", scene => scene.m_prefabs.Add(workbench));
        Wake<ObjectDB>("_ObjectDB", objectDB => objectDB.m_items.AddRange(_items));
    }

    private static void Wake<T>(string name, Action<T> fill) where T : MonoBehaviour
    {
        GameObject gameObject = new(name);
        gameObject.SetActive(false);
        fill(gameObject.AddComponent<T>());
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Places a copy of the scene's prefab and runs its first frame.
    /// </summary>
    public GameObject Place(string pieceName)
    {
        GameObject placed = UnityEngine.Object.Instantiate(ZNetScene.instance.GetPrefab(pieceName)!);
        RunFrames(() => true);
        return placed;
    }

    /// <summary>
    /// Lands a body with a Rigidbody on the platform and in its trigger.
    /// </summary>
    public static GameObject Land(Transform platform)
    {
        GameObject body = new("body");
        body.AddComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        body.transform.position = platform.position;
        platform.gameObject.SendMessage("OnCollisionEnter", new Collision(body));
        platform.gameObject.SendMessage("OnTriggerEnter", body.AddComponent<Collider>());
        return body;
    }

    /// <summary>
    /// Runs frames of 1/60 s until done, at most for the given number; false when it never was.
    /// </summary>
    public bool RunFrames(Func<bool> done, int frames = 2000)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame(1f / 60f);
            if (done()) return true;
            // Gives the config file's watcher time to hand its events to the frame.
            Thread.Sleep(1);
        }
        return false;
    }
}
