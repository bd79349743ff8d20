/*
 * Expands container items: returns a new list with the input items plus the contents of the first
 * memory, snapshot and ice cube found, and of every Frankenstein. Only one level is expanded,
 * because containers are found before contents are added, and the input list is left unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace Llong;

class Util
{
    public static List<Item> UnpackItems(List<Item> items)
    {
        List<Item> newItems = items.ToList();

        RandomAccessMemory memory = newItems.Find(item => item is RandomAccessMemory) as RandomAccessMemory;
        Snapshot snapshot = newItems.Find(item => item is Snapshot) as Snapshot;
        List<Frankenstein> stitches = newItems.OfType<Frankenstein>().ToList();
        IceCube cube = newItems.Find(item => item is IceCube) as IceCube;

        if (memory != null)
        {
            newItems.AddRange(memory.ItemsInMemory);
        }

        if (snapshot != null)
        {
            if (snapshot.SnapshottedItem != null)
                newItems.Add(snapshot.SnapshottedItem);
        }

        foreach (var stitch in stitches)
        {
            newItems.AddRange(stitch.StitchedItems);
        }

        if (cube != null)
        {
            if (cube.FrozenItem != null)
                newItems.Add(cube.FrozenItem);
        }

        return newItems;
    }
}
