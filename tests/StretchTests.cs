/*
 * Tests that, while Spaghetti is held, a submitted selection drops the repeats of a letter in the
 * same case, up to the limit, before the word check. Each test starts from ModTest's empty player,
 * adds Spaghetti where a limit is needed, and submits through Vocabulary as the game does.
 */
using Llong.Unlocks;

namespace Llong.Tests;

public class StretchTests : ModTest
{
    // Submits a selection as the game does.
    static SubmittedWords Submit(List<Tile> tiles, params List<BossModifier> bossModifiers)
    {
        return Vocabulary.GetConcatenatedValidWordsFromTiles(tiles, new GridData(), bossModifiers);
    }

    [Fact]
    public void StretchedWordIsAcceptedWithItsStretchedTiles()
    {
        List<Tile> tiles = Tiles("LLONGcatt");
        // With no Spaghetti held, the doubled letters stay in the word, so neither case spells a
        // listed word.
        Assert.Null(Submit(tiles));

        player.Items.Add(new Spaghetti());
        SubmittedWords words = Submit(tiles);

        Assert.Equal(["LONG", "cat"], words.Words.Concat(words.LowercaseWords));
        // The stretched L stays with its word: all five tiles of LLONG, not four.
        Assert.Equal(tiles[..5], words.WordTiles[0]);
        Assert.Equal(tiles[5..], words.LowercaseWordTiles[0]);
    }

    [Fact]
    public void WordLengthIsCheckedOnTheUnstretchedTiles()
    {
        player.Items.Add(new Spaghetti());

        // The length rule counts LLONG's five tiles, so it meets MinWordLength(5) while plain
        // LONG, with four, does not.
        Assert.Equal(["LONG"], Submit(Tiles("LLONG"), new MinWordLength(5)).Words);
        Assert.Null(Submit(Tiles("LONG"), new MinWordLength(5)));
    }

    [Fact]
    public void SelectionSplitsIntoTwoWordsOrAnAccumulatorPair()
    {
        player.Items.Add(new Spaghetti());

        // With limit 1 the second G is a stretch, so the uppercase tiles split into LONG and CAT.
        Assert.Equal(["LONG", "CAT"], Submit(Tiles("LLONGGCAT")).Words);
        Assert.Null(Submit(Tiles("LLONGXQ")));

        player.AccumulatorPairs.Add(["BOOK", "end"]);
        List<Tile> tiles = Tiles("BOOOKend");
        // With limit 1, BOOOK loses only one O and becomes BOOK, which pairs with end.
        SubmittedWords pair = Submit(tiles);

        Assert.Equal(["BOOK", "end"], pair.Words);
        Assert.Equal([tiles[..5], tiles[5..]], pair.WordTiles);
    }

    [Fact]
    public void StretchedLettersWobble()
    {
        player.Items.Add(new Spaghetti());
        List<Tile> tiles = Tiles("LLONG");
        TileSelectionManager manager = new() { SelectedTiles = tiles };

        try
        {
            List<bool> wobbly = tiles.Select(tile =>
            {
                TileSelection selection = new();
                new WordLetterController().Populate(tile, selection);
                return selection.IsWobbly;
            }).ToList();

            // Only the second L, the stretch, wobbles.
            Assert.Equal([false, true, false, false, false], wobbly);
            // A tile not yet selected stretches only as a copy of the last letter.
            Assert.True(Tiles("G")[0].IsDisplayingAsVariableLetter());
            Assert.False(Tiles("L")[0].IsDisplayingAsVariableLetter());
        }
        finally
        {
            // The manager stays in the live object list until destroyed, so it is removed here
            // even when an assert fails.
            UnityEngine.Object.Destroy(manager);
        }
    }

    [Fact]
    public void RunsAreCountedPerCaseAndResetAtTheLimit()
    {
        player.Items.Add(new Spaghetti());

        // The lowercase l leaves the uppercase run of L unbroken.
        SubmittedWords words = Submit(Tiles("LlLONGlong"));
        Assert.Equal(["LONG", "long"], words.Words.Concat(words.LowercaseWords));

        // With limit 1 the third O starts a run of its own, and the lowercase a does not reset it.
        words = Submit(Tiles("BOOaOK"));
        Assert.Equal(["BOOK", "a"], words.Words.Concat(words.LowercaseWords));
    }

    [Fact]
    public void SpaghettiInsideAnItemOrOnAPowerCartridgeCounts()
    {
        // Spaghetti frozen inside an IceCube still gives limit 1.
        player.Items.Add(new IceCube { FrozenItem = new Spaghetti() });
        Assert.Equal(["LONG"], Submit(Tiles("LLONG")).Words);

        // A second Spaghetti raises the limit to 2, so LLL collapses to one L.
        List<Tile> tiles = Tiles("LLLONG");
        // Tile 5 is the G, here carrying Spaghetti as a power cartridge.
        tiles[5].MyGlyphType = GlyphType.PowerCartridge;
        tiles[5].ScatteredItem = new Spaghetti();
        Assert.Equal(["LONG"], Submit(tiles).Words);
    }
}
