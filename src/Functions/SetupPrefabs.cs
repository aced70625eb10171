/*
 * Registers the mod's build pieces and effect prefabs from one asset bundle. Init loads the bundle
 * into a shared static field first, because each group method then reads it to build BuildPiece
 * objects by prefab name. Every piece gets the same treatment: the Workbench crafting station, the
 * SimpleElevators category, one SurtlingCore plus two materials that scale with size, both
 * special-property flags set to false, a shader rebind through SwapShader, and then one
 * ElevatorSetups routine chosen by piece type. Effects runs last and registers nine further
 * prefabs from the same bundle.
 */
using UnityEngine;
using static SimpleElevators.Functions.ElevatorSetups;
using static SimpleElevators.Functions.Helper;

namespace SimpleElevators.Functions;

public static class SetupPrefabs
{
    /// <summary>
    /// Assigned in Init and read by every group method below. It is null until Init has run, so
    /// those methods can't run before it. It is public static, so code outside this class can reach
    /// it as well.
    /// </summary>
    public static AssetBundle _elevatorBundle;
    /// <summary>
    /// Category name given to every piece registered here, so changing it renames the category for
    /// all of them at once.
    /// </summary>
    private const string _category = "SimpleElevators";

    /// <summary>
    /// The bundle must be registered before the five calls after it, because each of them reads
    /// _elevatorBundle. Diagonal, horizontal, elevator and vertical pieces are created in that
    /// order, and the effect prefabs come last.
    /// </summary>
    public static void Init()
    {
        // Calls PiecePrefabManager with the arguments elevatorbundle and assets and keeps the
        // returned AssetBundle, so each BuildPiece below can take its prefab from it by name.
        _elevatorBundle = PiecePrefabManager.RegisterAssetBundle("elevatorbundle", "assets");
        DiagonalPlatforms();
        HorizontalPlatforms();
        Elevators();
        VerticalPlatforms();
        Effects();
    }

