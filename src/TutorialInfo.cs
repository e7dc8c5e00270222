using UnityEngine;

/// <summary>
/// Steps that share the same gid play in orderID order.
/// </summary>
[System.Serializable]
public class TutorialInfo
{
    public int location; // 튜토리얼 타입
    public int gid; // 레벨
    public int orderID; // 순서
    public string description; // 설명
    public string descriptionLocatoin; // 설명페널 위치
    /// <summary>
    /// Coordinates are stored as strings and must be parsed before use.
    /// </summary>
    public string coodinate; // 손가락 위치
    public string movePosition; // 블럭조작 위치
    public string startBlockPosition; // 출발 블럭 위치
    public int arrowIndex; // 화살표 인덱스
    public int characterIndex; // 캐릭터 인덱스
    /// <summary>
    /// Stored as an int, but it selects between two step orders.
    /// </summary>
    public int is_action; // 블럭조작 완료후 터치, 터치 후 블럭조작
    public int itemIndex; // 인게임 아이템 인덱스
    public string boomerangCoord; // 부메랑 부모 좌표
    public int tileMode;
    
}
