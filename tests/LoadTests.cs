/*
 * Checks that loading the mod registers Llong with Spaghetti as its only starting item and adds
 * the two crown-reward achievements. It also checks that each item has one sprite entry holding
 * Core's own sprite and SDF.
 */
using Llong.Unlocks;

namespace Llong.Tests;

public class LoadTests : ModTest
{
    [Fact]
    public void LoadingAddsLlongAndItsCrownRewards()
    {
        Character llong = Assert.Single(GameStatics.Characters, character => character.Name == "Llong");
        Assert.IsType<Spaghetti>(Assert.Single(llong.StartingItems));

        Achievement atria = Assert.Single(GameStatics.Achievements, achievement => achievement.TypeOfItemUnlocked == typeof(Atria));
        Achievement bookkeeper = Assert.Single(GameStatics.Achievements, achievement => achievement.TypeOfItemUnlocked == typeof(Bookkeeper));
        // Atria unlocks at crown level 5 and Bookkeeper at level 7, both for Llong.
        Assert.Equal(("Contract and Expand", 5, "Llong"), (atria.Name, atria.CrownRewardLevel, atria.CrownRewardCharacter.Name));
        Assert.Equal(("Knowledge Hoard", 7, "Llong"), (bookkeeper.Name, bookkeeper.CrownRewardLevel, bookkeeper.CrownRewardCharacter.Name));
    }

    [Fact]
    public void EachItemCarriesItsOwnSpriteAndSdf()
    {
        foreach (Item item in new Item[] { new Spaghetti(), new Atria(), new Bookkeeper() })
        {
            LlongItemData data = Assert.IsType<LlongItemData>(Assert.Single(item.SpriteData));
            // Assert.Same checks that the entry holds the very objects stored in Core's
            // dictionaries under its TrueName, not copies of them.
            Assert.Same(Core.ItemSprites[data.TrueName], data.TrueSprite);
            Assert.Same(Core.ItemSdfs[data.TrueName], data.TrueSDF);
            Assert.Equal(data.TrueName, data.TrueSprite.name);
        }
    }
}
