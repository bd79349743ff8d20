/*
 * Lets words contain stretched letters. The prefix records the original tiles and stretchability
 * in __state. When both case groups pass the length check on their unstretched counts, it
 * substitutes the stretched tiles and drops the min and max length modifiers before the original
 * validates. The postfix then puts the stretch repeats back into the first upper and lowercase
 * word tile lists.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;

namespace Llong;

[HarmonyPatch(typeof(Vocabulary), "GetValidUpperAndLowerCaseWordsFromTiles")]
class Vocabulary_GetValidUpperAndLowerCaseWordsFromTiles_Patch
{
    class GetValidUpperAndLowerCaseWordsFromTiles_State
    {
        public List<Tile> AllTiles;
        public int Stretchability;
    }

    static void Prefix(ref IEnumerable<Tile> tiles, GridData gridData, ref List<BossModifier> bossModifiers, out GetValidUpperAndLowerCaseWordsFromTiles_State __state)
    {
        InventoryCache inventoryCache = new(tiles, gridData);

        __state = new GetValidUpperAndLowerCaseWordsFromTiles_State
        {
            AllTiles = tiles.ToList(),
            Stretchability = Stretchability.GetStretchability(inventoryCache)
        };

        int lowerCaseCount = tiles.Where(tile => tile.IsLowerCase).Count();
        int upperCaseCount = tiles.Count() - lowerCaseCount;
        bool wordsAreValid = true;

        if (lowerCaseCount > 0 && !Vocabulary.IsWordLengthValid(lowerCaseCount, bossModifiers))
            wordsAreValid = false;
        else if (upperCaseCount > 0 && !Vocabulary.IsWordLengthValid(upperCaseCount, bossModifiers))
            wordsAreValid = false;

        if (wordsAreValid)
        {
            // Length modifiers are removed because length was already checked above on the full
            // counts.
            tiles = Stretchability.ApplyStretching(__state.AllTiles, __state.Stretchability);

            bossModifiers = bossModifiers.Where(bossModifier => bossModifier is not MinWordLength and not MaxWordLength).ToList();
        }
    }

    static void Postfix(ref SubmittedWords __result, GetValidUpperAndLowerCaseWordsFromTiles_State __state)
    {
        if (__state.Stretchability == 0 || __result == null)
            return;

        int uppercaseLength = 0;
        int lowercaseLength = 0;
        int uppercaseStretchIncrement = 0;
        int lowercaseStretchIncrement = 0;
        Tile lastUppercaseTile = null;
        Tile lastLowercaseTile = null;

        // Uses the same per-case repeat rule as the other patches and inserts each counted repeat
        // at the number of same-case tiles before it, which is its position once earlier repeats
        // are back. With stretchability 1 and B,O,O,K, if WordTiles[0] is B,O,K, the second O goes
        // in at 2.
        for (int i = 0; i < __state.AllTiles.Count(); i++)
        {
            if (__state.AllTiles[i].IsLowerCase)
            {
                if (lastLowercaseTile != null && Stretchability.IsRepeat(lastLowercaseTile, __state.AllTiles[i]) && lowercaseStretchIncrement < __state.Stretchability)
                {
                    lowercaseStretchIncrement++;

                    __result.LowercaseWordTiles[0].Insert(lowercaseLength, __state.AllTiles[i]);
                }
                else
                {
                    lowercaseStretchIncrement = 0;
                }

                lowercaseLength++;
                lastLowercaseTile = __state.AllTiles[i];
            }
            else
            {
                if (lastUppercaseTile != null && Stretchability.IsRepeat(lastUppercaseTile, __state.AllTiles[i]) && uppercaseStretchIncrement < __state.Stretchability)
                {
                    uppercaseStretchIncrement++;

                    __result.WordTiles[0].Insert(uppercaseLength, __state.AllTiles[i]);
                }
                else
                {
                    uppercaseStretchIncrement = 0;
                }

                uppercaseLength++;
                lastUppercaseTile = __state.AllTiles[i];
            }
        }
    }
}
