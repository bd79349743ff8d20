// Stand-in for the word game that hosts Llong: only the members that the mod, the example and the
// tests call, each doing the plain work that its name says.
using UnityEngine;

public enum ItemSpriteUsage { InventoryUI }
public enum ItemRarity { Common, Uncommon, Special }
public enum ItemTag { Copy, DuplicateSelf }
public enum ItemFunctionTag { Scatter, DoubleTile }
public enum Suit { Hearts }
public enum GlyphType { None, Heart, PowerCartridge }
public enum TileType { PlayerPiece }

public static class GameStatics
{
    public const string ZeroWidthCharacter = "\u200B";
    public static readonly List<Character> Characters = new();
    public static readonly List<Achievement> Achievements = new();
    static readonly Player player = new();

    public static Player GetPlayer() => player;
}

public class Player
{
    public List<Item> Items = new();
    // Each pair holds an uppercase word and its lowercase partner.
    public List<string[]> AccumulatorPairs = new();

    public List<Item> GetAllItems() => Items.ToList();
}

public class Character
{
    public string Name;
    public List<Item> StartingItems = new();
}

public class Achievement
{
    public string Name;
    public string SteamAchievementName;
    public Type TypeOfItemUnlocked;
    public bool IsCrownReward;
    public int CrownRewardLevel;
    public Character CrownRewardCharacter;
}

public class ItemSpriteData(ItemSpriteUsage usage, string assetPath)
{
    public ItemSpriteUsage Usage = usage;
    public string AssetPath = assetPath;
}

public class UpgradeableComponent(int level, int baseValue, int increment)
{
    public int Level = level;

    public int VariableValue => baseValue + (Level - 1) * increment;
}

public class Item
{
    public string Name;
    public List<ItemSpriteData> SpriteData = new();
    public ItemRarity Rarity;
    public int Cost;
    public List<ItemTag> Tags = new();
    public List<ItemTag> DependencyTags = new();
    public List<UpgradeableComponent> UpgradeableComponents = new();
    public List<ItemFunctionTag> ItemFunctionTags = new();
    public List<Color32> RelevantColours = new();
    public List<Color32> PinColors = new();

    public string CheckPlural(string suffix, int value) => value == 1 ? "" : suffix;

    public virtual string GetDescription() => "";

    public virtual void Upgrade(int componentIndex, bool upgradingBoth = false)
    {
        foreach (var component in upgradingBoth ? UpgradeableComponents : [UpgradeableComponents[componentIndex]])
            component.Level++;
    }

    public virtual GridData ApplyStartOfGridEffect(GridData gridData, int gridNumber, int numberOfGrids, List<HistoricWord> previousWords, List<BoardGenVizInfo> vizSteps, bool isReroll) => gridData;

    public virtual void ApplyWordBonus(ScoreCalcVizInfo step, int gridNumber, List<Tile> tiles, List<string> words, List<TileSelection> selections, List<HistoricWord> previousWords, GridData gridData, List<Tile> allTiles = null) { }

    public virtual void ApplyTileBonus(ScoreCalcVizInfo step, int index, List<Tile> tiles, List<TileSelection> selections, List<HistoricWord> previousWords, GridData gridData) { }
}

// Items that hold other items.
public class RandomAccessMemory : Item { public List<Item> ItemsInMemory = new(); }
public class Frankenstein : Item { public List<Item> StitchedItems = new(); }
public class Snapshot : Item { public Item SnapshottedItem; }
public class IceCube : Item { public Item FrozenItem; }

public class Tile
{
    public char Letter;
    public int Number;
    public List<int> FractionNumbers = new();
    public TileType PieceType;
    public bool IsWhitePiece;
    public bool IsEmptyTile;
    public bool IsLowerCase;
    public Item ScatteredItem;
    public GlyphType MyGlyphType;
    public Suit? MySuit;

    public bool IsEmpty() => IsEmptyTile;

    public GlyphType GetGlyphType() => MyGlyphType;

    public string GetStringRepresentation() => char.ToLowerInvariant(Letter).ToString();

    public void SetSuit(Suit suit)
    {
        MySuit = suit;
        MyGlyphType = GlyphType.Heart;
    }

    // Only wildcard letters display as variable, and this stand-in has none.
    public bool IsDisplayingAsVariableLetter(TileSelectionManager tileSelectionManager = null, List<Tile> wordTiles = null) => false;
}

public class GridData
{
    public List<Tile> Tiles = new();

    public List<Tile> GetAvailableTiles() => Tiles.Where(tile => tile.MyGlyphType == GlyphType.None).ToList();
}

public class GridUtility
{
    public static readonly GridUtility Singleton = new();

    public Tile GetTileForItemScatter(GridData gridData, TileType tileType, GlyphType glyphType, List<Tile> availableTiles = null)
    {
        availableTiles ??= gridData.GetAvailableTiles();
        return availableTiles.Count == 0 ? null : availableTiles[UnityEngine.Random.Range(0, availableTiles.Count)];
    }
}

public class HistoricWord
{
    public List<Tile> Tiles = new();
}

public class BoardGenVizInfo
{
    public Item Item;
    public List<Tile> Tiles;
    public List<Tile> PlayerConsumableTiles;

    // Only the scattering item, its tiles and the consumable tiles are kept.
    public BoardGenVizInfo(GridData gridData, Item item, List<Tile> tiles, bool isReroll, object source, bool isBoss, bool isShuffle, bool isHeart, List<Tile> playerConsumableTiles)
    {
        Item = item;
        Tiles = tiles;
        PlayerConsumableTiles = playerConsumableTiles;
    }
}

public class ScoreCalcVizInfo
{
    public Item RelevantItem;
    public List<Tile> LettersInWordToPulse = new();
    public List<int> TileScores = new();
    public List<int> TileScoreMultipliers = new();
}

public class TileSelection
{
    public bool IsWobbly;
}

public class WordLetterController : MonoBehaviour
{
    public Tile Tile;
    public TileSelection TileSelection;

    public void Populate(Tile tile, TileSelection tileSelection)
    {
        Tile = tile;
        TileSelection = tileSelection;
    }
}

public class TileSelectionManager : MonoBehaviour
{
    public List<Tile> SelectedTiles = new();

    public List<Tile> GetTilesFromSelectedTiles() => SelectedTiles.ToList();
}

public class InventoryCache
{
    public List<string[]> PertinentAccumulatorPairs;
    public List<string> PertinentAccumulatorWords;

    public InventoryCache(IEnumerable<Tile> currentWordTiles, GridData gridData)
    {
        PertinentAccumulatorPairs = GameStatics.GetPlayer().AccumulatorPairs.Select(pair => pair.ToArray()).ToList();
        PertinentAccumulatorWords = PertinentAccumulatorPairs.SelectMany(pair => pair).ToList();
    }
}

public class BossModifier { }
public class MinWordLength(int length) : BossModifier { public int Length = length; }
public class MaxWordLength(int length) : BossModifier { public int Length = length; }

public class SubmittedWords
{
    public List<string> Words = new();
    public List<string> LowercaseWords = new();
    public List<List<Tile>> WordTiles = new();
    public List<List<Tile>> LowercaseWordTiles = new();
}

public static class PlayingCardUtility
{
    public static string GetFontTaggedSuitIcon(Suit suit) => $"<sprite name=\"{suit}\">";
}