    /// <summary>
    /// Six diagonal platforms, three wooden and three black marble, all passed to
    /// TwoSwitchElevator. The wooden 1x1, 2x2 and 4x4 take 2, 3 and 4 Copper with 10, 20 and 40
    /// Wood. The marble ones take 2, 3 and 4 Iron with 20, 30 and 40 BlackMarble, more marble than
    /// the matching vertical platforms need.
    /// </summary>
    private static void DiagonalPlatforms()
    {
        #region DiagonalPlatform1x1

        // The second argument names the prefab to take from _elevatorBundle. The lines below reach
        // that object through Prefab.
        BuildPiece dpform1x1 = new(_elevatorBundle, "BSE_DiagonalPlatform1x1");
        dpform1x1.Crafting.Set(CraftingTable.Workbench);
        dpform1x1.Category.Set(_category);
        // Each requirement is an item name, an amount and a boolean that is true for every entry
        // in this file. SurtlingCore stays at 1 for every piece, whatever its size.
        dpform1x1.RequiredItems.Add("SurtlingCore", 1, true);
        dpform1x1.RequiredItems.Add("Copper", 2, true);
        dpform1x1.RequiredItems.Add("Wood", 10, true);
        // Every piece in this file sets AdminOnly and NoConfig to false. Each block builds its own
        // SpecialProperties, so editing one piece leaves the others alone.
        dpform1x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        // Rebinds the StaticRock and Piece shaders on the prefab's shared materials in place
        // before the elevator setup runs on the same prefab.
        SwapShader(dpform1x1.Prefab);
        // Runs after SwapShader, so the setup routine receives a prefab whose shaders are already
        // rebound.
        TwoSwitchElevator(dpform1x1.Prefab);

        #endregion

        #region DiagonalPlatform2x2

        // Against the 1x1, the 2x2 adds one Copper and doubles Wood: 3 Copper and 20 Wood.
        BuildPiece dpform2x2 = new(_elevatorBundle, "BSE_DiagonalPlatform2x2");
        dpform2x2.Crafting.Set(CraftingTable.Workbench);
        dpform2x2.Category.Set(_category);
        dpform2x2.RequiredItems.Add("SurtlingCore", 1, true);
        dpform2x2.RequiredItems.Add("Copper", 3, true);
        dpform2x2.RequiredItems.Add("Wood", 20, true);
        dpform2x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(dpform2x2.Prefab);
        TwoSwitchElevator(dpform2x2.Prefab);

        #endregion

        #region DiagonalPlatform4x4

        // The 4x4 doubles Wood again to 40 but adds only one more Copper, for 4.
        BuildPiece dpform4x4 = new(_elevatorBundle, "BSE_DiagonalPlatform4x4");
        dpform4x4.Crafting.Set(CraftingTable.Workbench);
        dpform4x4.Category.Set(_category);
        dpform4x4.RequiredItems.Add("SurtlingCore", 1, true);
        dpform4x4.RequiredItems.Add("Copper", 4, true);
        dpform4x4.RequiredItems.Add("Wood", 40, true);
        dpform4x4.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(dpform4x4.Prefab);
        TwoSwitchElevator(dpform4x4.Prefab);

        #endregion

        #region DiagonalPlatform_BlackMarble1x1

        // Marble variants use Iron in place of Copper and BlackMarble in place of Wood. This 1x1
        // needs 20 BlackMarble, twice what the horizontal and vertical marble 1x1 pieces need.
        BuildPiece dpform_BlackMarble1x1 = new(_elevatorBundle, "BSE_DiagonalPlatform_BlackMarble1x1");
        dpform_BlackMarble1x1.Crafting.Set(CraftingTable.Workbench);
        dpform_BlackMarble1x1.Category.Set(_category);
        dpform_BlackMarble1x1.RequiredItems.Add("SurtlingCore", 1, true);
        dpform_BlackMarble1x1.RequiredItems.Add("Iron", 2, true);
        dpform_BlackMarble1x1.RequiredItems.Add("BlackMarble", 20, true);
        dpform_BlackMarble1x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(dpform_BlackMarble1x1.Prefab);
        TwoSwitchElevator(dpform_BlackMarble1x1.Prefab);

        #endregion

        #region DiagonalPlatform_BlackMarble2x2

        // Diagonal marble steps by 10 per size (20, 30, 40) while Iron steps by one (2, 3, 4).
        // This 2x2 sits in the middle of both.
        BuildPiece dpform_BlackMarble2x2 = new(_elevatorBundle, "BSE_DiagonalPlatform_BlackMarble2x2");
        dpform_BlackMarble2x2.Crafting.Set(CraftingTable.Workbench);
        dpform_BlackMarble2x2.Category.Set(_category);
        dpform_BlackMarble2x2.RequiredItems.Add("SurtlingCore", 1, true);
        dpform_BlackMarble2x2.RequiredItems.Add("Iron", 3, true);
        dpform_BlackMarble2x2.RequiredItems.Add("BlackMarble", 30, true);
        dpform_BlackMarble2x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(dpform_BlackMarble2x2.Prefab);
        TwoSwitchElevator(dpform_BlackMarble2x2.Prefab);

        #endregion

        #region DiagonalPlatform_BlackMarble4x4

        // Largest diagonal marble piece: 4 Iron and 40 BlackMarble, the same marble count as the
        // marble 4x4 vertical platform.
        BuildPiece dpform_BlackMarble4x4 = new(_elevatorBundle, "BSE_DiagonalPlatform_BlackMarble4x4");
        dpform_BlackMarble4x4.Crafting.Set(CraftingTable.Workbench);
        dpform_BlackMarble4x4.Category.Set(_category);
        dpform_BlackMarble4x4.RequiredItems.Add("SurtlingCore", 1, true);
        dpform_BlackMarble4x4.RequiredItems.Add("Iron", 4, true);
        dpform_BlackMarble4x4.RequiredItems.Add("BlackMarble", 40, true);
        dpform_BlackMarble4x4.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(dpform_BlackMarble4x4.Prefab);
        TwoSwitchElevator(dpform_BlackMarble4x4.Prefab);

        #endregion
    }

    /// <summary>
    /// Twelve horizontal platforms, a wooden and a marble one in each of 1x1, 1x2, 1x3, 2x1, 2x2
    /// and 2x3, all passed to TwoSwitchElevator. Cost depends only on the first dimension. Every
    /// 1xN takes 2 Copper and 10 Wood, or 2 Iron and 10 BlackMarble. Every 2xN takes 3 Copper and
    /// 20 Wood, or 3 Iron and 20 BlackMarble. So a 1x3 costs the same as a 1x1.
    /// </summary>
    private static void HorizontalPlatforms()
    {
        #region HorizontalPlatform1x1

        // Cheapest horizontal size, and the same cost as the wooden diagonal and vertical 1x1
        // pieces: 2 Copper and 10 Wood.
        BuildPiece hplatform1x1 = new(_elevatorBundle, "BSE_HorizontalPlatform1x1");
        hplatform1x1.Crafting.Set(CraftingTable.Workbench);
        hplatform1x1.Category.Set(_category);
        hplatform1x1.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform1x1.RequiredItems.Add("Copper", 2, true);
        hplatform1x1.RequiredItems.Add("Wood", 10, true);
        hplatform1x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform1x1.Prefab);
        TwoSwitchElevator(hplatform1x1.Prefab);

