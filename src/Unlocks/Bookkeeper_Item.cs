/*
 * Defines an item that remembers one tile from each submitted word containing a double letter and,
 * at the start of every grid, recreates all remembered tiles on the board; also defines its
 * crown-reward achievement. ApplyWordBonus grows TilesRemembered, and ApplyStartOfGridEffect reads
 * it, copying each remembered glyph onto a scatter target through CopyGlyphFromTile. Nothing here
 * removes entries, so scatters accumulate across words.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Llong.Unlocks;

class Bookkeeper : Item
{
    // tiles also contain the items inside of them
    // the thing actually being scattered
    public List<Tile> TilesRemembered = new();

    public Bookkeeper() : base()
    {
        Name = "Bookkeeper";
        SpriteData.Add(new LlongItemData(ItemSpriteUsage.InventoryUI, "shush"));
        Rarity = ItemRarity.Uncommon;
        Cost = 30;
        Tags = new();
        DependencyTags = new();
        ItemFunctionTags = new()
        {
            ItemFunctionTag.Scatter,
        };
        RelevantColours = new();
    }

    public override string GetDescription()
    {
        string toReturn;
        if (TilesRemembered.Count > 0)
            toReturn = "Scatters: " + string.Join(", ", TilesRemembered.Select(tile => tile.GetStringRepresentation().ToUpper()));
        else
            toReturn = "Does nothing";

        return string.Join("<br><br>", toReturn, "(Submit a word with a double letter to improve this)");
    }

    /// <summary>
    /// Copies letter, number, fractions, piece data and glyph type onto destination; the fraction
    /// list is copied so the two tiles do not share one list.
    /// </summary>
    private void CopyGlyphFromTile(Tile source, Tile destination)
    {
        destination.Letter = source.Letter;
        destination.Number = source.Number;
        destination.FractionNumbers = source.FractionNumbers.ToList();
        destination.PieceType = source.PieceType;
        destination.IsWhitePiece = source.IsWhitePiece;
        destination.IsEmptyTile = source.IsEmpty();

        // A scattered item is rebuilt as a new instance of the same type, which needs a
        // parameterless constructor, then upgraded Level - 1 times so its first component matches
        // the source. A level-3 source gets two Upgrade(0) calls; other components keep their
        // defaults.
        if (source.ScatteredItem != null)
        {
            Item newItem = System.Activator.CreateInstance(source.ScatteredItem.GetType()) as Item;

            if (source.ScatteredItem.UpgradeableComponents.Count > 0)
            {
                if (source.ScatteredItem.UpgradeableComponents[0].Level > 1)
                {
                    for (int i = 0; i < source.ScatteredItem.UpgradeableComponents[0].Level - 1; i++)
                    {
                        newItem.Upgrade(0);
                    }
                }
            }

            destination.ScatteredItem = newItem;
        }

        destination.MyGlyphType = source.GetGlyphType();
    }

    public override GridData ApplyStartOfGridEffect(GridData gridData, int gridNumber, int numberOfGrids, List<HistoricWord> previousWords, List<BoardGenVizInfo> vizSteps, bool isReroll)
    {
        List<Tile> targetTiles = new();
        List<Tile> availableTiles = gridData.GetAvailableTiles();

        List<Tile> remainingTiles = TilesRemembered.ToList(); // copy to guarantee unique
        // Picks remembered tiles in random order without repeats. Each chosen target leaves
        // availableTiles, so no grid tile gets two copies, and a remembered tile with no target is
        // dropped for this grid.
        for (int i = 0; i < TilesRemembered.Count; i++)
        {
            Tile rememberedTile = remainingTiles[Random.Range(0, remainingTiles.Count)];
            remainingTiles.Remove(rememberedTile);

            Tile target = GridUtility.Singleton.GetTileForItemScatter(gridData, TileType.PlayerPiece, rememberedTile.GetGlyphType(), availableTiles);

            if (target != null)
            {
                availableTiles.Remove(target);
                CopyGlyphFromTile(rememberedTile, target);
                targetTiles.Add(target);
            }
        }

        if (targetTiles.Count > 0)
        {
            // Borrows the consumable tiles of the latest viz step, which must exist.
            vizSteps.Add(new BoardGenVizInfo(gridData, this, targetTiles, false, null, false, false, false, vizSteps[vizSteps.Count - 1].PlayerConsumableTiles));
        }

        return gridData;
    }

    public override void ApplyWordBonus(ScoreCalcVizInfo step, int gridNumber, List<Tile> tiles, List<string> words, List<TileSelection> selections, List<HistoricWord> previousWords, GridData gridData, List<Tile> allTiles = null)
    {
        // Only the first adjacent pair with equal representations counts: in LETTER the tiles at 2
        // and 3 match, tiles[2] is remembered and both pulse. Each word adds at most one tile.
        if (tiles.Count < 2)
        {
            return;
        }

        string previous = null;
        string current;
        int index = 0;

        for (int i = 0; i < tiles.Count; i++)
        {
            current = tiles[i].GetStringRepresentation();

            if (previous == current)
            {
                TilesRemembered.Add(tiles[i - 1]);
                index = i;
                break;
            }

            previous = current;
        }

        // index stays 0 when no pair is found, since a match can only occur at 1 or later.
        if (index > 0)
        {
            step.RelevantItem = this;
            step.LettersInWordToPulse = new() { tiles[index - 1], tiles[index] };
        }
    }
}

class BookkeeperUnlock : Achievement
{
    public BookkeeperUnlock() : base()
    {
        Name = "Knowledge Hoard";
        SteamAchievementName = "ACH_INVITATION_ONLY";
        TypeOfItemUnlocked = typeof(Bookkeeper);
        IsCrownReward = true;
        CrownRewardLevel = 7;
        CrownRewardCharacter = new LlongCharacter();
    }
}
