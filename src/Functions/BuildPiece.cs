using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

namespace SimpleElevators.Functions;

/// <summary>
/// A build piece from an asset bundle; when the game's item database wakes, its Piece gets its costs,
/// crafting station and category, and it joins the Hammer's build table.
/// </summary>
[PublicAPI, HarmonyPatch]
public class BuildPiece
{
    private static readonly List<BuildPiece> _registeredPieces = new();

    public readonly GameObject Prefab;
    public readonly CraftingStationList Crafting = new();
    public readonly BuildPieceCategory Category = new();
    public readonly RequiredResourcesList RequiredItems = new();
    public SpecialProperties SpecialProperties;
    public readonly List<Conversion> Conversions = new();

    public BuildPiece(AssetBundle bundle, string prefabName)
    {
        Prefab = PiecePrefabManager.RegisterPrefab(bundle, prefabName);
        _registeredPieces.Add(this);
    }

    [HarmonyPatch(typeof(ObjectDB), "Awake"), HarmonyPostfix]
    private static void Patch_ObjectDBAwake(ObjectDB __instance)
    {
        PieceTable hammerTable = __instance.GetItemPrefab("Hammer")!.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces!;
        foreach (BuildPiece buildPiece in _registeredPieces)
        {
            buildPiece.Register(__instance, hammerTable);
        }
    }

    private void Register(ObjectDB objectDB, PieceTable hammerTable)
    {
        Piece piece = Prefab.GetComponent<Piece>();

        string costs = string.Join(", ", RequiredItems.Requirements.Select(r => $"{r.itemName}:{r.amount}:{r.recover}"));
        // The code's costs are the default; the value in the config file is what the piece gets.
        if (!SpecialProperties.NoConfig)
        {
            costs = Plugin._config.Bind(Prefab.name, "Crafting Costs", costs, new ConfigDescription($"Item costs of {Prefab.name}, as item:amount:recover, separated by commas.")).Value;
        }
        List<Piece.Requirement> resources = new();
        foreach (string[] cost in costs.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(c => c.Split(':')))
        {
            ItemDrop? item = objectDB.GetItemPrefab(cost[0])?.GetComponent<ItemDrop>();
            if (item == null)
            {
                Logging.LogWarning($"{Prefab.name}: the item {cost[0]} is not in the game, so it is left out of the costs.");
                continue;
            }
            resources.Add(new Piece.Requirement { m_resItem = item, m_amount = int.Parse(cost[1]), m_recover = bool.Parse(cost[2]) });
        }
        piece.m_resources = resources.ToArray();

        foreach (CraftingStationConfig station in Crafting.Stations)
        {
            string stationName = station.Table == CraftingTable.Custom
                ? station.custom!
                : typeof(CraftingTable).GetField(station.Table.ToString())!.GetCustomAttribute<InternalName>()!.internalName;
            piece.m_craftingStation = ZNetScene.instance.GetPrefab(stationName)?.GetComponent<CraftingStation>();
        }

        // The item database wakes with every world, while the Hammer keeps its table, so each
        // category and piece joins it once.
        piece.m_category = Category.custom;
        if (!hammerTable.m_categories.Contains(piece.m_category)) hammerTable.m_categories.Add(piece.m_category);
        if (!hammerTable.m_pieces.Contains(Prefab)) hammerTable.m_pieces.Add(Prefab);
    }
}

/// <summary>
/// Loads asset bundles embedded in the plug-in and keeps their prefabs for the game's scene.
/// </summary>
[PublicAPI, HarmonyPatch]
public static class PiecePrefabManager
{
    private static readonly Dictionary<string, AssetBundle> _bundles = new();
    private static readonly List<GameObject> _prefabs = new();

    /// <summary>
    /// Loads, once, the bundle embedded in this assembly as "&lt;assembly&gt;.&lt;folder&gt;.&lt;file&gt;".
    /// </summary>
    public static AssetBundle RegisterAssetBundle(string assetBundleFileName, string folderName = "assets")
    {
        if (!_bundles.TryGetValue(assetBundleFileName, out AssetBundle? bundle))
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using Stream stream = assembly.GetManifestResourceStream($"{assembly.GetName().Name}.{folderName}.{assetBundleFileName}")!;
            bundle = _bundles[assetBundleFileName] = AssetBundle.LoadFromStream(stream);
        }
        return bundle;
    }

    public static GameObject RegisterPrefab(AssetBundle assets, string prefabName)
    {
        GameObject prefab = assets.LoadAsset<GameObject>(prefabName);
        _prefabs.Add(prefab);
        return prefab;
    }

    /// <summary>
    /// Makes every registered prefab known to the scene by name.
    /// </summary>
    [HarmonyPatch(typeof(ZNetScene), "Awake"), HarmonyPostfix]
    private static void Patch_ZNetSceneAwake(ZNetScene __instance)
    {
        __instance.m_prefabs.AddRange(_prefabs);
    }
}
