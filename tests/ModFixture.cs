using HarmonyLib;

// The game's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Llong.Tests;

/// <summary>
/// Loads the mod once, as the loader does: the patches first, then Core.
/// </summary>
public class ModFixture
{
    public ModFixture()
    {
        new Harmony("llong.tests").PatchAll(typeof(Core).Assembly);
        new Core().OnInitializeMelon();
    }
}

[CollectionDefinition("Mod")]
public class ModCollection : ICollectionFixture<ModFixture> { }

/// <summary>
/// Each test starts with the mod loaded and the player holding nothing.
/// </summary>
[Collection("Mod")]
public abstract class ModTest
{
    protected readonly Player player = GameStatics.GetPlayer();

    protected ModTest()
    {
        player.Items.Clear();
        player.AccumulatorPairs.Clear();
    }

    // One tile a letter, in the letter's case.
    protected static List<Tile> Tiles(string letters)
    {
        return letters.Select(letter => new Tile { Letter = char.ToUpper(letter), IsLowerCase = char.IsLower(letter) }).ToList();
    }

    protected static List<BoardGenVizInfo> FirstVizStep()
    {
        return [new(null, null, [], false, null, false, false, false, [])];
    }
}
