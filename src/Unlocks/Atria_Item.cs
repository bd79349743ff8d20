/*
 * Defines an item that, at the start of each grid, counts the runs of repeated letters in the
 * previous word and turns scatter-target tiles into hearts, VariableValue of them per run. Also
 * defines the achievement that unlocks it as a crown reward.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Llong.Unlocks;

class Atria : Item
{
    public Atria() : base()
    {
        Name = "Atria";
        SpriteData.Add(new LlongItemData(ItemSpriteUsage.InventoryUI, "revolvinghearts"));
        Rarity = ItemRarity.Common;
        Cost = 9;
        Tags = new()
        {
            ItemTag.Copy,
            ItemTag.DuplicateSelf
        };
        DependencyTags = new();
        UpgradeableComponents.Add(new(1, 2, 2));
        ItemFunctionTags = new()
        {
            ItemFunctionTag.Scatter,
        };
        RelevantColours = new();
    }

    public override string GetDescription()
    {
        return string.Format("Each set of repeated letters scatters {0}{1}{0} {2}s onto the next grid", GameStatics.ZeroWidthCharacter, UpgradeableComponents[0].VariableValue, PlayingCardUtility.GetFontTaggedSuitIcon(Suit.Hearts));
    }

    /// <summary>
    /// Counts maximal runs of two or more adjacent tiles with equal string representations, each
    /// run once whatever its length: BOOKKEEPER gives 3 (OO, KK, EE) and AAA gives 1.
    /// </summary>
    private int CountRepeatSets(List<Tile> tiles)
    {
        string previousTile = null;
        string currentTile = null;
        bool oneInThisSet = false;
        int setNumber = 0;

        for (int i = 0; i < tiles.Count; i++)
        {
            currentTile = tiles[i].GetStringRepresentation();

            if (previousTile == currentTile)
            {
                if (!oneInThisSet)
                {
                    setNumber++;
                    oneInThisSet = true;
                }
            }
            else
            {
                oneInThisSet = false;
            }

            previousTile = currentTile;
        }

        return setNumber;
    }

    public override GridData ApplyStartOfGridEffect(GridData gridData, int gridNumber, int numberOfGrids, List<HistoricWord> previousWords, List<BoardGenVizInfo> vizSteps, bool isReroll)
    {
        // Only the last historic word is read; with no word yet, the grid is returned untouched.
        if (previousWords.Count == 0)
        {
            return gridData;
        }

        int repeatSets = CountRepeatSets(previousWords[previousWords.Count - 1].Tiles);

        if (repeatSets == 0)
        {
            return gridData;
        }

        List<Tile> targetTiles = new();

        // Each pass asks for a fresh scatter target and skips a null one, so fewer hearts than
        // runs times value can be placed.
        for (int i = 0; i < repeatSets * UpgradeableComponents[0].VariableValue; i++)
        {
            Tile target = GridUtility.Singleton.GetTileForItemScatter(gridData, TileType.PlayerPiece, GlyphType.Heart);

            if (target != null)
            {
                target.SetSuit(Suit.Hearts);
                targetTiles.Add(target);
            }
        }

        if (targetTiles.Count > 0)
        {
            // A visualization step is recorded only when something was placed, and it reuses the
            // consumable tiles of the latest step, so vizSteps must already hold one.
            vizSteps.Add(new BoardGenVizInfo(gridData, this, targetTiles, false, null, false, false, true, vizSteps[vizSteps.Count - 1].PlayerConsumableTiles));
        }

        return gridData;
    }
}

class AtriaUnlock : Achievement
{
    public AtriaUnlock() : base()
    {
        Name = "Contract and Expand";
        SteamAchievementName = "ACH_INVITATION_ONLY";
        TypeOfItemUnlocked = typeof(Atria);
        IsCrownReward = true;
        CrownRewardLevel = 5;
        CrownRewardCharacter = new LlongCharacter();
    }
}
