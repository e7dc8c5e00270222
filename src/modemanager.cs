/*
 * Counts collected items and shows how many remain toward CreateManager's BombCollectCount.
 */
using UnityEngine;

public class ModeManager : Singleton<ModeManager>
{
    public int currentCollectItemCount;
    public tk2dTextMesh CollectCountText;

    public enum ModeType
    {
        Score,
        Collect,
        Bomb
    }
    void Start()
    {

    }
    /// <summary>
    /// Resets the count and shows the full target.
    /// </summary>
    public void Init()
    {
        currentCollectItemCount = 0;
        CollectCountText.text = CreateManager.Instance.BombCollectCount.ToString();
    }
    public void AddCollect(int itemCount)
    {
        currentCollectItemCount += itemCount;
        // For a target of 10 with 3 collected, this shows 7.
        CollectCountText.text = (CreateManager.Instance.BombCollectCount - currentCollectItemCount).ToString();
    }
}
