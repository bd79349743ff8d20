/*
 * Unit tests for Llong's three items. Each test builds its tiles, grids and score steps by hand,
 * then calls an item's hooks directly to check its description, its scores or the tiles it
 * scatters.
 */
using Llong.Unlocks;

namespace Llong.Tests;

public class ItemTests : ModTest
{
    /// <summary>
    /// No tile has a glyph, so all of them are open to scattering.
    /// </summary>
    static GridData BlankGrid(int size)
    {
        return new GridData { Tiles = Enumerable.Range(0, size).Select(i => new Tile { IsEmptyTile = true }).ToList() };
    }

    [Fact]
    public void SpaghettiAtLevelTwoMultipliesRepeatedLetters()
    {
        Spaghetti spaghetti = new();
        spaghetti.Upgrade(1);
        Assert.Contains(ItemFunctionTag.DoubleTile, spaghetti.ItemFunctionTags);
        Assert.EndsWith($". Repeated letters get {GameStatics.ZeroWidthCharacter}x2{GameStatics.ZeroWidthCharacter} TILE SCORE", spaghetti.GetDescription());

        List<Tile> tiles = Tiles("BOOK");
        ScoreCalcVizInfo step = new() { TileScores = [3, 3, 3, 3], TileScoreMultipliers = [1, 1, 1, 1] };

        for (int i = 0; i < tiles.Count; i++)
            spaghetti.ApplyTileBonus(step, i, tiles, [], [], null);

        // In BOOK only the two O tiles repeat, so their score of 3 doubles to 6 and their
        // multiplier goes from 1 to 2, while B and K are untouched.
        Assert.Equal([3, 6, 6, 3], step.TileScores);
        Assert.Equal([1, 2, 2, 1], step.TileScoreMultipliers);
    }

    [Fact]
    public void AtriaScattersHeartsForEachRepeatSetOfTheLastWord()
    {
        GridData grid = BlankGrid(10);
        List<BoardGenVizInfo> vizSteps = FirstVizStep();

        // LLL is one set and OO another, at two hearts each.
        new Atria().ApplyStartOfGridEffect(grid, 1, 3, [new() { Tiles = Tiles("ZOO") }, new() { Tiles = Tiles("LLLOOK") }], vizSteps, false);

        // The earlier word ZOO is ignored. The last word, LLLOOK, gives two repeat sets, so four
        // tiles take hearts, and all four are logged in the step after the placeholder.
        Assert.Equal(4, grid.Tiles.Count(tile => tile.MySuit == Suit.Hearts && tile.GetGlyphType() == GlyphType.Heart));
        Assert.Equal(4, vizSteps[1].Tiles.Count);
    }

    [Fact]
    public void BookkeeperRemembersTheFirstDoubleLetterAndCopiesIt()
    {
        Bookkeeper bookkeeper = new();
        Spaghetti carried = new();
        // Two upgrades raise the first component's level by two, and the rebuilt copy must end up
        // carrying that same level, 3.
        carried.Upgrade(0);
        carried.Upgrade(0);
        List<Tile> word = Tiles("BOOKK");
        word[1].ScatteredItem = carried;
        ScoreCalcVizInfo step = new();

        bookkeeper.ApplyWordBonus(step, 0, word, ["BOOKK"], [], [], null);

        // BOOKK contains the doubles OO and KK. Only the first of them, the two O tiles, is pulsed
        // and remembered.
        Assert.Equal([word[1], word[2]], step.LettersInWordToPulse);
        Assert.StartsWith("Scatters: O<br>", bookkeeper.GetDescription());

        GridData grid = BlankGrid(3);
        bookkeeper.ApplyStartOfGridEffect(grid, 1, 3, [], FirstVizStep(), false);

        Tile copy = Assert.Single(grid.Tiles, tile => tile.Letter == 'O');
        Spaghetti rebuilt = Assert.IsType<Spaghetti>(copy.ScatteredItem);
        Assert.NotSame(carried, rebuilt);
        Assert.Equal(3, rebuilt.UpgradeableComponents[0].Level);
    }
}
