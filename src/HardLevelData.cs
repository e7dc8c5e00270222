/*
 * Keeps a list of hard-level records and answers whether a level number has one. Initialize
 * replaces the list with the given data and ignores null, so until it runs every level reads as
 * not hard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

[System.Serializable]
public class HardLevelInfo 
{
    public int gid;
    public int best_iid;
}

public class HardLevelManager : Singleton<HardLevelManager>
{
    List<HardLevelInfo> listInfos = new List<HardLevelInfo>();

    protected HardLevelManager()
    {
    }

    public void Initialize(List<HardLevelInfo> rawData)
    {
        if (rawData == null)
            return;

        // The caller's list is kept by reference, so later changes to it show up in lookups.
        listInfos = rawData;
    }

    public bool IsHardLevel(int level)
    {
        // Find returns the first record whose gid matches, so with duplicate gids only the first
        // counts.
        HardLevelInfo levelInfo = listInfos.Find(info => info.gid == level);

        if (levelInfo != null)
            return true;
        else
            return false;
    }

    public HardLevelInfo GetHardLevelInfo(int level)
    {
        HardLevelInfo levelInfo = listInfos.Find(info => info.gid == level);

        return levelInfo;
    }

    void PrintHardLevel()
    {
        if (!Version_TP.Instance.isDevVersion)
            return;

        Debug.Log("--- Hard Level List ---");
        foreach (HardLevelInfo info in listInfos)
        {
            Debug.LogFormat("Level {0} - item {1}", info.gid, info.best_iid);
        }
        Debug.Log("--- End ---");
    }
}
