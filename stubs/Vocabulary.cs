// Stand-in for the word game's word checks. The word list is Debian's wamerican.

public static class Vocabulary
{
    // Read once: the words made of letters only, compared without case.
    static readonly HashSet<string> words = new(
        File.ReadLines("/usr/share/dict/words").Where(word => word.All(char.IsLetter)),
        StringComparer.OrdinalIgnoreCase);

    public static bool IsWordLengthValid(int length, List<BossModifier> bossModifiers)
    {
        return bossModifiers.OfType<MinWordLength>().All(min => length >= min.Length)
            && bossModifiers.OfType<MaxWordLength>().All(max => length <= max.Length);
    }

    /// <summary>
    /// The uppercase tiles make one word and the lowercase tiles another, in order. Each case that
    /// has tiles must be a listed word of a valid length, else the result is null.
    /// </summary>
    public static SubmittedWords GetValidUpperAndLowerCaseWordsFromTiles(IEnumerable<Tile> tiles, List<BossModifier> bossModifiers, GridData gridData, InventoryCache inventoryCache)
    {
        List<Tile> uppercaseTiles = tiles.Where(tile => !tile.IsLowerCase).ToList();
        List<Tile> lowercaseTiles = tiles.Where(tile => tile.IsLowerCase).ToList();
        string uppercaseWord = Spell(uppercaseTiles);
        string lowercaseWord = Spell(lowercaseTiles);

        if (uppercaseTiles.Count + lowercaseTiles.Count == 0 || !IsValidOrEmpty(uppercaseWord, bossModifiers) || !IsValidOrEmpty(lowercaseWord, bossModifiers))
            return null;

        SubmittedWords submittedWords = new();

        if (uppercaseTiles.Count > 0)
        {
            submittedWords.Words.Add(uppercaseWord);
            submittedWords.WordTiles.Add(uppercaseTiles);
        }

        if (lowercaseTiles.Count > 0)
        {
            submittedWords.LowercaseWords.Add(lowercaseWord);
            submittedWords.LowercaseWordTiles.Add(lowercaseTiles);
        }

        return submittedWords;
    }

    public static SubmittedWords GetConcatenatedValidWordsFromTiles(List<Tile> tiles, GridData gridData, List<BossModifier> bossModifiers)
    {
        return GetValidUpperAndLowerCaseWordsFromTiles(tiles, bossModifiers, gridData, new InventoryCache(tiles, gridData));
    }

    static string TryGetAccumulatorWordFromTiles(InventoryCache inventoryCache, IEnumerable<Tile> tiles, GridData gridData)
    {
        string spelled = Spell(tiles);
        return inventoryCache.PertinentAccumulatorWords.Find(word => word == spelled);
    }

    static bool IsValidOrEmpty(string word, List<BossModifier> bossModifiers)
    {
        return word.Length == 0 || (words.Contains(word) && IsWordLengthValid(word.Length, bossModifiers));
    }

    // The tiles' letters, each in its tile's case.
    static string Spell(IEnumerable<Tile> tiles)
    {
        return string.Concat(tiles.Select(tile => tile.IsLowerCase ? tile.GetStringRepresentation() : tile.GetStringRepresentation().ToUpperInvariant()));
    }
}
