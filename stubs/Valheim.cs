// Plain stand-in for the game's own classes, which are not on these machines and are not rebuilt.
// They stand in the global namespace with the game's names. ObjectDB holds the game's materials that
// the plug-in's recipes name, ZNetScene the game's two crafting stations that they use.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance = null!;

    public List<GameObject> m_items = new[]
    {
        "BlackMetal", "Bronze", "Carapace", "Chain", "Coins", "DeerHide", "Eitr", "ElderBark", "FineWood",
        "Iron", "LeatherScraps", "LinenThread", "Resin", "Root", "ScaleHide", "Silver", "TrollHide",
        "TrophyDraugrElite", "TrophyFenring", "TrophyGoblin", "Wood"
    }.Select(name => new GameObject(name)).ToList();

    public List<Recipe> m_recipes = new();

    // Not inlined, so that a mod's Harmony patch on it runs.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake() => instance = this;

    public GameObject? GetItemPrefab(string name) => m_items.Find(item => item.name == name);
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance = null!;

    public List<GameObject> m_prefabs = new() { new GameObject("forge"), new GameObject("piece_workbench") };

    // Not inlined, so that a mod's Harmony patch on it runs.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake() => instance = this;

    public GameObject? GetPrefab(string name) => m_prefabs.Find(prefab => prefab.name == name);
}

public class Recipe : Object
{
    public GameObject m_item = null!;
    public int m_amount;
    public GameObject m_craftingStation = null!;
    public int m_minStationLevel;
    public Piece.Requirement[] m_resources = [];
}

public class Piece : MonoBehaviour
{
    public class Requirement
    {
        public GameObject m_resItem = null!;
        public int m_amount;
        public int m_amountPerLevel;
    }
}

public class Localization
{
    public static Localization instance { get; } = new();

    private readonly Dictionary<string, string> _words = new();

    /// <summary>Nothing here chooses a language, so it stays the game's default.</summary>
    public string GetSelectedLanguage() => "English";

    public void AddWord(string key, string text) => _words[key] = text;

    /// <summary>Replaces each <c>$key</c> that has a word with that word.</summary>
    public string Localize(string text) =>
        Regex.Replace(text, @"\$(\w+)", match => _words.GetValueOrDefault(match.Groups[1].Value, match.Value));
}
