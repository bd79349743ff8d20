/*
 * Harmony postfix on the InventoryCache constructor overload that takes word tiles. It merges the
 * player's items with those carried by power-cartridge tiles in the word, unpacks container items,
 * and caches the resulting stretchability on the new instance.
 */
using System;
using HarmonyLib;
using System.Collections.Generic;

namespace Llong;

[HarmonyPatch(typeof(InventoryCache))]
[HarmonyPatch(MethodType.Constructor)]
[HarmonyPatch(
    new Type[] {
        typeof(IEnumerable<Tile>),
        typeof(GridData)
    })]
class InventoryCache_CTOR_Patch
{
    static void Postfix(IEnumerable<Tile> currentWordTiles, InventoryCache __instance)
    {
        List<Item> items = GameStatics.GetPlayer().GetAllItems();

        foreach (var tile in currentWordTiles)
        {
            if (tile.GetGlyphType() == GlyphType.PowerCartridge)
            {
                items.Add(tile.ScatteredItem);
            }
        }

        items = Util.UnpackItems(items);
        int stretchability = Stretchability.GetStretchabilityFromItems(items);
        Stretchability.CacheStretchability(__instance, stretchability);
    }
}
