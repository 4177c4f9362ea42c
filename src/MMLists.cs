/*
 * Adds an in-place Fisher–Yates shuffle to any IList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MM系列用來寫List陣列擴充功能的地方
/// </summary>
public static class MMLists
{
    /// <summary>
    /// 洗牌
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ts"></param>
    public static void Shuffle<T>(this IList<T> ts)
    {
        var count = ts.Count;
        var last = count - 1;
        for (var i = 0; i < last; ++i)
        {
            // The integer Random.Range excludes count, so r runs from i to count - 1; lists of 0
            // or 1 items stay unchanged.
            var r = Random.Range(i, count);
            var tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }
}
