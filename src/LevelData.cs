using System.Linq;
using UnityEngine;

// The level now played in the older game: its theme, number, time per model and the wardrobes it offers.
public class LevelData
{
    public static int themeNumber = 1;
    public static int levelNumber = 1;
    public static int time;
    public static int maxGirls = 3;
    public static bool fromTutorial;
    public static int[] energyCosts = InventoryHandler.ThemeEnergyCost;
    public static Wardrobe levelEyes, levelLips, levelHair, levelDresses, levelShoes, levelEarrings, levelNecklaces, levelAccessories;

    // Five levels per theme; LevelTime holds them theme after theme, and a theme past its end takes the last entry.
    public static void SetLevelConstants(int n)
    {
        levelNumber = n;
        int[] times = InventoryHandler.LevelTime;
        time = times[Mathf.Min((themeNumber - 1) * 5 + n, times.Length) - 1];
        int[] themes = getLevelThemes();
        levelEyes = Load("eyes", GameData.eyeThemes, themes);
        levelLips = Load("lips", GameData.lipThemes, themes);
        levelHair = Load("hair", GameData.hairThemes, themes);
        levelDresses = Load("dresses", themes);
        levelShoes = Load("shoes", themes);
        levelEarrings = Load("earrings", themes);
        levelNecklaces = Load("necklaces", themes);
        levelAccessories = Load("accessories", themes);
    }

    static Wardrobe Load(string type, int[][] table, int[] themes)
    {
        return new Wardrobe(type, themes.SelectMany(t => table[t - 1]).Distinct().ToArray());
    }

    // Every element of the type in the level XML whose theme is one of the level's.
    static Wardrobe Load(string type, int[] themes)
    {
        XMLNode node = GameData.LevelXML.GetNode(type + ">0");
        Wardrobe w = new Wardrobe(type, node == null ? new int[0] : node.Keys.Cast<string>().Where(k => k.StartsWith("e")).Select(k => int.Parse(k.Substring(1))).OrderBy(e => e).ToArray());
        w.items.RemoveAll(i => !themes.Contains(i.theme));
        return w;
    }

    public static int getLevelEnergyCost()
    {
        return energyCosts[Mathf.Min(themeNumber, energyCosts.Length) - 1];
    }

    public static int[] getLevelThemes()
    {
        return new int[] { themeNumber };
    }
}
