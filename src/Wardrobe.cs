/*
 * Holds one category's list of Item objects and lets one item at a time be set aside. TempRemove
 * takes it out or only marks it, ReaddRemoved puts it back at its old index, and Flush ends the
 * cycle. Lookups by element ID also check the set-aside item.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wardrobe
{
    public string type;
    public Item removedElement = new Item(-1, string.Empty);
    public int removedElementIndex;
    public bool isRemoved;
    public bool shouldRemove = true;
    public List<Item> items = new List<Item>();


    public Wardrobe(string t, int[] arr)
    {
        type = t;
        // Starts with no set-aside item, so the lookups skip that check until TempRemove runs. The
        // parameterless constructor keeps the placeholder Item(-1, "") instead.
        removedElement = null;
        removedElementIndex = -1;

        for (int i = 0; i < arr.Length; i++)
        {
            items.Add(new Item(arr[i],type));
        }
    }

    public Wardrobe()
    {
        removedElementIndex = -1;
    }

    public Item GetItemByID(int id)
    {
        if (removedElement != null && removedElement.element == id)
        {
            return removedElement;
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].element == id)
            {
                return items[i];
            }
        }
        return null;
    }

    public int GetItemPositionByID(int id)
    {
        if (removedElement != null && removedElement.element == id)
        {
            // Gives the set-aside item's old index even when that item is no longer in the list.
            return removedElementIndex;
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].element == id)
            {
                return i;
            }
        }
        return -1;
    }

    public int Length()
    {
        return items.Count;
    }
      
    /// <summary>
    /// With remove false the item is only recorded, not taken out of the list. Flush then leaves
    /// the list alone because shouldRemove is false.
    /// </summary>
    public void TempRemove(int r, bool remove = true)
    {
        removedElement = items[r];
        removedElementIndex = r;
        if (remove)
        {
            items.RemoveAt(r);
        }
        isRemoved = true;
        shouldRemove = remove;
    }

    public void ReaddRemoved(bool readd = true)
    {
        if (removedElementIndex >= 0 && isRemoved)
        {
            if (readd)
            {
                items.Insert(removedElementIndex, removedElement);
            }
            isRemoved = false;
        }
    }

    public void DeleteItem(Item a)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (i < items.Count && a.element == items[i].element)
            {
                items.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Only an item that was put back by ReaddRemoved is taken out here; one that TempRemove took
    /// out is already gone from the list.
    /// </summary>
    public void Flush()
    {
        if (removedElementIndex >= 0)
        {
            if (shouldRemove && !isRemoved)
            {
                items.RemoveAt(removedElementIndex);
            }
            removedElementIndex = -1;
            removedElement = new Item(-1, string.Empty);
        }
        isRemoved = false;
    }

    public Wardrobe Shuffle()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Item temp = items[i];
            // Fisher–Yates shuffle: each position swaps with a random one at or after it.
            // Random.Range with ints excludes its maximum, so randIndex runs from i to Count-1.
            int randIndex = Random.Range(i, items.Count);
            items[i] = items[randIndex];
            items[randIndex] = temp;
        }

        return this;
    }

}
