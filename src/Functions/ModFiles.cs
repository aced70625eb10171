/*
 * Plain data holders that describe a build piece: the crafting stations it needs, extension
 * stations with their reach, resource costs, the tools that can place it, and a category. Each is
 * filled through small Set or Add helpers that append to a public list or set. The InternalName
 * attribute ties an enum member to a name string.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace SimpleElevators.Functions
{
	public class InternalName : Attribute
	{
        public readonly string internalName;

        public InternalName(string internalName)
        {
            this.internalName = internalName;
        }
    }

    public enum CraftingTable
    {
        /// <summary>
        /// Custom has no internal name. The string overloads of Set use it and keep the given name
        /// in the custom field.
        /// </summary>
        [InternalName("piece_workbench")] Workbench,
        Custom
    }

    public struct Requirement
    {
        public string itemName;
        public int amount;
        public bool recover;
    }

    public struct CraftingStationConfig
    {
        public CraftingTable Table;
        public string? custom;
    }

    public struct ExtensionConfig
    {
        public CraftingTable Table;
        public string? custom;
        public int maxStationDistance;
    }

    public struct SpecialProperties
    {
        public bool AdminOnly;
        public bool NoConfig;
    }

    [PublicAPI]
    public class BuildPieceCategory
    {
        public string custom = "";

        public void Set(string customCategory)
        {
            custom = customCategory;
        }
    }
	
    [PublicAPI]
    public class ExtensionList
	{
		public readonly List<ExtensionConfig> ExtensionStations = new List<ExtensionConfig>();

		public void Set(CraftingTable table, int maxStationDistance = 5)
        {
			// Set appends rather than replaces, so two calls list two extension stations. The
			// reach defaults to 5.
			ExtensionStations.Add(new ExtensionConfig { Table = table, maxStationDistance = maxStationDistance });
        }

        public void Set(string customTable, int maxStationDistance = 5)
		{
			ExtensionStations.Add(new ExtensionConfig { Table = CraftingTable.Custom, custom = customTable, maxStationDistance = maxStationDistance });
        }
    }

    [PublicAPI]
    public class CraftingStationList
	{
		public readonly List<CraftingStationConfig> Stations = new List<CraftingStationConfig>();

        public void Set(CraftingTable table)
        {
			Stations.Add(new CraftingStationConfig { Table = table });
        }

        public void Set(string customTable)
		{
			// As with the extensions, each call adds another station to the list instead of
			// replacing the last one.
			Stations.Add(new CraftingStationConfig { Table = CraftingTable.Custom, custom = customTable });
        }
    }

    [PublicAPI]
	public class RequiredResourcesList
    {
		public readonly List<Requirement> Requirements = new List<Requirement>();

        public void Add(string item, int amount, bool recover)
        {
			Requirements.Add(new Requirement { itemName = item, amount = amount, recover = recover });
        }
    }

    [PublicAPI]
    public class PieceTool
	{
		/// <summary>
		/// Tools is a HashSet, so adding the same tool twice keeps only one entry.
		/// </summary>
		public readonly HashSet<string> Tools = new HashSet<string>();

		public void Add(string tool)
		{
			Tools.Add(tool);
		}
    }
}
