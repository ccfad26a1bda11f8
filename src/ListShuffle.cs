/*
 * Adds an in-place Shuffle to any IList, walking from the end and swapping each slot with a random
 * index at or before it.
 */
using System;
using System.Collections.Generic;
public static class ListShuffle
{
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        Random rnd = new Random();
        while (n > 1)
        {
            int k = (rnd.Next(0, n)) % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
