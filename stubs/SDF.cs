// Stand-in for the nickeltin SDF sprite package: only the type that Llong names.
namespace nickeltin.SDF.Runtime;

public class SDFSpriteMetadataAsset : UnityEngine.ScriptableObject { }
