/*
 * Sets each selection's wobbly flag from the tile's variable-letter state before populating, so
 * stretched repeats wobble.
 */
using HarmonyLib;

namespace Llong;

[HarmonyPatch(typeof(WordLetterController), nameof(WordLetterController.Populate))]
internal class WordLetterController_Populate_Patch
{
    static void Prefix(Tile tile, TileSelection tileSelection)
    {
        tileSelection.IsWobbly = tile.IsDisplayingAsVariableLetter();
    }
}
