/*
 * Shows an update popup whose title, message and close control come from NetworkManager's
 * forceUpdate data, animating in and out through the attached PopupTween. isTween blocks ShowPopup
 * and Close while an animation runs, and the tween callbacks clear it. Closing marks the update as
 * user-canceled, resets the global popup state, then runs the handler given to ShowPopup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 강제 업데이트 팝업 클래스
/// </summary>
public class ForceUpdatePopup : Singleton<ForceUpdatePopup>
{

    public GameObject Switch;
    public GameObject Main;
    /// <summary>
    /// While true, ShowPopup and Close return at once, so a second call during an animation is
    /// ignored.
    /// </summary>
    private bool isTween = false;

    // 제목 텍스트 UI
    public Text titleText;
    // 설명 텍스트 UI
    public Text desText;

    public Text txtButton;
    public GameObject CloseObject;

    /// <summary>프로퍼티, 버튼 텍스트 문자열 ID</summary>
    [Header("STRING_ID")]
    [SerializeField]
    private string strID_Button = null;
        
    protected ForceUpdatePopup()
    {
    }

    private void InitPopup()
    {
        if (NetworkManager.Instance.forceUpdate != null)
        {
            LocaleManager.Instance.SetString(titleText, NetworkManager.Instance.forceUpdate.title);
            LocaleManager.Instance.SetString(desText, NetworkManager.Instance.forceUpdate.message);
            // A value of 1 hides the close control so the popup cannot be dismissed; any other
            // value shows it.
            if (NetworkManager.Instance.forceUpdate.force == 1)
            {
                CloseObject.SetActive(false);
            }
            else
            {
                CloseObject.SetActive(true);
            }
        }
        // Runs even when forceUpdate is null, leaving title and message with their previous text.
        LocaleManager.Instance.SetString(txtButton, strID_Button);
    }

    private Action onCloseHandler = null;
    /// <summary>
    /// 강제 업데이트 팝업 출력
    /// </summary>
    public void ShowPopup(Action onClose = null)
    {
        // 트윈이면 리턴
        if (this.isTween == true)
        {
            return;
        }

        this.onCloseHandler = onClose;

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_FORCEUPDATE;

        InitPopup();

        this.isTween = true;
        Switch.SetActive(true);
        GetComponent<PopupTween>().ShowPopup(TweenComp);
    }

    /// <summary>
    /// 강제 업데이트 팝업 출력 트윈 종료시 호출
    /// </summary>
    private void TweenComp()
    {
        this.isTween = false;
    }

    public void Close()
    {
        if (this.isTween == true)
        {
            return;
        }

        GameGlobalData.updateUserCanceled = true;

        this.isTween = true;
        GetComponent<PopupTween>().ClosePopup(TweenCompClose);
    }

    private void TweenCompClose()
    {
        this.isTween = false;
        // Deactivated only after the close tween finishes, so the closing animation stays visible.
        Switch.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;

        if (this.onCloseHandler != null)
        {
            this.onCloseHandler();
        }
    }

    public void UpdateButton()
    {
        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK, false);

        if (NetworkManager.Instance.forceUpdate != null)
            Application.OpenURL(NetworkManager.Instance.forceUpdate.link);
    }

}
