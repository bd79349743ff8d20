/*
 * Item sprite data that keeps the requested asset name in TrueName and sets the base asset path to
 * a fixed value. It looks the name up in Core's sprite and SDF dictionaries, leaving misses null.
 */
using UnityEngine;
using nickeltin.SDF.Runtime;

namespace Llong.Unlocks;

class LlongItemData : ItemSpriteData
{
    public string TrueName;
    public Sprite TrueSprite;
    public SDFSpriteMetadataAsset TrueSDF;

    public LlongItemData(ItemSpriteUsage usage, string assetPath) : base(usage, assetPath)
    {
        TrueName = assetPath;
        Usage = usage;
        AssetPath = "BLACKHOLE";

        if (Core.ItemSprites.ContainsKey(assetPath))
        {
            TrueSprite = Core.ItemSprites[assetPath];
        }

        if (Core.ItemSdfs.ContainsKey(assetPath))
        {
            TrueSDF = Core.ItemSdfs[assetPath];
        }
    }
}
