// Stand-in for the game that loads the plug-in (global namespace): a plain replacement with only the
// members that the plug-in and the example host call, so that the plug-in runs here.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Utils
{
    public enum IterativeSearchType
    {
        DepthFirst
    }

    /// <summary>
    /// The first descendant of that name, or null.
    /// </summary>
    public static Transform FindChild(Transform aParent, string aName, IterativeSearchType searchType)
    {
        foreach (Transform child in aParent)
        {
            if (child.name == aName) return child;
            if (FindChild(child, aName, searchType) is Transform found) return found;
        }
        return null!;
    }
}

public class Piece : MonoBehaviour
{
    public bool m_canBeRemoved = true;
    public Requirement[] m_resources = new Requirement[0];
    public CraftingStation? m_craftingStation;
    public string m_category = "";

    public class Requirement
    {
        public ItemDrop m_resItem = null!;
        public int m_amount;
        public bool m_recover;
    }
}

/// <summary>
/// The world's scene: the prefabs that it can spawn, found by name.
/// </summary>
public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance = null!;
    public List<GameObject> m_prefabs = new();

    private void Awake() { instance = this; }

    public GameObject? GetPrefab(string name) => m_prefabs.Find(prefab => prefab.name == name);
}

/// <summary>
/// The item database: the item prefabs, found by name.
/// </summary>
public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance = null!;
    public List<GameObject> m_items = new();

    private void Awake() { instance = this; }

    public GameObject? GetItemPrefab(string name) => m_items.Find(item => item.name == name);
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new();

    public class ItemData
    {
        public SharedData m_shared = new();

        public class SharedData
        {
            /// <summary>
            /// The build table of a tool such as the Hammer.
            /// </summary>
            public PieceTable? m_buildPieces;
        }
    }
}

public class PieceTable : MonoBehaviour
{
    public List<GameObject> m_pieces = new();
    public List<string> m_categories = new();
}

public class CraftingStation : MonoBehaviour
{
}

public class Humanoid : MonoBehaviour
{
}

public interface Hoverable
{
    string GetHoverText();
    string GetHoverName();
}

public interface Interactable
{
    bool Interact(Humanoid user, bool hold, bool alt);
    bool UseItem(Humanoid user, ItemDrop.ItemData item);
}

public class Localization
{
    private readonly Dictionary<string, string> m_words = new();

    public static Localization instance { get; } = new();

    public void AddWord(string key, string text) { m_words[key] = text; }

    /// <summary>
    /// Replaces each $word that it holds with its text.
    /// </summary>
    public string Localize(string text) => Regex.Replace(text, @"\$(\w+)", m => m_words.GetValueOrDefault(m.Groups[1].Value, m.Value));
}
