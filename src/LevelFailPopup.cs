using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Popup shown when the level is lost (out of moves without continuing, or no shuffle possible).
/// Retry plays the level again, Close (and the back key) returns to the lobby.
/// </summary>
public class LevelFailPopup : PopupSingleton<LevelFailPopup> {
    public GameObject Switch;
    public GameObject Main;

    private bool isTween = false;

    protected LevelFailPopup() { }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LEVELFAIL;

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

    public void RetryButton()
    {
        if (isTween)
            return;

        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(Retry);
    }

    void Retry()
    {
        isTween = false;
        Switch.SetActive(false);
        // POPUP_STATE is static, so it is reset before leaving or the next scene's queue stays
        // blocked.
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        SceneManager.LoadScene("GamePlay");
    }

    void GotoLobby()
    {
        isTween = false;
        Switch.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        SceneManager.LoadScene("LobbyTestScene");
    }
}