        #endregion

        #region HorizontalPlatform1x2

        // Same cost as the 1x1 even though the prefab is larger. The second dimension never
        // changes the price in this method.
        BuildPiece hplatform1x2 = new(_elevatorBundle, "BSE_HorizontalPlatform1x2");
        hplatform1x2.Crafting.Set(CraftingTable.Workbench);
        hplatform1x2.Category.Set(_category);
        hplatform1x2.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform1x2.RequiredItems.Add("Copper", 2, true);
        hplatform1x2.RequiredItems.Add("Wood", 10, true);
        hplatform1x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform1x2.Prefab);
        TwoSwitchElevator(hplatform1x2.Prefab);

        #endregion

        #region HorizontalPlatform1x3

        // Still 2 Copper and 10 Wood. Changing this price alone would make the 1xN row the only
        // place where the second size number mattered.
        BuildPiece hplatform1x3 = new(_elevatorBundle, "BSE_HorizontalPlatform1x3");
        hplatform1x3.Crafting.Set(CraftingTable.Workbench);
        hplatform1x3.Category.Set(_category);
        hplatform1x3.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform1x3.RequiredItems.Add("Copper", 2, true);
        hplatform1x3.RequiredItems.Add("Wood", 10, true);
        hplatform1x3.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform1x3.Prefab);
        TwoSwitchElevator(hplatform1x3.Prefab);

        #endregion

        #region HorizontalPlatform2x1

        // First step up in this method: a leading 2 moves the cost to 3 Copper and 20 Wood, which
        // the 2x2 and 2x3 repeat.
        BuildPiece hplatform2x1 = new(_elevatorBundle, "BSE_HorizontalPlatform2x1");
        hplatform2x1.Crafting.Set(CraftingTable.Workbench);
        hplatform2x1.Category.Set(_category);
        hplatform2x1.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform2x1.RequiredItems.Add("Copper", 3, true);
        hplatform2x1.RequiredItems.Add("Wood", 20, true);
        hplatform2x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform2x1.Prefab);
        TwoSwitchElevator(hplatform2x1.Prefab);

        #endregion

        #region HorizontalPlatform2x2

        // Same cost as 2x1. The 2x2 diagonal and vertical pieces also cost 3 Copper and 20 Wood.
        BuildPiece hplatform2x2 = new(_elevatorBundle, "BSE_HorizontalPlatform2x2");
        hplatform2x2.Crafting.Set(CraftingTable.Workbench);
        hplatform2x2.Category.Set(_category);
        hplatform2x2.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform2x2.RequiredItems.Add("Copper", 3, true);
        hplatform2x2.RequiredItems.Add("Wood", 20, true);
        hplatform2x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform2x2.Prefab);
        TwoSwitchElevator(hplatform2x2.Prefab);

        #endregion

        #region HorizontalPlatform2x3

        // Largest wooden horizontal platform, still at the 2xN price of 3 Copper and 20 Wood.
        BuildPiece hplatform2x3 = new(_elevatorBundle, "BSE_HorizontalPlatform2x3");
        hplatform2x3.Crafting.Set(CraftingTable.Workbench);
        hplatform2x3.Category.Set(_category);
        hplatform2x3.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform2x3.RequiredItems.Add("Copper", 3, true);
        hplatform2x3.RequiredItems.Add("Wood", 20, true);
        hplatform2x3.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform2x3.Prefab);
        TwoSwitchElevator(hplatform2x3.Prefab);

        #endregion

        #region HorizontalPlatform_BlackMarble1x1

        // The marble row mirrors the wooden one at the same amounts, with Iron in place of Copper
        // and BlackMarble in place of Wood: 2 and 10 for each 1xN.
        BuildPiece hplatform_BlackMarble1x1 = new(_elevatorBundle, "BSE_HorizontalPlatform_BlackMarble1x1");
        hplatform_BlackMarble1x1.Crafting.Set(CraftingTable.Workbench);
        hplatform_BlackMarble1x1.Category.Set(_category);
        hplatform_BlackMarble1x1.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform_BlackMarble1x1.RequiredItems.Add("Iron", 2, true);
        hplatform_BlackMarble1x1.RequiredItems.Add("BlackMarble", 10, true);
        hplatform_BlackMarble1x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform_BlackMarble1x1.Prefab);
        TwoSwitchElevator(hplatform_BlackMarble1x1.Prefab);

        #endregion

        #region HorizontalPlatform_BlackMarble1x2

        // Same as the marble 1x1: 2 Iron and 10 BlackMarble.
        BuildPiece hplatform_BlackMarble1x2 = new(_elevatorBundle, "BSE_HorizontalPlatform_BlackMarble1x2");
        hplatform_BlackMarble1x2.Crafting.Set(CraftingTable.Workbench);
        hplatform_BlackMarble1x2.Category.Set(_category);
        hplatform_BlackMarble1x2.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform_BlackMarble1x2.RequiredItems.Add("Iron", 2, true);
        hplatform_BlackMarble1x2.RequiredItems.Add("BlackMarble", 10, true);
        hplatform_BlackMarble1x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform_BlackMarble1x2.Prefab);
        TwoSwitchElevator(hplatform_BlackMarble1x2.Prefab);

        #endregion

        #region HorizontalPlatform_BlackMarble1x3

        // Same as the marble 1x1 and 1x2. All three marble 1xN pieces share one price.
        BuildPiece hplatform_BlackMarble1x3 = new(_elevatorBundle, "BSE_HorizontalPlatform_BlackMarble1x3");
        hplatform_BlackMarble1x3.Crafting.Set(CraftingTable.Workbench);
        hplatform_BlackMarble1x3.Category.Set(_category);
        hplatform_BlackMarble1x3.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform_BlackMarble1x3.RequiredItems.Add("Iron", 2, true);
        hplatform_BlackMarble1x3.RequiredItems.Add("BlackMarble", 10, true);
        hplatform_BlackMarble1x3.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform_BlackMarble1x3.Prefab);
        TwoSwitchElevator(hplatform_BlackMarble1x3.Prefab);

        #endregion

        #region HorizontalPlatform_BlackMarble2x1

        // First marble step up: 3 Iron and 20 BlackMarble, repeated by the marble 2x2 and 2x3.
        BuildPiece hplatform_BlackMarble2x1 = new(_elevatorBundle, "BSE_HorizontalPlatform_BlackMarble2x1");
        hplatform_BlackMarble2x1.Crafting.Set(CraftingTable.Workbench);
        hplatform_BlackMarble2x1.Category.Set(_category);
        hplatform_BlackMarble2x1.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform_BlackMarble2x1.RequiredItems.Add("Iron", 3, true);
        hplatform_BlackMarble2x1.RequiredItems.Add("BlackMarble", 20, true);
        hplatform_BlackMarble2x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform_BlackMarble2x1.Prefab);
        TwoSwitchElevator(hplatform_BlackMarble2x1.Prefab);

        #endregion

        #region HorizontalPlatform_BlackMarble2x2

        // Same 2xN marble cost: 3 Iron and 20 BlackMarble.
        BuildPiece hplatform_BlackMarble2x2 = new(_elevatorBundle, "BSE_HorizontalPlatform_BlackMarble2x2");
        hplatform_BlackMarble2x2.Crafting.Set(CraftingTable.Workbench);
        hplatform_BlackMarble2x2.Category.Set(_category);
        hplatform_BlackMarble2x2.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform_BlackMarble2x2.RequiredItems.Add("Iron", 3, true);
        hplatform_BlackMarble2x2.RequiredItems.Add("BlackMarble", 20, true);
        hplatform_BlackMarble2x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform_BlackMarble2x2.Prefab);
        TwoSwitchElevator(hplatform_BlackMarble2x2.Prefab);

        #endregion

        #region HorizontalPlatform_BlackMarble2x3

        // Largest marble horizontal platform, priced like the other marble 2xN pieces.
        BuildPiece hplatform_BlackMarble2x3 = new(_elevatorBundle, "BSE_HorizontalPlatform_BlackMarble2x3");
        hplatform_BlackMarble2x3.Crafting.Set(CraftingTable.Workbench);
        hplatform_BlackMarble2x3.Category.Set(_category);
        hplatform_BlackMarble2x3.RequiredItems.Add("SurtlingCore", 1, true);
        hplatform_BlackMarble2x3.RequiredItems.Add("Iron", 3, true);
        hplatform_BlackMarble2x3.RequiredItems.Add("BlackMarble", 20, true);
        hplatform_BlackMarble2x3.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(hplatform_BlackMarble2x3.Prefab);
        TwoSwitchElevator(hplatform_BlackMarble2x3.Prefab);

        #endregion
    }

    /// <summary>
    /// Sixteen elevators. Large, Large2 and MineElevator1, each in wood and marble, use
    /// SingleSwitchElevator. MineElevator2 to 4 and SmallElevator, in both materials, use
    /// TwoSwitchElevator. The two TwoWay pieces use TwoWayElevator. Each marble version uses Iron
    /// in place of Copper and BlackMarble in place of Wood at exactly the same counts as its wooden
    /// twin.
    /// </summary>
    private static void Elevators()
    {
        #region LargeElevator

        // 6 Copper and 30 Wood, set up with SingleSwitchElevator rather than the two-switch
        // routine that most pieces in this file use.
        BuildPiece belevatorl = new(_elevatorBundle, "BSE_LargeElevator");
        belevatorl.Crafting.Set(CraftingTable.Workbench);
        belevatorl.Category.Set(_category);
        belevatorl.RequiredItems.Add("SurtlingCore", 1, true);
        belevatorl.RequiredItems.Add("Copper", 6, true);
        belevatorl.RequiredItems.Add("Wood", 30, true);
        belevatorl.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(belevatorl.Prefab);
        // SingleSwitchElevator is called for six pieces: the wooden and marble Large, Large2 and
        // MineElevator1.
        SingleSwitchElevator(belevatorl.Prefab);

        #endregion

        #region LargeElevator2

        // Large2 costs 16 Copper and 40 Wood, against 6 and 30 for the first large elevator, and
        // keeps the single-switch setup.
        BuildPiece belevatorl2 = new(_elevatorBundle, "BSE_LargeElevator2");
        belevatorl2.Crafting.Set(CraftingTable.Workbench);
        belevatorl2.Category.Set(_category);
        belevatorl2.RequiredItems.Add("SurtlingCore", 1, true);
        belevatorl2.RequiredItems.Add("Copper", 16, true);
        belevatorl2.RequiredItems.Add("Wood", 40, true);
        belevatorl2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(belevatorl2.Prefab);
        SingleSwitchElevator(belevatorl2.Prefab);

        #endregion

        #region LargeElevator2_BlackMarble

        // Marble twin of Large2 at 16 Iron and 40 BlackMarble, also single-switch. It is created
        // before the marble Large elevator, which is independent of it.
        BuildPiece belevatorl2_BlackMarble = new(_elevatorBundle, "BSE_LargeElevator2_BlackMarble");
        belevatorl2_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        belevatorl2_BlackMarble.Category.Set(_category);
        belevatorl2_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        belevatorl2_BlackMarble.RequiredItems.Add("Iron", 16, true);
        belevatorl2_BlackMarble.RequiredItems.Add("BlackMarble", 40, true);
        belevatorl2_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(belevatorl2_BlackMarble.Prefab);
        SingleSwitchElevator(belevatorl2_BlackMarble.Prefab);

        #endregion

        #region LargeElevator_BlackMarble

        // Marble twin of the first large elevator: 6 Iron and 30 BlackMarble.
        BuildPiece belevatorl_BlackMarble = new(_elevatorBundle, "BSE_LargeElevator_BlackMarble");
        belevatorl_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        belevatorl_BlackMarble.Category.Set(_category);
        belevatorl_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        belevatorl_BlackMarble.RequiredItems.Add("Iron", 6, true);
        belevatorl_BlackMarble.RequiredItems.Add("BlackMarble", 30, true);
        belevatorl_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(belevatorl_BlackMarble.Prefab);
        SingleSwitchElevator(belevatorl_BlackMarble.Prefab);

        #endregion

        #region MineElevator_1

        // Mine elevator n costs 2n Copper and 10n Wood, so level 1 is 2 and 10, level 2 is 4 and
        // 20, level 3 is 6 and 30, and level 4 is 8 and 40. Only level 1 uses
        // SingleSwitchElevator.
        BuildPiece bmineelevator_1 = new(_elevatorBundle, "BSE_MineElevator1");
        bmineelevator_1.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_1.Category.Set(_category);
        bmineelevator_1.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_1.RequiredItems.Add("Copper", 2, true);
        bmineelevator_1.RequiredItems.Add("Wood", 10, true);
        bmineelevator_1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_1.Prefab);
        SingleSwitchElevator(bmineelevator_1.Prefab);

        #endregion

        #region MineElevator_1_BlackMarble

        // Marble level 1 at 2 Iron and 10 BlackMarble, keeping the single-switch setup of its
        // wooden twin.
        BuildPiece bmineelevator_1_BlackMarble = new(_elevatorBundle, "BSE_MineElevator1_BlackMarble");
        bmineelevator_1_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_1_BlackMarble.Category.Set(_category);
        bmineelevator_1_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_1_BlackMarble.RequiredItems.Add("Iron", 2, true);
        bmineelevator_1_BlackMarble.RequiredItems.Add("BlackMarble", 10, true);
        bmineelevator_1_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_1_BlackMarble.Prefab);
        SingleSwitchElevator(bmineelevator_1_BlackMarble.Prefab);

        #endregion

        #region MineElevator_2

        // Level 2 is 4 Copper and 20 Wood. From this level on, mine elevators are passed to
        // TwoSwitchElevator instead.
        BuildPiece bmineelevator_2 = new(_elevatorBundle, "BSE_MineElevator2");
        bmineelevator_2.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_2.Category.Set(_category);
        bmineelevator_2.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_2.RequiredItems.Add("Copper", 4, true);
        bmineelevator_2.RequiredItems.Add("Wood", 20, true);
        bmineelevator_2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_2.Prefab);
        // Switching this call back to SingleSwitchElevator would break the split where only level
        // 1 is single-switch.
        TwoSwitchElevator(bmineelevator_2.Prefab);

        #endregion

        #region MineElevator_2_BlackMarble

        // Marble level 2: 4 Iron and 20 BlackMarble, two-switch.
        BuildPiece bmineelevator_2_BlackMarble = new(_elevatorBundle, "BSE_MineElevator2_BlackMarble");
        bmineelevator_2_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_2_BlackMarble.Category.Set(_category);
        bmineelevator_2_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_2_BlackMarble.RequiredItems.Add("Iron", 4, true);
        bmineelevator_2_BlackMarble.RequiredItems.Add("BlackMarble", 20, true);
        bmineelevator_2_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_2_BlackMarble.Prefab);
        TwoSwitchElevator(bmineelevator_2_BlackMarble.Prefab);

        #endregion

        #region MineElevator_3

        // Level 3, with n = 3: 6 Copper and 30 Wood.
        BuildPiece bmineelevator_3 = new(_elevatorBundle, "BSE_MineElevator3");
        bmineelevator_3.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_3.Category.Set(_category);
        bmineelevator_3.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_3.RequiredItems.Add("Copper", 6, true);
        bmineelevator_3.RequiredItems.Add("Wood", 30, true);
        bmineelevator_3.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_3.Prefab);
        TwoSwitchElevator(bmineelevator_3.Prefab);

        #endregion

        #region MineElevator_3_BlackMarble

        // Marble level 3: 6 Iron and 30 BlackMarble.
        BuildPiece bmineelevator_3_BlackMarble = new(_elevatorBundle, "BSE_MineElevator3_BlackMarble");
        bmineelevator_3_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_3_BlackMarble.Category.Set(_category);
        bmineelevator_3_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_3_BlackMarble.RequiredItems.Add("Iron", 6, true);
        bmineelevator_3_BlackMarble.RequiredItems.Add("BlackMarble", 30, true);
        bmineelevator_3_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_3_BlackMarble.Prefab);
        TwoSwitchElevator(bmineelevator_3_BlackMarble.Prefab);

        #endregion

        #region MineElevator_4

        // Level 4, with n = 4: 8 Copper and 40 Wood, the top of the mine series.
        BuildPiece bmineelevator_4 = new(_elevatorBundle, "BSE_MineElevator4");
        bmineelevator_4.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_4.Category.Set(_category);
        bmineelevator_4.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_4.RequiredItems.Add("Copper", 8, true);
        bmineelevator_4.RequiredItems.Add("Wood", 40, true);
        bmineelevator_4.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_4.Prefab);
        TwoSwitchElevator(bmineelevator_4.Prefab);

        #endregion

        #region MineElevator_4_BlackMarble

        // Marble level 4: 8 Iron and 40 BlackMarble.
        BuildPiece bmineelevator_4_BlackMarble = new(_elevatorBundle, "BSE_MineElevator4_BlackMarble");
        bmineelevator_4_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        bmineelevator_4_BlackMarble.Category.Set(_category);
        bmineelevator_4_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        bmineelevator_4_BlackMarble.RequiredItems.Add("Iron", 8, true);
        bmineelevator_4_BlackMarble.RequiredItems.Add("BlackMarble", 40, true);
        bmineelevator_4_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(bmineelevator_4_BlackMarble.Prefab);
        TwoSwitchElevator(bmineelevator_4_BlackMarble.Prefab);

        #endregion

        #region SmallElevator

        // Same cost as MineElevator1 (2 Copper, 10 Wood), but this one uses TwoSwitchElevator.
        BuildPiece belevators = new(_elevatorBundle, "BSE_SmallElevator");
        belevators.Crafting.Set(CraftingTable.Workbench);
        belevators.Category.Set(_category);
        belevators.RequiredItems.Add("SurtlingCore", 1, true);
        belevators.RequiredItems.Add("Copper", 2, true);
        belevators.RequiredItems.Add("Wood", 10, true);
        belevators.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(belevators.Prefab);
        TwoSwitchElevator(belevators.Prefab);

        #endregion

        #region SmallElevator_BlackMarble

        // Marble small elevator: 2 Iron and 10 BlackMarble, two-switch like its wooden twin.
        BuildPiece belevators_BlackMarble = new(_elevatorBundle, "BSE_SmallElevator_BlackMarble");
        belevators_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        belevators_BlackMarble.Category.Set(_category);
        belevators_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        belevators_BlackMarble.RequiredItems.Add("Iron", 2, true);
        belevators_BlackMarble.RequiredItems.Add("BlackMarble", 10, true);
        belevators_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(belevators_BlackMarble.Prefab);
        TwoSwitchElevator(belevators_BlackMarble.Prefab);

        #endregion

        #region TwoWayElevator

        // The most expensive wooden piece in the file at 32 Copper and 60 Wood. It and its marble
        // twin are the only pieces passed to TwoWayElevator.
        BuildPiece twoWayElevator = new(_elevatorBundle, "BSE_TwoWayElevator");
        twoWayElevator.Crafting.Set(CraftingTable.Workbench);
        twoWayElevator.Category.Set(_category);
        twoWayElevator.RequiredItems.Add("SurtlingCore", 1, true);
        twoWayElevator.RequiredItems.Add("Copper", 32, true);
        twoWayElevator.RequiredItems.Add("Wood", 60, true);
        twoWayElevator.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(twoWayElevator.Prefab);
        TwoWayElevator(twoWayElevator.Prefab);

        #endregion

        #region TwoWayElevator_BlackMarble

        // Marble twin: 32 Iron and 60 BlackMarble, also set up with TwoWayElevator.
        BuildPiece twoWayElevator_BlackMarble = new(_elevatorBundle, "BSE_TwoWayElevator_BlackMarble");
        twoWayElevator_BlackMarble.Crafting.Set(CraftingTable.Workbench);
        twoWayElevator_BlackMarble.Category.Set(_category);
        twoWayElevator_BlackMarble.RequiredItems.Add("SurtlingCore", 1, true);
        twoWayElevator_BlackMarble.RequiredItems.Add("Iron", 32, true);
        twoWayElevator_BlackMarble.RequiredItems.Add("BlackMarble", 60, true);
        twoWayElevator_BlackMarble.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(twoWayElevator_BlackMarble.Prefab);
        TwoWayElevator(twoWayElevator_BlackMarble.Prefab);

        #endregion
    }

    /// <summary>
    /// Six vertical platforms, all passed to TwoSwitchElevator. The wooden costs match the diagonal
    /// set: 2, 3 and 4 Copper with 10, 20 and 40 Wood. The marble ones take 2, 3 and 4 Iron with
    /// 10, 20 and 40 BlackMarble, against 20, 30 and 40 BlackMarble for the diagonal marble set.
    /// </summary>
    private static void VerticalPlatforms()
    {
        #region VerticalPlatform1x1

        // 2 Copper and 10 Wood, the same as the wooden diagonal and horizontal 1x1 pieces.
        BuildPiece vplatform1x1 = new(_elevatorBundle, "BSE_VerticalPlatform1x1");
        vplatform1x1.Crafting.Set(CraftingTable.Workbench);
        vplatform1x1.Category.Set(_category);
        vplatform1x1.RequiredItems.Add("SurtlingCore", 1, true);
        vplatform1x1.RequiredItems.Add("Copper", 2, true);
        vplatform1x1.RequiredItems.Add("Wood", 10, true);
        vplatform1x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(vplatform1x1.Prefab);
        TwoSwitchElevator(vplatform1x1.Prefab);

        #endregion

        #region VerticalPlatform2x2

        // 3 Copper and 20 Wood, the same as the 2x2 diagonal platform.
        BuildPiece vplatform2x2 = new(_elevatorBundle, "BSE_VerticalPlatform2x2");
        vplatform2x2.Crafting.Set(CraftingTable.Workbench);
        vplatform2x2.Category.Set(_category);
        vplatform2x2.RequiredItems.Add("SurtlingCore", 1, true);
        vplatform2x2.RequiredItems.Add("Copper", 3, true);
        vplatform2x2.RequiredItems.Add("Wood", 20, true);
        vplatform2x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(vplatform2x2.Prefab);
        TwoSwitchElevator(vplatform2x2.Prefab);

        #endregion

        #region VerticalPlatform4x4

        // 4 Copper and 40 Wood. Like the diagonal 4x4, Wood doubles but Copper rises by only one.
        BuildPiece vplatform4x4 = new(_elevatorBundle, "BSE_VerticalPlatform4x4");
        vplatform4x4.Crafting.Set(CraftingTable.Workbench);
        vplatform4x4.Category.Set(_category);
        vplatform4x4.RequiredItems.Add("SurtlingCore", 1, true);
        vplatform4x4.RequiredItems.Add("Copper", 4, true);
        vplatform4x4.RequiredItems.Add("Wood", 40, true);
        vplatform4x4.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(vplatform4x4.Prefab);
        TwoSwitchElevator(vplatform4x4.Prefab);

        #endregion

        #region VerticalPlatform_BlackMarble1x1

        // 10 BlackMarble, half of what the diagonal marble 1x1 needs, with the same 2 Iron.
        BuildPiece vplatform_BlackMarble1x1 = new(_elevatorBundle, "BSE_VerticalPlatform_BlackMarble1x1");
        vplatform_BlackMarble1x1.Crafting.Set(CraftingTable.Workbench);
        vplatform_BlackMarble1x1.Category.Set(_category);
        vplatform_BlackMarble1x1.RequiredItems.Add("SurtlingCore", 1, true);
        vplatform_BlackMarble1x1.RequiredItems.Add("Iron", 2, true);
        vplatform_BlackMarble1x1.RequiredItems.Add("BlackMarble", 10, true);
        vplatform_BlackMarble1x1.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(vplatform_BlackMarble1x1.Prefab);
        TwoSwitchElevator(vplatform_BlackMarble1x1.Prefab);

        #endregion

        #region VerticalPlatform_BlackMarble2x2

        // 20 BlackMarble and 3 Iron, against 30 BlackMarble for the diagonal marble 2x2.
        BuildPiece vplatform_BlackMarble2x2 = new(_elevatorBundle, "BSE_VerticalPlatform_BlackMarble2x2");
        vplatform_BlackMarble2x2.Crafting.Set(CraftingTable.Workbench);
        vplatform_BlackMarble2x2.Category.Set(_category);
        vplatform_BlackMarble2x2.RequiredItems.Add("SurtlingCore", 1, true);
        vplatform_BlackMarble2x2.RequiredItems.Add("Iron", 3, true);
        vplatform_BlackMarble2x2.RequiredItems.Add("BlackMarble", 20, true);
        vplatform_BlackMarble2x2.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(vplatform_BlackMarble2x2.Prefab);
        TwoSwitchElevator(vplatform_BlackMarble2x2.Prefab);

        #endregion

        #region VerticalPlatform_BlackMarble4x4

        // Only at 4x4 do the vertical and diagonal marble pieces meet, both at 4 Iron and 40
        // BlackMarble.
        BuildPiece vplatform_BlackMarble4x4 = new(_elevatorBundle, "BSE_VerticalPlatform_BlackMarble4x4");
        vplatform_BlackMarble4x4.Crafting.Set(CraftingTable.Workbench);
        vplatform_BlackMarble4x4.Category.Set(_category);
        vplatform_BlackMarble4x4.RequiredItems.Add("SurtlingCore", 1, true);
        vplatform_BlackMarble4x4.RequiredItems.Add("Iron", 4, true);
        vplatform_BlackMarble4x4.RequiredItems.Add("BlackMarble", 40, true);
        vplatform_BlackMarble4x4.SpecialProperties = new SpecialProperties { AdminOnly = false, NoConfig = false };
        SwapShader(vplatform_BlackMarble4x4.Prefab);
        TwoSwitchElevator(vplatform_BlackMarble4x4.Prefab);

        #endregion
    }

    /// <summary>
    /// Registers nine prefabs from the bundle by name only. No BuildPiece is made for them, so they
    /// get no cost, category, shader rebind or elevator setup here.
    /// </summary>
    private static void Effects()
    {
        // Runs last in Init, after every piece has been created. Each name must match a prefab in
        // _elevatorBundle.
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_sfx_build_hammer_stone");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_sfx_build_hammer_wood");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_sfx_rock_destroyed");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_sfx_wood_destroyed");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_vfx_MarbleDestroyed");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_vfx_MarbleHit");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_vfx_Place_stone_wall_2x1");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_vfx_Place_workbench");
        PiecePrefabManager.RegisterPrefab(_elevatorBundle, "bse_vfx_SawDust");
    }
}
