using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Popup shown when the level's goals are met. Next plays the following level, Close (and the
/// back key) returns to the lobby.
/// </summary>
public class LevelClearPopup : PopupSingleton<LevelClearPopup> {
    public GameObject Switch;
    public GameObject Main;

    private bool isTween = false;

    protected LevelClearPopup() { }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LEVELCLEAR;

        isTween = true;
        Switch.SetActive(true);
        GetComponent<PopupTween>().ShowPopup(TweenComp);
    }

    void TweenComp()
    {
        isTween = false;
    }

    public void Close()
    {
        if (isTween)
            return;

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(GotoLobby);
    }

    public void NextButton()
    {
        if (isTween)
            return;

        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(GotoNextLevel);
    }

    /// <summary>
    /// The next level is played only if the level list has it and the saved progress has unlocked
    /// it; otherwise the player goes back to the lobby map.
    /// </summary>
    void GotoNextLevel()
    {
        int nextLevel = GameGlobalData.NowPlayLevel + 1;

        if (Singleton<NetworkManager>.Instance.levelInfoList != null
            && nextLevel <= Singleton<NetworkManager>.Instance.levelInfoList.Count
            && nextLevel <= Singleton<LocalDataManager>.Instance.GetMyLevelNum())
        {
            isTween = false;
            Switch.SetActive(false);
            // POPUP_STATE is static, so it is reset before leaving or the next scene's queue stays
            // blocked.
            POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
            GameGlobalData.NowPlayLevel = nextLevel;
            SceneManager.LoadScene("GamePlay");
        }
        else
        {
            GotoLobby();
        }
    }

    void GotoLobby()
    {
        isTween = false;
        Switch.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        SceneManager.LoadScene("LobbyTestScene");
    }
}
