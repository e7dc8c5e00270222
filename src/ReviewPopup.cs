/*
 * Review request popup with nothing to set up. It raises the blocker, sets POPUP_STATE and uses an
 * isTween-guarded open and close tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewPopup : PopupSingleton<ReviewPopup> {
    public GameObject Switch;
    public GameObject Main;

    private bool isTween = false;

    protected ReviewPopup() { }

    void InitPopup()
    {
        
    }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_REVIEW;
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

        GameUtils.ShowPopupBlocker(false);
    }

    public void ClickReview()
    {
        // Close starts the close tween before the store link goes to Application.OpenURL. If a
        // tween is already running, Close returns at once, but the link still opens.
        Close();
		Application.OpenURL ("market://details?id=com.dorteria.toypartyblast");
    }
}
