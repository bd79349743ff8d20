// Stand-in for the Unity engine: only the members that Llong calls.
namespace UnityEngine;

public class Object
{
    // Objects that were made and not yet destroyed, oldest first.
    static readonly List<Object> liveObjects = new();

    public string name;

    public Object()
    {
        liveObjects.Add(this);
    }

    public static T FindFirstObjectByType<T>() where T : Object
    {
        return liveObjects.OfType<T>().FirstOrDefault();
    }

    public static void Destroy(Object obj)
    {
        liveObjects.Remove(obj);
    }
}

public class MonoBehaviour : Object { }

public class ScriptableObject : Object { }

public class Sprite : Object { }

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive)
    {
        return System.Random.Shared.Next(minInclusive, maxExclusive);
    }
}

public struct Color32(byte r, byte g, byte b, byte a)
{
    public byte r = r, g = g, b = b, a = a;
}

/// <summary>
/// A folder of placeholder files: each is an asset named after the file, a .png a Sprite and an
/// .asset a ScriptableObject of the type asked for.
/// </summary>
public class AssetBundle : Object
{
    string folder;

    public static AssetBundle LoadFromFile(string path)
    {
        return Directory.Exists(path) ? new AssetBundle { folder = path } : null;
    }

    public T[] LoadAllAssets<T>() where T : Object, new()
    {
        string extension = typeof(T) == typeof(Sprite) ? ".png" : ".asset";

        return Directory.GetFiles(folder, "*" + extension).Order()
            .Select(file => new T { name = Path.GetFileNameWithoutExtension(file) })
            .ToArray();
    }
}
