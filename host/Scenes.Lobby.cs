/*
 * Builds the lobby scene. The lengths come first, so wiring makes one loading indicator, three
 * trophy images and four of each level part. StageManager's level-row prefab is then replaced by a
 * row of four buttons built here, and the popups come last.
 */
using UnityEngine;

/// <summary>Scene "LobbyTestScene": the lobby with its level map (rows of four level buttons) and its popups.</summary>
public static partial class Scenes
{
    static void BuildLobbyTestScene()
    {
        Locale();
        Len(1, "loadingidx");
        Len(3, "trophyImage");
        Len(4, "levelButton", "levelImage", "levelText");
        // The camera keeps Build's setting (half the screen height, centred), so OnCanvas gives a
        // scale of 1: one unit a pixel.
        LobbyManager lobby = Root("LobbyManager", typeof(LobbyManager), typeof(Canvas)).GetComponent<LobbyManager>();
        OnCanvas(lobby.gameObject);
        lobby.GotoLoading.SetActive(false);
        lobby.loadingidx[0].SetActive(false);
        lobby.PopupBlocker.SetActive(false);

        StageManager stage = Root("StageManager", typeof(StageManager), typeof(Canvas)).GetComponent<StageManager>();
        stage.levelBallContent.gameObject.AddComponent<Column>();
        stage.levelBallContent.position = new Vector3(360f, 1180f, 0f);
        LevelBallList row = Child(stage.gameObject, "LevelBallList", typeof(LevelBallList)).GetComponent<LevelBallList>();
        for (int i = 0; i < 4; i++)
        {
            // The buttons sit at x = -240, -80, 80 and 240; the 120 × 120 size is the rect that
            // pointer hit testing reads.
            row.levelButton[i].transform.localPosition = new Vector3(-240f + 160f * i, 0f, 0f);
            row.levelButton[i].GetComponent<RectTransform>().sizeDelta = new Vector2(120f, 120f);
            row.levelImage[i].transform.SetParent(row.levelButton[i].transform, false);
            row.levelText[i].transform.SetParent(row.levelButton[i].transform, false);
        }
        row.gameObject.SetActive(false);
        // The inactive row replaces the placeholder child that Wire made for levelBallPrefab.
        UnityEngine.Object.DestroyImmediate(stage.levelBallPrefab);
        stage.levelBallPrefab = row.gameObject;

        Popups(typeof(InGameCoinShopPopup), typeof(DailyRewardPopup), typeof(InGameOptionPopup), typeof(ReviewPopup), typeof(InGameStarterPackPopup), typeof(ForceUpdatePopup));
        // The debug panel's log with its "send to Jandi" button.
        Root("SRLogSendToJandi", typeof(SRLogSendToJandi));
    }
}
