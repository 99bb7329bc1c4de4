/*
 * Save record for one boxer, serialized through its public fields, with two nested comparers that
 * give two sort orders for lists of these records.
 */
using System.Collections.Generic;

/// <summary>
/// 存档中的拳手信息
/// </summary>
public class JsonBoxerInfo
{
    public int BoxerId;
    public string Name;
    public string CnName;
    public int GloveId;         //装备的拳套
    public int ShortId;         //装备的短裤
    public bool IsOwn;
    public bool IsUnlock;
    public int WinCount;
    public int TotalCount;

    /// <summary>
    /// 读档用
    /// </summary>
    public JsonBoxerInfo()
    {
    }

    /// <summary>
    /// 新拳手穿新手拳套和短裤
    /// </summary>
    public JsonBoxerInfo(int id, string name, string cnName)
    {
        BoxerId = id;
        Name = name;
        CnName = cnName;
        // A new boxer starts with the NEWBOXER glove and short Ids, while IsOwn, IsUnlock and both
        // counts stay false or zero.
        GloveId = (int)UtilsTools.GloveIdGlobal.NEWBOXER;
        ShortId = (int)UtilsTools.ShortIdGlobal.NEWBOXER;
    }

    /// <summary>
    /// 已拥有在前，其次已解锁，再按Id
    /// </summary>
    public class OwnUnlockCompare : IComparer<JsonBoxerInfo>
    {
        public int Compare(JsonBoxerInfo x, JsonBoxerInfo y)
        {
            if (x.IsOwn != y.IsOwn)
            {
                // Owned sorts first, and unlocked is compared only when both agree on owned. Id
                // breaks the final tie, e.g. owned 7 comes before unowned-unlocked 2, which comes
                // before locked 1.
                return x.IsOwn ? -1 : 1;
            }
            if (x.IsUnlock != y.IsUnlock)
            {
                return x.IsUnlock ? -1 : 1;
            }
            return x.BoxerId.CompareTo(y.BoxerId);
        }
    }

    /// <summary>
    /// 胜率高的在前（没比赛的胜率为0），同胜率胜场多的在前，再按Id
    /// </summary>
    public class WinRateCompare : IComparer<JsonBoxerInfo>
    {
        public int Compare(JsonBoxerInfo x, JsonBoxerInfo y)
        {
            // Rates are float, and a boxer with no matches counts as 0; e.g. 3 of 4 gives 0.75 and
            // sorts before 1 of 2 at 0.5.
            float xRate = x.TotalCount == 0 ? 0f : (float)x.WinCount / x.TotalCount;
            float yRate = y.TotalCount == 0 ? 0f : (float)y.WinCount / y.TotalCount;
            if (xRate != yRate)
            {
                // The arguments are swapped so higher rates come first; equal rates fall to win
                // count, also descending.
                return yRate.CompareTo(xRate);
            }
            if (x.WinCount != y.WinCount)
            {
                return y.WinCount.CompareTo(x.WinCount);
            }
            return x.BoxerId.CompareTo(y.BoxerId);
        }
    }
}
