using Llong.Unlocks;

namespace Llong;

/// <summary>
/// Llong, whose crown rewards unlock Atria and Bookkeeper.
/// </summary>
class LlongCharacter : Character
{
    public LlongCharacter() : base()
    {
        Name = "Llong";
        // Spaghetti is Special, so a run as Llong is the only way to get it.
        StartingItems = new() { new Spaghetti() };
    }
}
