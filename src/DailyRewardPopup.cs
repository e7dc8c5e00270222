/*
 * Grants one random item as a daily reward and shows it in a tweened popup. ShowPopup raises the
 * blocker, marks the daily popup as current in POPUP_DEFINE, rolls and grants the item, then
 * starts the open tween. Close runs the close tween, whose callback clears the state, hides Switch
 * and drops the blocker. isTween stays true for the whole of either tween, so clicks that arrive
 * mid-animation are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyRewardPopup : PopupSingleton<DailyRewardPopup> {
    public GameObject Switch;
    public GameObject Main;

    private bool isTween = false;

    public Sprite[] itemImages;

    public Image itemTmage;

    protected DailyRewardPopup() { }

    void InitPopup()
    {
        // Integer Random.Range excludes its upper bound, so the roll is 0 to 4 with equal odds.
        // Each branch passes 1 to one item setter, so itemImages must list the sprites in this
        // same order.
        int randomItem = UnityEngine.Random.Range(0, 5);
        if(randomItem == 0)
        {
            Singleton<LocalDataManager>.Instance.SetMyPunchGun(1);
            itemTmage.sprite = itemImages[0];
        } else if(randomItem == 1)
        { 
            Singleton<LocalDataManager>.Instance.SetMySandShovel(1);
            itemTmage.sprite = itemImages[1];
        }
        else if (randomItem == 2)
        {
            Singleton<LocalDataManager>.Instance.SetMyDart(1);
            itemTmage.sprite = itemImages[2];
        }
        else if (randomItem == 3)
        {
            Singleton<LocalDataManager>.Instance.SetMyNetgun(1);
            itemTmage.sprite = itemImages[3];
        }
        else if (randomItem == 4)
        {
            Singleton<LocalDataManager>.Instance.SetMyScissor(1);
            itemTmage.sprite = itemImages[4];
        }
    }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_DAILYTUTORIAL;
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
}
