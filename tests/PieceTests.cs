/*
 * Checks how the plugin registers its building pieces. Every piece prefab must appear once in the
 * hammer's piece table and in ZNetScene, carry costs and a category, and have its elevator parts
 * wired. One test rewrites the config file, reloads it and restarts the world to show that costs
 * are read at startup. It then puts the file back and restarts again so later tests see the
 * defaults. The wiring test also runs a setup a second time to show it adds no components.
 */
using System.IO;
using System.Linq;
using SimpleElevators.Functions;
using UnityEngine;
using Xunit;

namespace Tests;

public class PieceTests
{
    /// <summary>
    /// Renders each requirement as item name, amount and recover flag, the same fields the config
    /// file lists with colons.
    /// </summary>
    private static string[] Costs(string pieceName) =>
        ZNetScene.instance.GetPrefab(pieceName)!.GetComponent<Piece>().m_resources.Select(r => $"{r.m_resItem.name} {r.m_amount} {r.m_recover}").ToArray();

    [Fact]
    public void PiecesInTheGame_AreInTheSceneAndOnceInTheHammerTable()
    {
        PieceTable table = World.HammerTable;
        Piece piece = ZNetScene.instance.GetPrefab("BSE_TwoWayElevator")!.GetComponent<Piece>();

        // Equal distinct and total counts prove no piece was added twice, for instance by a later
        // world start.
        Assert.Equal(40, table.m_pieces.Distinct().Count());
        Assert.Equal(40, table.m_pieces.Count);
        Assert.Equal(new[] { "SimpleElevators" }, table.m_categories);
        // The 40 pieces, the 9 effects and the Workbench.
        Assert.Equal(50, ZNetScene.instance.m_prefabs.Select(p => p.name).Distinct().Count());
        // Each table entry must be the very prefab the scene holds, not a separate object with the
        // same name.
        Assert.All(table.m_pieces, p => Assert.Same(p, ZNetScene.instance.GetPrefab(p.name)));
        Assert.Equal(new[] { "SurtlingCore 1 True", "Copper 32 True", "Wood 60 True" }, Costs("BSE_TwoWayElevator"));
        Assert.Same(ZNetScene.instance.GetPrefab("piece_workbench")!.GetComponent<CraftingStation>(), piece.m_craftingStation);
        Assert.Equal("SimpleElevators", piece.m_category);
        // The file's cost entry for this piece must list the same items, amounts and flags the
        // prefab carries.
        Assert.Matches(@"\[BSE_TwoWayElevator\]\s+## .+\s+Crafting Costs = SurtlingCore:1:True, Copper:32:True, Wood:60:True\s", File.ReadAllText(World.ConfigFile));
    }

    [Fact]
    public void PiecesInTheGame_TakeTheCostsInTheFileAtTheNextWake_LeavingOutUnknownItems()
    {
        string original = File.ReadAllText(World.ConfigFile);
        try
        {
            // Iron:5:False is kept and the unknown Unobtainium is left out, so the piece ends with
            // a single requirement.
            File.WriteAllText(World.ConfigFile, original.Replace("Crafting Costs = SurtlingCore:1:True, Iron:32:True, BlackMarble:60:True", "Crafting Costs = Iron:5:False, Unobtainium:1:True"));
            World.Host.Plugin.Config.Reload();
            // The restart is what applies the reloaded costs; the count checks after it show that
            // it added no second set of pieces or categories.
            World.Host.StartWorld();

            Assert.Equal(new[] { "Iron 5 False" }, Costs("BSE_TwoWayElevator_BlackMarble"));
            Assert.Equal(40, World.HammerTable.m_pieces.Count);
            Assert.Single(World.HammerTable.m_categories);
        }
        finally
        {
            // Puts the file back and restarts, so later tests see the default costs again.
            File.WriteAllText(World.ConfigFile, original);
            World.Host.Plugin.Config.Reload();
            World.Host.StartWorld();
        }
    }

    [Fact]
    public void Wiring_GivesEachPieceItsElevatorSwitchesAndShader_Once()
    {
        foreach (GameObject prefab in World.HammerTable.m_pieces)
        {
            Transform platform = Utils.FindChild(prefab.transform, "platform", Utils.IterativeSearchType.DepthFirst);
            Elevator elevator = platform.GetComponent<Elevator>();
            // Two-way pieces stop at three points and every other piece at two, in this order.
            string[] points = prefab.name.StartsWith("BSE_TwoWayElevator") ? new[] { "point_a", "point_b", "point_c" } : new[] { "point_a", "point_b" };
            // Pieces name their switches differently; only the names found are checked, but at
            // least one switch must exist.
            Transform[] switches = new[] { "switch_a", "switch_b", "switch" }.Select(n => Utils.FindChild(prefab.transform, n, Utils.IterativeSearchType.DepthFirst)).Where(s => s != null).ToArray();

            Assert.False(elevator.m_canMove);
            Assert.Equal(2f, elevator.m_speed);
            Assert.Equal(points, elevator.m_points.Select(p => p.name));
            Assert.NotNull(platform.GetComponent<ParentPlatform>());
            Assert.NotNull(platform.GetComponent<TriggerPlatform>());
            Assert.NotNull(platform.GetComponent<ElevatorSwitch>());
            Assert.NotEmpty(switches);
            Assert.All(switches, s => Assert.NotNull(s.GetComponent<ElevatorSwitch>()));
            Assert.Same(Shader.Find("Custom/Piece"), prefab.GetComponent<Renderer>().sharedMaterials[0].shader);
        }

        GameObject twoWay = ZNetScene.instance.GetPrefab("BSE_TwoWayElevator")!;
        int components = twoWay.GetComponentsInChildren<Component>().Length;
        // Running the setup again on an already wired prefab must leave the component count
        // unchanged.
        ElevatorSetups.TwoWayElevator(twoWay);
        Assert.Equal(components, twoWay.GetComponentsInChildren<Component>().Length);
    }
}
