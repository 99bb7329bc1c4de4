/*
 * Save record of one glove's owned and unlocked state, plus a sort order for lists of them.
 */
using System.Collections.Generic;

/// <summary>
/// 存档中的拳套信息
/// </summary>
public class JsonGloveInfo
{
    public int GloveId;
    public bool IsOwn;
    public bool IsUnlock;

    /// <summary>
    /// 读档用
    /// </summary>
    public JsonGloveInfo()
    {
    }

    public JsonGloveInfo(int id)
    {
        GloveId = id;
    }

    /// <summary>
    /// 已拥有在前，其次已解锁，再按Id
    /// </summary>
    public class OwnUnlockCompare : IComparer<JsonGloveInfo>
    {
        public int Compare(JsonGloveInfo x, JsonGloveInfo y)
        {
            // The flags are checked in turn, so unlocked only matters between two owned or two
            // unowned gloves, and ascending Id settles the rest.
            if (x.IsOwn != y.IsOwn)
            {
                return x.IsOwn ? -1 : 1;
            }
            if (x.IsUnlock != y.IsUnlock)
            {
                return x.IsUnlock ? -1 : 1;
            }
            return x.GloveId.CompareTo(y.GloveId);
        }
    }
}
