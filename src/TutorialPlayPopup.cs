/*
 * Shows a tutorial card for one of the in-game items, chosen by setting tutoIDX before calling
 * ShowPopup. ShowPopup turns on the blocker and runs InitPopup, which picks the card panel, the
 * localized title and description, and a delay before NextButton appears. It then plays the
 * PopupTween open animation, and isTween blocks re-entry until the tween callback clears it. For
 * tutoIDX 6 two cards sit side by side, and the right and left buttons slide between them with
 * DOTween. Close plays the closing tween, and TweenCompClose then restores the popup state and may
 * tell TutorialManager to move on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialPlayPopup : PopupSingleton<TutorialPlayPopup>
{
    public GameObject Switch;
    public GameObject Main;
    public GameObject Blocker;
    public GameObject tuto1;
    public GameObject tuto2;
    public GameObject tuto3;
    public GameObject tuto4;
    public GameObject tuto5;
    bool isTween;
    public Text descriptionText;
    public Text titleText;
    /// <summary>
    /// Read only by InitPopup and TweenCompClose: 1 jack, 2 airplanes, 3 toy top, 4 shield, 5 color
    /// paper, 6 color paper with the shield card reachable by sliding. Any other value leaves every
    /// card hidden and the text unchanged.
    /// </summary>
    public int tutoIDX;

    public GameObject NextButton;
    public GameObject RightButton;
    public GameObject LeftButton;

    [Header("STRING_ID")]
    [SerializeField] string strID_Airplanes_title = null;
    [SerializeField] string strID_Airplanes_desc = null;

    [SerializeField] string strID_jack_title = null;
    [SerializeField] string strID_jack_desc = null;

    [SerializeField] string strID_toytop_title = null;
    [SerializeField] string strID_toytop_desc = null;

    [SerializeField] string strID_colorpaper_title = null;
    [SerializeField] string strID_colorpaper_desc = null;

    [SerializeField] string strID_shield_title = null;
    [SerializeField] string strID_shield_desc = null;

    /// <summary>
    /// One-shot flag set from outside, for example by UIManager.ClickObstacleTutorialButton, so
    /// that NextButton shows at once; InitPopup clears it after use.
    /// </summary>
    public bool isShowButton;
    private bool isShowButtonAni;

    protected TutorialPlayPopup()
    {
    }

    void InitPopup()
    {
        tuto1.SetActive(false);
        tuto2.SetActive(false);
        tuto3.SetActive(false);
        tuto4.SetActive(false);
        tuto5.SetActive(false);

        // All buttons start hidden; only the ones the chosen card needs are turned back on below.
        NextButton.SetActive(false);
        RightButton.SetActive(false);
        LeftButton.SetActive(false);


        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_PLAYTUTORIAL;

        isShowButtonAni = false;
        // This 1-second delay remains only when tutoIDX matches no branch.
        float time = 1f;
        if (tutoIDX == 1)
        {
            tuto1.SetActive(true);
            time = 2.5f;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_jack_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_jack_desc);
        }
        else if (tutoIDX == 2)
        {
            tuto2.SetActive(true);
            time = 1.5f;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_Airplanes_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_Airplanes_desc);
        }
        else if (tutoIDX == 3)
        {
            tuto3.SetActive(true);
            time = 3f;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_toytop_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_toytop_desc);
        }
        else if (tutoIDX == 4)
        {
            tuto4.SetActive(true);
            // Puts the shield card back at x 0, because case 6 and the slide handlers leave it at
            // other x positions such as 450.
            tuto4.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -593.3f);
            time = 3f;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_shield_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_shield_desc);
        }
        else if (tutoIDX == 5)
        {
            tuto5.SetActive(true);
            tuto5.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -589.3f);
            time = 3f;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_colorpaper_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_colorpaper_desc);
        }
        else if (tutoIDX == 6)
        {
            // Case 6 centres the color paper card and parks the shield card 450 units to the
            // right, still inactive, with RightButton offered to slide across.
            tuto5.SetActive(true);
            tuto5.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -593.3f);
            tuto4.GetComponent<RectTransform>().anchoredPosition = new Vector2(450, -589.3f);
            time = 3f;
            RightButton.SetActive(true);
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_colorpaper_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_colorpaper_desc);
        }


        if (isShowButton)
        {
            isShowButton = false;
            NextButton.SetActive(true);
        }

        // NextButton is enabled after the chosen delay whether or not it was shown above; for
        // example, the jack card waits 2.5 s.
        Observable.Timer(TimeSpan.FromSeconds(time)).Subscribe(_ =>
        {
            NextButton.SetActive(true);
        });
    }

    bool isTutoMove;
    /// <summary>
    /// Slides the color paper card from x 0 to -450 while the shield card slides from 450 to 0,
    /// both over 1 s. On completion it swaps which arrow is shown and loads the shield text.
    /// isTutoMove ignores taps until the slide ends.
    /// </summary>
    public void CLickNextTutoButton()
    {
        if (isTutoMove)
            return;

        isTutoMove = true;
        tuto5.SetActive(false);
        tuto5.SetActive(true);
        tuto5.GetComponent<RectTransform>().DOAnchorPosX(-450f, 1f).OnComplete(() =>
        {
            tuto5.SetActive(false);
            RightButton.SetActive(false);
            LeftButton.SetActive(true);
            isTutoMove = false;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_shield_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_shield_desc);
        });
        tuto4.SetActive(true);
        tuto4.GetComponent<RectTransform>().DOAnchorPosX(0000f, 1f);
    }

    /// <summary>
    /// Mirror of CLickNextTutoButton: the shield card goes back to x 450 and the color paper card
    /// to x 0, restoring the right arrow and the color paper text.
    /// </summary>
    public void ClickPrevTutoButton()
    {
        if (isTutoMove)
            return;

        isTutoMove = true;
        tuto4.SetActive(false);
        tuto4.SetActive(true);
        tuto4.GetComponent<RectTransform>().DOAnchorPosX(450f, 1f).OnComplete(() =>
        {
            tuto4.SetActive(false);
            RightButton.SetActive(true);
            LeftButton.SetActive(false);
            isTutoMove = false;
            Singleton<LocaleManager>.Instance.SetString(titleText, strID_colorpaper_title);
            Singleton<LocaleManager>.Instance.SetString(descriptionText, strID_colorpaper_desc);
        });
        tuto5.SetActive(true);
        tuto5.GetComponent<RectTransform>().DOAnchorPosX(0000f, 1f);
    }

    /// <summary>
    /// Ignored while an open or close tween is running, so a second tap can't restart InitPopup
    /// mid-animation.
    /// </summary>
    public void ShowPopup()
    {
        if (isTween)
            return;

        Blocker.SetActive(true);
        InitPopup();

        isTween = true;
        Switch.SetActive(true);
        GetComponent<PopupTween>().ShowPopup(TweenComp);
    }

    public void TweenComp()
    {
        isTween = false;
    }

    public void Close()
    {
        if (isTween)
            return;

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(TweenCompClose);
    }

    /// <summary>
    /// Runs after the close tween ends. Only cards 1 to 3 (tutoIDX below 4) call
    /// TutorialManager.CLoseNextStep.
    /// </summary>
    public void TweenCompClose()
    {
        isTween = false;
        Switch.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        Blocker.SetActive(false);
        if (tutoIDX < 4)
        {
           Singleton<TutorialManager>.Instance.CLoseNextStep();
        }
        else if (isShowButtonAni)
        {
            StartCoroutine("CloseTutoAni");
        }
    }

    private IEnumerator CloseTutoAni()
    {
        yield return new WaitForSeconds(1.9f);
    }
}
