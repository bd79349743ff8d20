using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Llong.Unlocks;

namespace Llong;

/// <summary>
/// The stretch rules: how many times a letter may repeat, and which tiles of a selection are
/// stretches of the letter before them.
/// </summary>
static class Stretchability
{
    // The limit kept with each InventoryCache, so it is counted once per cache.
    static readonly ConditionalWeakTable<InventoryCache, object> cachedStretchability = new();

    /// <summary>
    /// The stretch limit is the sum of component 0 over every Spaghetti. Items held inside other
    /// items must already be unpacked.
    /// </summary>
    public static int GetStretchabilityFromItems(List<Item> items)
    {
        return items.OfType<Spaghetti>().Sum(spaghetti => spaghetti.UpgradeableComponents[0].VariableValue);
    }

    public static void CacheStretchability(InventoryCache inventoryCache, int stretchability)
    {
        cachedStretchability.AddOrUpdate(inventoryCache, stretchability);
    }

    // A cache that holds no limit gives 0.
    public static int GetStretchability(InventoryCache inventoryCache)
    {
        return cachedStretchability.TryGetValue(inventoryCache, out object stretchability) ? (int)stretchability : 0;
    }

    public static string GetCaseSensitiveStringRepresentation(Tile tile)
    {
        string representation = tile.GetStringRepresentation();
        return tile.IsLowerCase ? representation : representation.ToUpper();
    }

    // The same letter in the same case.
    public static bool IsRepeat(Tile previous, Tile tile)
    {
        return GetCaseSensitiveStringRepresentation(previous) == GetCaseSensitiveStringRepresentation(tile);
    }

    /// <summary>
    /// Returns the tiles less the stretches. Per case, a tile that repeats the last tile of its
    /// case while that case's count is below the limit is a stretch and raises the count. Any
    /// other tile resets it. With limit 1, "LLONG" gives "LONG" and "LLL" gives "LL".
    /// </summary>
    public static List<Tile> ApplyStretching(List<Tile> tiles, int stretchability)
    {
        List<Tile> unstretchedTiles = new();
        Tile lastUppercaseTile = null;
        Tile lastLowercaseTile = null;
        int uppercaseIncrement = 0;
        int lowercaseIncrement = 0;

        foreach (var tile in tiles)
        {
            Tile lastTile = tile.IsLowerCase ? lastLowercaseTile : lastUppercaseTile;
            ref int increment = ref tile.IsLowerCase ? ref lowercaseIncrement : ref uppercaseIncrement;

            if (lastTile != null && IsRepeat(lastTile, tile) && increment < stretchability)
            {
                increment++;
            }
            else
            {
                increment = 0;
                unstretchedTiles.Add(tile);
            }

            if (tile.IsLowerCase)
                lastLowercaseTile = tile;
            else
                lastUppercaseTile = tile;
        }

        return unstretchedTiles;
    }

    /// <summary>
    /// How many leading tiles a word of the given length spans: the most that stretching takes
    /// down to that length, so the stretches right after its last letter count in. All the tiles
    /// when there are too few.
    /// </summary>
    public static int GetStretchedLength(List<Tile> tiles, int stretchability, int length)
    {
        // Stretching keeps a prefix's tiles as they were, so the word ends just before the first
        // letter that stretching keeps past it.
        List<Tile> unstretchedTiles = ApplyStretching(tiles, stretchability);

        return unstretchedTiles.Count <= length ? tiles.Count : tiles.IndexOf(unstretchedTiles[length]);
    }
}
