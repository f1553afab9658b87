using System.Collections.Generic;

public static class ListExtension
{
    /// <summary>
    /// Fisher–Yates shuffle in place. Every order is equally likely, and an empty or one-item list
    /// is left unchanged.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // Next(i + 1) returns 0..i inclusive, so an element may stay where it is. Excluding i
            // would bias the result.
            var j = System.Random.Shared.Next(i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }
}
