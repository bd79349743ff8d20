/*
 * Overrides whether a tile shows as a variable letter, so that letters counted as stretch repeats
 * are displayed that way. Stretchability comes from the player's items plus those carried by
 * selected power-cartridge tiles, unpacked through Util. A tile already in the word is judged by
 * walking the word. A tile outside it is judged by counting the matching run at the word's end.
 * Returning true runs the original method; returning false with __result set to true forces the
 * variable display.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Llong;

[HarmonyPatch(typeof(Tile), nameof(Tile.IsDisplayingAsVariableLetter))]
class Tile_IsDisplayingAsVariableLetter_Patch
{
    static bool Prefix(ref bool __result, Tile __instance, TileSelectionManager tileSelectionManager = null, List<Tile> wordTiles = null)
    {
        if (__instance.MyGlyphType == GlyphType.PowerCartridge)
            return true;

        List<Item> items = GameStatics.GetPlayer().GetAllItems();

        // Callers may omit the manager, so the scene is searched for one; if none exists, the
        // original method decides.
        if (tileSelectionManager == null)
            tileSelectionManager = Object.FindFirstObjectByType<TileSelectionManager>();

        if (tileSelectionManager != null)
        {
            foreach (var tile in tileSelectionManager.GetTilesFromSelectedTiles())
            {
                if (tile.GetGlyphType() == GlyphType.PowerCartridge)
                {
                    items.Add(tile.ScatteredItem);
                }
            }
        }

        items = Util.UnpackItems(items);
        int stretchability = Stretchability.GetStretchabilityFromItems(items);

        if (stretchability == 0 || tileSelectionManager == null)
            return true;

        // Explicit word tiles win when non-empty; otherwise the current selection is the word
        // being judged.
        List<Tile> validTiles = wordTiles != null && wordTiles.Count() > 0 ? wordTiles : tileSelectionManager.GetTilesFromSelectedTiles();

        // Upper and lowercase tiles form separate words, so each case keeps its own previous tile
        // and repeat counter. A repeat raises the counter until it equals stretchability, and the
        // next repeat resets it to 0, starting a new run. With stretchability 1 and lowercase
        // a,a,a, the counters are 0,1,0, so only the second a is a stretched repeat.
        if (validTiles.Contains(__instance))
        {
            Tile lastUppercaseTile = null;
            Tile lastLowercaseTile = null;
            int currentUppercaseIncrement = 0;
            int currentLowercaseIncrement = 0;

            for (int i = 0; i < validTiles.Count(); i++)
            {
                if (validTiles[i].IsLowerCase)
                {
                    if (lastLowercaseTile != null && Stretchability.IsRepeat(lastLowercaseTile, validTiles[i]))
                    {
                        if (currentLowercaseIncrement < stretchability)
                        {
                            currentLowercaseIncrement++;
                        }
                        else
                        {
                            currentLowercaseIncrement = 0;
                        }
                    }
                    else
                    {
                        currentLowercaseIncrement = 0;
                    }

                    // When the loop reaches this tile, its counter decides: above 0 forces the
                    // variable display, 0 defers to the original.
                    if (validTiles[i] == __instance)
                    {
                        if (currentLowercaseIncrement > 0)
                        {
                            __result = true;
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    lastLowercaseTile = validTiles[i];
                }
                else
                {
                    if (lastUppercaseTile != null && Stretchability.IsRepeat(lastUppercaseTile, validTiles[i]))
                    {
                        if (currentUppercaseIncrement < stretchability)
                        {
                            currentUppercaseIncrement++;
                        }
                        else
                        {
                            currentUppercaseIncrement = 0;
                        }
                    }
                    else
                    {
                        currentUppercaseIncrement = 0;
                    }

                    if (validTiles[i] == __instance)
                    {
                        if (currentUppercaseIncrement > 0)
                        {
                            __result = true;
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    lastUppercaseTile = validTiles[i];
                }
            }
        }
        else
        {
            // For a tile outside the word, the target is the last same-case tile in it; a tile
            // whose case-sensitive representation differs defers to the original.
            if (validTiles.Count() == 0)
                return true;

            string targetRepresentation = "";
            bool isLowerCaseTarget = __instance.IsLowerCase;

            for (int i = 0; i < validTiles.Count(); i++)
            {
                if (validTiles[i].IsLowerCase == isLowerCaseTarget)
                {
                    targetRepresentation = Stretchability.GetCaseSensitiveStringRepresentation(validTiles[i]);
                }
            }

            if (targetRepresentation != Stretchability.GetCaseSensitiveStringRepresentation(__instance))
                return true;

            // Counts backwards over the trailing run of same-case tiles equal to the target,
            // stopping at the first different one and wrapping to 0 after reaching stretchability,
            // like the forward counter. With stretchability 1, a word ending in one a gives count
            // 0, so another a shows as variable; ending in a,a gives 1, so it does not.
            int count = -1;

            for (int i = validTiles.Count() - 1; i >= 0; i--)
            {
                if (validTiles[i].IsLowerCase == isLowerCaseTarget)
                {
                    if (Stretchability.GetCaseSensitiveStringRepresentation(validTiles[i]) == targetRepresentation)
                    {
                        if (count == stretchability)
                        {
                            count = 0;
                        }
                        else
                        {
                            count++;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (count < stretchability)
            {
                __result = true;
                return false;
            }

            return true;
        }

        return true;
    }
}
