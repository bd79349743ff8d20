using System.Collections.Generic;
using System.Linq;

namespace Llong;

class Util
{
    /// <summary>
    /// Returns a new list: the given items, plus those held in the first memory, snapshot and ice
    /// cube, plus those in every Frankenstein. Only one level is unpacked, so items added here are
    /// not opened in turn.
    /// </summary>
    public static List<Item> UnpackItems(List<Item> items)
    {
        // ToList copies the list, so the caller's list is never changed.
        List<Item> newItems = items.ToList();

        Item memory = newItems.Find(item => item is RandomAccessMemory);
        Item snapshot = newItems.Find(item => item is Snapshot);
        List<Item> stitches = newItems.Where(item => item is Frankenstein).ToList();
        Item cube = newItems.Find(item => item is IceCube);

        if (memory != null)
        {
            RandomAccessMemory castMemory = memory as RandomAccessMemory;
            newItems.AddRange(castMemory.ItemsInMemory);
        }

        if (snapshot != null)
        {
            Snapshot castSnapshot = snapshot as Snapshot;

            if (castSnapshot.SnapshottedItem != null)
                newItems.Add(castSnapshot.SnapshottedItem);
        }

        foreach (var stitch in stitches)
        {
            Frankenstein castStitch = stitch as Frankenstein;
            newItems.AddRange(castStitch.StitchedItems);
        }

        if (cube != null)
        {
            IceCube copiedCube = cube as IceCube;

            if (copiedCube.FrozenItem != null)
                newItems.Add(copiedCube.FrozenItem);
        }

        return newItems;
    }
}
