/*
 * Inserts an item at a uniformly random index from 0 to Count, both ends included, because Range's
 * int upper bound is exclusive.
 */
using System.Collections.Generic;

/// <summary>
/// 公用方法
/// </summary>
public class ShareMethodTools
{
    /// <summary>
    /// 把元素插入列表的随机位置（可在末尾）
    /// </summary>
    public static void RandInsertToList<T>(List<T> list, T item)
    {
        int index = UnityEngine.Random.Range(0, list.Count + 1);
        list.Insert(index, item);
    }
}
