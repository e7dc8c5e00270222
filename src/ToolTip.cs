using UnityEngine;

[System.Serializable]
public class ToolTip
{
    
    /// <summary>
    /// Ranges below are inclusive at both ends.
    /// </summary>
    public int toolId; //  툴팁 타입 아이디
    public int type; // 툴팁 타입
    public string tartgetLevel; // 타겟 레벨
    public int moreLevel; // 해당 레벨보다 같거나 높은 레벨에서 출력
    public int lessLevel; // 해당 레벨보다 같거나 낮은 레벨에서 출력
}
