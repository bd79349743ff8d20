// Stand-in for the MelonLoader mod loader: the base class that a mod derives from. The loader's own
// part (patching the mod's assembly, then OnInitializeMelon) is done by the example and the tests.
namespace MelonLoader;

public abstract class MelonMod
{
    public virtual void OnInitializeMelon() { }
}
