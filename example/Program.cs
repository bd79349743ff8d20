// The host's part, as the game would do it: load the mod, hold Llong's items, then play each word
// given on its own grid. A letter's case is its tile's case.
using HarmonyLib;
using Llong;

// Every Harmony patch class in the mod's assembly is applied before the mod's load entry point
// runs. The lookups below need that load to have registered Llong; otherwise Find gives null and
// reading StartingItems throws.
new Harmony("llong").PatchAll(typeof(Core).Assembly);
new Core().OnInitializeMelon();

Character llong = GameStatics.Characters.Find(character => character.Name == "Llong");
List<Item> items = GameStatics.GetPlayer().Items;
items.AddRange(llong.StartingItems);

// Each achievement whose crown reward goes to Llong adds one fresh instance of its unlocked item
// type, built with its parameterless constructor.
foreach (var achievement in GameStatics.Achievements.Where(achievement => achievement.CrownRewardCharacter?.Name == llong.Name))
    items.Add((Item)Activator.CreateInstance(achievement.TypeOfItemUnlocked));

PrintItems();
List<HistoricWord> previousWords = new();

for (int gridNumber = 0; gridNumber < args.Length; gridNumber++)
{
    Console.WriteLine($"\nGrid {gridNumber + 1}: {args[gridNumber]}");
    GridData grid = new();

    // These are sixteen empty player tiles with no glyph, so every one of them is available when
    // an item scatters onto the grid.
    for (int i = 0; i < 16; i++)
        grid.Tiles.Add(new Tile { PieceType = TileType.PlayerPiece, IsEmptyTile = true });

    // This first step has no item and stands for the bare grid. Items append their own steps after
    // it, which is why only the later steps are printed.
    List<BoardGenVizInfo> vizSteps = new() { new(grid, null, new(), false, null, false, false, false, new()) };

    foreach (var item in items)
        item.ApplyStartOfGridEffect(grid, gridNumber, args.Length, previousWords, vizSteps, false);

    foreach (var step in vizSteps.Skip(1))
        Console.WriteLine($"  {step.Item.Name} scattered: {string.Join(", ", step.Tiles.Select(Describe))}");

    // Each tile stores its letter in uppercase and keeps the case separately, so "bOOk" gives B,
    // O, O, K with the first and last marked lowercase.
    List<Tile> tiles = args[gridNumber].Select(letter => new Tile { Letter = char.ToUpper(letter), IsLowerCase = char.IsLower(letter) }).ToList();
    TileSelectionManager manager = new() { SelectedTiles = tiles };
    List<TileSelection> selections = new();

    foreach (var tile in tiles)
    {
        selections.Add(new TileSelection());
        new WordLetterController().Populate(tile, selections[^1]);
    }

    // The selections list was filled in tile order, so the index seen by Where is the same as the
    // tile's index.
    Console.WriteLine($"  Wobbly: {string.Join(", ", tiles.Select((tile, i) => $"{tile.Letter} at {i + 1}").Where((tile, i) => selections[i].IsWobbly))}");
    SubmittedWords submitted = Vocabulary.GetConcatenatedValidWordsFromTiles(tiles, grid, new List<BossModifier>());
    UnityEngine.Object.Destroy(manager);

    if (submitted == null)
    {
        Console.WriteLine("  Rejected");
        continue;
    }

    List<string> words = submitted.Words.Concat(submitted.LowercaseWords).ToList();
    Console.WriteLine($"  Accepted: {string.Join(" ", words)}");

    ScoreCalcVizInfo scores = new() { TileScores = tiles.Select(tile => 1).ToList(), TileScoreMultipliers = tiles.Select(tile => 1).ToList() };

    // Items run in list order, and each one scores every tile before applying its word bonus, so a
    // later item sees the scores an earlier one changed.
    foreach (var item in items)
    {
        for (int i = 0; i < tiles.Count; i++)
            item.ApplyTileBonus(scores, i, tiles, selections, previousWords, grid);

        item.ApplyWordBonus(scores, gridNumber, tiles, words, selections, previousWords, grid);
    }

    Console.WriteLine($"  Tile scores: {string.Join(" ", scores.TileScores)}");
    // A word is recorded only if it was accepted, and only after scoring, so items see it from the
    // next grid onward.
    previousWords.Add(new HistoricWord { Tiles = tiles });
}

Console.WriteLine();
PrintItems();

void PrintItems()
{
    foreach (var item in items)
        Console.WriteLine($"{item.Name}: {item.GetDescription()}");
}

string Describe(Tile tile)
{
    return tile.GetGlyphType() == GlyphType.Heart ? "heart" : tile.Letter.ToString();
}
