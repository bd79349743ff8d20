using System.Collections.Generic;
using System.IO;
using Llong.Unlocks;
using MelonLoader;
using nickeltin.SDF.Runtime;
using UnityEngine;

namespace Llong;

/// <summary>
/// The mod's entry point, called by the loader once the Harmony patches are applied.
/// </summary>
public class Core : MelonMod
{
    // Item art by asset name, read by LlongItemData.
    public static Dictionary<string, Sprite> ItemSprites = new();
    public static Dictionary<string, SDFSpriteMetadataAsset> ItemSdfs = new();

    public override void OnInitializeMelon()
    {
        // The tables are filled first, since every item reads them when it is built.
        AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(Path.GetDirectoryName(typeof(Core).Assembly.Location), "llong"));

        foreach (var sprite in bundle.LoadAllAssets<Sprite>())
            ItemSprites[sprite.name] = sprite;

        foreach (var sdf in bundle.LoadAllAssets<SDFSpriteMetadataAsset>())
            ItemSdfs[sdf.name] = sdf;

        GameStatics.Characters.Add(new LlongCharacter());
        GameStatics.Achievements.Add(new AtriaUnlock());
        GameStatics.Achievements.Add(new BookkeeperUnlock());
    }
}
