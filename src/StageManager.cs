using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the lobby's level map: one LevelBallList row per four levels of the level list, each
/// showing lock state and trophy from the saved progress.
/// </summary>
public class StageManager : Singleton<StageManager>
{
    /// <summary>
    /// Trophy sprites, indexed by trophy - 1 (LevelBallList.SetItem).
    /// </summary>
    public Sprite[] trophyImage;

    /// <summary>
    /// Row template (a LevelBallList with four level buttons) and the map content it is copied into.
    /// </summary>
    public GameObject levelBallPrefab;
    public Transform levelBallContent;

    private List<LevelBallList> levelBallLists = new List<LevelBallList>();

    protected StageManager() { }

    /// <summary>
    /// Called by the lobby right after the level data is parsed. Rows already made are reused, so
    /// calling it again only refreshes the map.
    /// </summary>
    public void InitLevelball()
    {
        // The saved level is read again here: LocalDataManager's Start may not have run yet on the
        // first lobby frame, and SetMyLevelNum saves a cleared level without updating myLevel.
        Singleton<LocalDataManager>.Instance.myLevel = Singleton<LocalDataManager>.Instance.GetMyLevelNum();

        int levelCount = 0;
        if (Singleton<NetworkManager>.Instance.levelInfoList != null)
            levelCount = Singleton<NetworkManager>.Instance.levelInfoList.Count;

        // Four levels per row, the last row possibly part-filled.
        int rowCount = (levelCount + 3) / 4;

        for (int row = 1; row <= rowCount; row++)
        {
            if (levelBallLists.Count < row)
            {
                GameObject rowObject = Instantiate(levelBallPrefab);
                rowObject.name = "LevelBallList_" + row.ToString();
                rowObject.transform.SetParent(levelBallContent);
                rowObject.SetActive(true);
                levelBallLists.Add(rowObject.GetComponent<LevelBallList>());
            }

            LevelBallList levelBall = levelBallLists[row - 1];
            levelBall.gameObject.SetActive(true);
            levelBall.SetItem(row);

            // Slots past the last level have no data to play, so they are hidden.
            for (int slot = 0; slot < 4; slot++)
            {
                int level = (row - 1) * 4 + slot + 1;
                levelBall.levelButton[slot].gameObject.SetActive(level <= levelCount);
            }
        }

        // Rows left over from a longer list are hidden.
        for (int i = rowCount; i < levelBallLists.Count; i++)
        {
            levelBallLists[i].gameObject.SetActive(false);
        }
    }
}
