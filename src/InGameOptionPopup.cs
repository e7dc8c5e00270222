/*
 * Options popup for sound settings plus quit and retry, used in both the lobby and gameplay.
 * InitPopup mirrors GameGlobalData.isEffect and isBGM onto paired on/off objects and hides Retry
 * in the lobby. Each toggle updates its objects, saves the choice as 1 or 0 through
 * LocalDataManager and sets the global flag. The music toggles also start or stop playback.
 * Opening and closing use the isTween-guarded tween.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Dorteria.Ads;

public class InGameOptionPopup : PopupSingleton<InGameOptionPopup> {
    public GameObject Switch;
    public GameObject Main;

    public GameObject RetryObject;

    private bool isTween = false;

    public GameObject sfxOffObj, sfxOnObj, bgmOffObj, bgmOnObj;

    protected InGameOptionPopup() { }

    void InitPopup()
    {
        // In each pair exactly one object is active, so the visible icon matches the current flag.
        if (!GameGlobalData.isEffect)
        {
            sfxOffObj.SetActive(true);
            sfxOnObj.SetActive(false);
        }
        else
        {
            sfxOffObj.SetActive(false);
            sfxOnObj.SetActive(true);
        }

        if (!GameGlobalData.isBGM)
        {
            bgmOffObj.SetActive(true);
            bgmOnObj.SetActive(false);
        }
        else
        {
            bgmOffObj.SetActive(false);
            bgmOnObj.SetActive(true);
        }

        if (GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
        {
            RetryObject.SetActive(false);
        }
        else
        {
            RetryObject.SetActive(true);
        }
    }

    public void OnBgm()
    {
        bgmOffObj.SetActive(false);
        bgmOnObj.SetActive(true);

        Singleton<LocalDataManager>.Instance.SetBGM(1);
        GameGlobalData.isBGM = true;

        // Turning music on picks the track for the current scene: lobby music in the lobby,
        // gameplay music anywhere else.
        if (GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
            AudioManager.PlayBGM(SoundCommon.LOBBY_BGM);
        else
            AudioManager.PlayBGM(SoundCommon.INGAME_BGM);
    }

    public void OffBgm()
    {
        bgmOffObj.SetActive(true);
        bgmOnObj.SetActive(false);
        Singleton<LocalDataManager>.Instance.SetBGM(0);
        GameGlobalData.isBGM = false;
        // Music is halted through StopAll, and the effects setting is left unchanged.
        AudioManager.StopAll();
    }

    public void OnEffect()
    {
        sfxOffObj.SetActive(false);
        sfxOnObj.SetActive(true);

        Singleton<LocalDataManager>.Instance.SetEffect(1);
        GameGlobalData.isEffect = true;
    }

    public void OffEffect()
    {
        sfxOffObj.SetActive(true);
        sfxOnObj.SetActive(false);

        Singleton<LocalDataManager>.Instance.SetEffect(0);
        GameGlobalData.isEffect = false;
    }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMEOPTION;
        InitPopup();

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
        GetComponent<PopupTween>().ClosePopup(OnCloseTweenComplete);
    }

    void OnCloseTweenComplete()
    {
        isTween = false;
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        Switch.SetActive(false);

        if (POPUP_DEFINE.IsEmpty())
        {
            GameUtils.ShowPopupBlocker(false);
        }
    }

    public void QuitButton()
    {
        // In the lobby Quit closes the application. Elsewhere it shows an interstitial ad and
        // returns to the lobby scene.
        if (GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
        {
            Application.Quit();

        }
        else
        {
            AdmobManager.ShowInterstitial();
            // Loading a scene skips the close tween and its OnCloseTweenComplete, so POPUP_STATE
            // is cleared here instead.
            POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
            SceneManager.LoadScene("LobbyTestScene");
        }

    }

    public void RetryButton()
    {
        // Same reset as in QuitButton. NowPlayLevel is not touched, so GamePlay starts again with
        // the level already set.
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        SceneManager.LoadScene("GamePlay");
    }
}
