/*
 * Defines a special item whose first component is how many times a letter may be stretched, as its
 * description states, and whose second is the tile-score multiplier for repeated letters. Upgrade
 * keeps the DoubleTile function tag in step with the second component, and ApplyTileBonus applies
 * the multiplier during scoring.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Llong.Unlocks;

class Spaghetti : Item
{
    public Spaghetti() : base()
    {
        Name = "Spaghetti";
        SpriteData.Add(new LlongItemData(ItemSpriteUsage.InventoryUI, "spaghetti"));
        Rarity = ItemRarity.Special;
        UpgradeableComponents = new()
        {
            new(1, 1, 1),
            new(1, 1, 1)
        };
        PinColors = new()
        {
            new Color32(110, 255, 60, 255),
            new Color32(230, 191, 85, 255)
        };
        ItemFunctionTags = new();
    }

    public override string GetDescription()
    {
        string toReturn = string.Format("You can stretch each letter up to {0}{1}{0} time{2}", GameStatics.ZeroWidthCharacter, UpgradeableComponents[0].VariableValue, CheckPlural("s", UpgradeableComponents[0].VariableValue));

        if (UpgradeableComponents[1].VariableValue > 1)
        {
            string multiplierString = string.Format("Repeated letters get {0}x{1}{0} TILE SCORE", GameStatics.ZeroWidthCharacter, UpgradeableComponents[1].VariableValue);
            toReturn = string.Join(". ", toReturn, multiplierString);
        }

        return toReturn;
    }

    public override void Upgrade(int componentIndex, bool upgradingBoth = false)
    {
        // Upgrading both raises each component once through the single-component path, so the tag
        // check below runs for each.
        if (upgradingBoth)
        {
            Upgrade(0, false);
            Upgrade(1, false);
            return;
        }

        base.Upgrade(componentIndex);

        // DoubleTile is added once the second component reaches level 2; the Contains check stops
        // duplicates on later upgrades.
        if (UpgradeableComponents[1].Level >= 2 && !ItemFunctionTags.Contains(ItemFunctionTag.DoubleTile))
        {
            ItemFunctionTags.Add(ItemFunctionTag.DoubleTile);
        }
    }

    public override void ApplyTileBonus(ScoreCalcVizInfo step, int index, List<Tile> tiles, List<TileSelection> selections, List<HistoricWord> previousWords, GridData gridData)
    {
        if (tiles.Count <= 1)
            return;

        // A tile counts as repeated if it equals either neighbour, so in BOOK both O tiles, at 1
        // and 2, are multiplied.
        if (
            (index > 0 && tiles[index].GetStringRepresentation() == tiles[index - 1].GetStringRepresentation()) ||
            (index + 1 < tiles.Count && tiles[index].GetStringRepresentation() == tiles[index + 1].GetStringRepresentation())
            )
        {
            step.TileScores[index] *= UpgradeableComponents[1].VariableValue;
            step.TileScoreMultipliers[index] = UpgradeableComponents[1].VariableValue;
        }
    }
}
