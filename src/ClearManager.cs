/*
 * Singleton that holds the ClearType enum; CheckClear always returns None, since nothing changes
 * result after it is set.
 */
using UnityEngine;

public class ClearManager : Singleton<ClearManager>
{
    public enum ClearType
    {
        None,
        Clear,
        Fail_MoreMoves
    }

    protected ClearManager()
    {
    }

    public ClearType CheckClear()
    {
        ClearType result = ClearType.None;

        return result;
    }
}
