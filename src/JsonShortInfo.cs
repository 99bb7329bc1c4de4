/*
 * Save record of one short's owned and unlocked state, plus a sort order for lists of them.
 */
using System.Collections.Generic;

/// <summary>
/// 存档中的短裤信息
/// </summary>
public class JsonShortInfo
{
    public int ShortId;
    public bool IsOwn;
    public bool IsUnlock;

    /// <summary>
    /// 读档用
    /// </summary>
    public JsonShortInfo()
    {
    }

    public JsonShortInfo(int id)
    {
        ShortId = id;
    }

    /// <summary>
    /// 已拥有在前，再按Id
    /// </summary>
    public class OwnCompare : IComparer<JsonShortInfo>
    {
        public int Compare(JsonShortInfo x, JsonShortInfo y)
        {
            if (x.IsOwn != y.IsOwn)
            {
                return x.IsOwn ? -1 : 1;
            }
            // IsUnlock is not compared here, unlike the glove and boxer sorts; owned first, then
            // ascending Id.
            return x.ShortId.CompareTo(y.ShortId);
        }
    }
}
