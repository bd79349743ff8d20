/*
 * Replaces the search for a word split when stretchability is nonzero, and lets the original run
 * when it is zero. It first tries each accumulator pair, matching a stretched prefix to the
 * uppercase word and the rest to its lowercase partner. Next it tries the whole tile list as one
 * word through GetValidUpperAndLowerCaseWordsFromTiles, which its own patch stretches. Last it
 * tries every split point that does not cut a stretch run. When nothing matches, it returns null
 * without running the original.
 */
using System.Reflection;
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;

namespace Llong;

[HarmonyPatch(typeof(Vocabulary), "GetConcatenatedValidWordsFromTiles")]
class Vocabulary_GetConcatenatedValidWordsFromTiles_Patch
{
    public static bool Prefix(List<Tile> tiles, GridData gridData, List<BossModifier> bossModifiers, out SubmittedWords __result)
    {
        // Constructing the cache runs the constructor postfix, which caches the stretchability
        // read next.
        InventoryCache currentInventoryCache = new InventoryCache(tiles, gridData);

        if (Stretchability.GetStretchability(currentInventoryCache) == 0)
        {
            __result = null;
            return true;
        }

        // PertinentAccumulatorWords is reused as a one-word filter, so
        // TryGetAccumulatorWordFromTiles, a private method reached by reflection, checks only the
        // current candidate.
        currentInventoryCache.PertinentAccumulatorWords.Clear();
        List<string> accumulatorUppercaseWords = currentInventoryCache.PertinentAccumulatorPairs.Select(pair => pair[0]).ToList();
        List<string> accumulatorLowercaseWords = currentInventoryCache.PertinentAccumulatorPairs.Select(pair => pair[1]).ToList();
        int stretchability = Stretchability.GetStretchability(currentInventoryCache);
        MethodInfo tryGetAccumulatorWordFromTiles = AccessTools.Method(typeof(Vocabulary), "TryGetAccumulatorWordFromTiles", new System.Type[] { typeof(InventoryCache), typeof(IEnumerable<Tile>), typeof(GridData) });

        foreach (var accumulatorWord in accumulatorUppercaseWords)
        {
            currentInventoryCache.PertinentAccumulatorWords.Clear();
            currentInventoryCache.PertinentAccumulatorWords.Add(accumulatorWord);

            // The first stretchedLength tiles form the first half. Both halves are stretched
            // before matching, but the returned WordTiles hold the unstretched tiles.
            int stretchedLength = Stretchability.GetStretchedLength(tiles, stretchability, accumulatorWord.Length);

            List<Tile> firstHalfOfTiles = tiles.Take(stretchedLength).ToList();
            string firstHalfWord = tryGetAccumulatorWordFromTiles.Invoke(null, new object[] { currentInventoryCache, Stretchability.ApplyStretching(firstHalfOfTiles, stretchability), gridData }) as string;

            if (firstHalfWord != null)
            {
                // IndexOf finds this uppercase word's pair, whose lowercase word then filters the
                // second half.
                int pairIndex = accumulatorUppercaseWords.IndexOf(accumulatorWord);
                currentInventoryCache.PertinentAccumulatorWords.Clear();
                currentInventoryCache.PertinentAccumulatorWords.Add(accumulatorLowercaseWords[pairIndex]);

                List<Tile> secondHalfOfTiles = tiles.Skip(stretchedLength).ToList();
                string secondHalfWord = tryGetAccumulatorWordFromTiles.Invoke(null, new object[] { currentInventoryCache, Stretchability.ApplyStretching(secondHalfOfTiles, stretchability), gridData }) as string;

                if (secondHalfWord != null)
                {
                    __result = new SubmittedWords
                    {
                        Words = new List<string> { firstHalfWord, secondHalfWord },
                        WordTiles = new List<List<Tile>> { tiles.Take(stretchedLength).ToList(), tiles.Skip(stretchedLength).ToList() }
                    };

                    return false;
                }
            }
        }

        var submittedWords = Vocabulary.GetValidUpperAndLowerCaseWordsFromTiles(tiles, bossModifiers, gridData, currentInventoryCache);

        if (submittedWords != null)
        {
            __result = submittedWords;
            return false;
        }

        currentInventoryCache.PertinentAccumulatorWords.Clear();

        int currentUppercaseIncrement = 0;
        int currentLowercaseIncrement = 0;
        Tile lastUppercaseTile = null;
        Tile lastLowercaseTile = null;

        // Each index i is a candidate split between tiles[i-1] and tiles[i]. Per case, a repeat of
        // the last tile within the stretch budget marks i as inside a run. i is also rejected when
        // the next tile of the other case would continue that case's run, since cutting there
        // would separate it.
        for (int i = 0; i < tiles.Count(); i++)
        {
            bool endingOnUppercase = false;
            bool endingOnLowercase = false;

            if (tiles[i].IsLowerCase)
            {
                if (lastLowercaseTile != null && Stretchability.IsRepeat(lastLowercaseTile, tiles[i]))
                {
                    if (currentLowercaseIncrement < stretchability)
                    {
                        endingOnLowercase = true;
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

                // Cases interleave, so a lowercase tile can sit inside an uppercase run: with
                // stretchability 1 and tiles B,a,B, the B at 2 repeats the B at 0, so the split at
                // 1 is refused.
                if (!endingOnLowercase && currentUppercaseIncrement < stretchability && lastUppercaseTile != null)
                {
                    for (int j = i + 1; j < tiles.Count(); j++)
                    {
                        if (!tiles[j].IsLowerCase)
                        {
                            endingOnUppercase = Stretchability.IsRepeat(lastUppercaseTile, tiles[j]);
                            break;
                        }
                    }
                }

                lastLowercaseTile = tiles[i];
            }
            else
            {
                if (lastUppercaseTile != null && Stretchability.IsRepeat(lastUppercaseTile, tiles[i]))
                {
                    if (currentUppercaseIncrement < stretchability)
                    {
                        endingOnUppercase = true;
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

                if (!endingOnUppercase && currentLowercaseIncrement < stretchability && lastLowercaseTile != null)
                {
                    for (int j = i + 1; j < tiles.Count(); j++)
                    {
                        if (tiles[j].IsLowerCase)
                        {
                            endingOnLowercase = Stretchability.IsRepeat(lastLowercaseTile, tiles[j]);
                            break;
                        }
                    }
                }

                lastUppercaseTile = tiles[i];
            }

            // A split at 0 would leave an empty first half.
            if (i <= 0 || endingOnUppercase || endingOnLowercase)
                continue;

            // Both halves go through the patched single-word check, and the first split where both
            // succeed returns their words and tiles concatenated in order.
            var firstHalfWords = Vocabulary.GetValidUpperAndLowerCaseWordsFromTiles(tiles.Take(i).ToList(), bossModifiers, gridData, currentInventoryCache);

            if (firstHalfWords == null)
                continue;

            var secondHalfWords = Vocabulary.GetValidUpperAndLowerCaseWordsFromTiles(tiles.Skip(i).ToList(), bossModifiers, gridData, currentInventoryCache);

            if (secondHalfWords != null)
            {
                __result = new SubmittedWords
                {
                    Words = firstHalfWords.Words.Concat(secondHalfWords.Words).ToList(),
                    WordTiles = firstHalfWords.WordTiles.Concat(secondHalfWords.WordTiles).ToList(),
                    LowercaseWords = firstHalfWords.LowercaseWords.Concat(secondHalfWords.LowercaseWords).ToList(),
                    LowercaseWordTiles = firstHalfWords.LowercaseWordTiles.Concat(secondHalfWords.LowercaseWordTiles).ToList()
                };

                return false;
            }
        }

        // Returning false with null skips the original, so with nonzero stretchability only these
        // searches decide.
        __result = null;
        return false;
    }
}
