/*
 * Drives the in-game bottom bar of five consumable items: item counts or add prompts, drawing
 * order, tutorial free-item markers, and the tap entry point that either starts using an item or
 * opens the shop. Item codes 2, 3, 4, 5 and 15 map to slots 1 to 5 (punch gun, sand shovel, dart,
 * net gun, scissors) in InitFreeCheck and UseItem. Tap handlers share one guard: they return while
 * a turn is being checked, while an in-game item is in use, or when the timeline is not at
 * ReadyInput. The class also runs the punch gun hint animation, a skip button that speeds up time,
 * and the pause and obstacle tutorial popups.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
public class UIManager : Singleton<UIManager>
{
    
    /// <summary>
    /// Animated by ShowPunchGunAnimation and reset to a fixed pose by StopPunchGunAnimation.
    /// </summary>
    public GameObject object1;
    /// <summary>
    /// Shown by BotUIInit only when CreateManager reports a tile.
    /// </summary>
    public GameObject object5;

    public GameObject Item1CntObject;
    public GameObject Item2CntObject;
    public GameObject Item3CntObject;
    public GameObject Item4CntObject;
    public GameObject Item5CntObject;

    public GameObject Item1AddObject;
    public GameObject Item2AddObject;
    public GameObject Item3AddObject;
    public GameObject Item4AddObject;
    public GameObject Item5AddObject;

    public Text Item1Text;
    public Text Item2Text;
    public Text Item3Text;
    public Text Item4Text;
    public Text Item5Text;

    public RectTransform Item1Rect;
    public RectTransform Item2Rect;
    public RectTransform Item3Rect;
    public RectTransform Item4Rect;
    public RectTransform Item5Rect;

    public GameObject FreeItem1Object;
    public GameObject FreeItem2Object;
    public GameObject FreeItem3Object;
    public GameObject FreeItem4Object;
    public GameObject FreeItem5Object;

    public Transform punchGunPos;
    public Transform sandShovelPos;
    public Transform crossDartPos;
    public Transform netGunPos;
    public Transform scissorsPos;

    public GameObject SkipObject;

    public RectTransform BotUIRect;

    /// <summary>
    /// Set once the skip button is used; blocks both showing and pressing it again until
    /// InitPositions clears it.
    /// </summary>
    public bool isSkip;

    protected UIManager()
    {
    }

    /// <summary>
    /// Moves one slot to the end of its parent's children so it draws above the other slots. Codes
    /// 2 to 5 pick slots 1 to 4 and code 9 picks slot 5; any other value changes nothing.
    /// </summary>
    public void SetDepth(int idx)
    {
        if(idx == 2)
            Item1Rect.SetAsLastSibling();
        else if (idx == 3)
            Item2Rect.SetAsLastSibling();
        else if (idx == 4)
            Item3Rect.SetAsLastSibling();
        else if (idx == 5)
            Item4Rect.SetAsLastSibling();
        else if (idx == 9)
            Item5Rect.SetAsLastSibling();
    }

    
    /// <summary>
    /// Undoes SetDepth by moving each slot to the front, slot 5 first and slot 1 last. Each call
    /// pushes the earlier ones back, so the five end up in the order 1, 2, 3, 4, 5 ahead of any
    /// other children.
    /// </summary>
    public void InitDepth()
    {
        Item5Rect.SetAsFirstSibling();
        Item4Rect.SetAsFirstSibling();
        Item3Rect.SetAsFirstSibling();
        Item2Rect.SetAsFirstSibling();
        Item1Rect.SetAsFirstSibling();
    }
    
    /// <summary>
    /// Hides all five free markers, then during the tutorial shows the marker for itemTutoIndex,
    /// but only if the user's item list holds an entry whose iid equals it. For example,
    /// itemTutoIndex 15 with an owned iid 15 shows the fifth marker. Duplicate entries just enable
    /// the same marker again.
    /// </summary>
    public void InitFreeCheck()
    {
        FreeItem1Object.SetActive(false);
        FreeItem2Object.SetActive(false);
        FreeItem3Object.SetActive(false);
        FreeItem4Object.SetActive(false);
        FreeItem5Object.SetActive(false);

        for (int i = 0; i < Singleton<NetworkManager>.Instance.userInfo.myItemList.Count; i++)
        {
            if(GameGlobalData.isTutorial == true && Singleton<TutorialManager>.Instance.itemTutoIndex == Singleton<NetworkManager>.Instance.userInfo.myItemList[i].iid)
            {
                if (Singleton<TutorialManager>.Instance.itemTutoIndex == 2)
                    FreeItem1Object.SetActive(true);
                if (Singleton<TutorialManager>.Instance.itemTutoIndex == 3)
                    FreeItem2Object.SetActive(true);
                if (Singleton<TutorialManager>.Instance.itemTutoIndex == 4)
                    FreeItem3Object.SetActive(true);
                if (Singleton<TutorialManager>.Instance.itemTutoIndex == 5)
                    FreeItem4Object.SetActive(true);
                if (Singleton<TutorialManager>.Instance.itemTutoIndex == 15)
                    FreeItem5Object.SetActive(true);
                
            }
        }
    }
    

    /// <summary>
    /// Copies the world positions of the five slot anchors into ItemShopPopup, then resets the
    /// punch gun hint, hides the skip button and clears isSkip.
    /// </summary>
    public void InitPositions()
    {
        PopupSingleton<ItemShopPopup>.Instance.punchGunPos = punchGunPos.position;
        PopupSingleton<ItemShopPopup>.Instance.sandShovelPos = sandShovelPos.position;
        PopupSingleton<ItemShopPopup>.Instance.crossDartPos = crossDartPos.position;
        PopupSingleton<ItemShopPopup>.Instance.netGunPos = netGunPos.position;
        PopupSingleton<ItemShopPopup>.Instance.scissorsGunPos = scissorsPos.position;

        StopPunchGunAnimation();
        SkipObject.SetActive(false);
        isSkip = false;
    }

    /// <summary>
    /// For each item, a count above zero shows the count object with the number and hides the add
    /// prompt. Zero or less shows the add prompt instead and leaves the hidden text as it was.
    /// </summary>
    public void BotUIInit()
    {
        if (!Singleton<CreateManager>.Instance.isHaveTile)
            object5.SetActive(false);
        else
            object5.SetActive(true);

        if (Singleton<LocalDataManager>.Instance.punchGunCount > 0)
        {
            Item1CntObject.SetActive(true);
            Item1AddObject.SetActive(false);
            Item1Text.text = Singleton<LocalDataManager>.Instance.punchGunCount.ToString();
        }
        else
        {
            Item1CntObject.SetActive(false);
            Item1AddObject.SetActive(true);
        }

        if (Singleton<LocalDataManager>.Instance.sandShovelCount > 0)
        {
            Item2CntObject.SetActive(true);
            Item2AddObject.SetActive(false);
            Item2Text.text = Singleton<LocalDataManager>.Instance.sandShovelCount.ToString();
        }
        else
        {
            Item2CntObject.SetActive(false);
            Item2AddObject.SetActive(true);
        }

        if (Singleton<LocalDataManager>.Instance.dartCount > 0)
        {
            Item3CntObject.SetActive(true);
            Item3AddObject.SetActive(false);
            Item3Text.text = Singleton<LocalDataManager>.Instance.dartCount.ToString();
        }
        else
        {
            Item3CntObject.SetActive(false);
            Item3AddObject.SetActive(true);
        }

        if (Singleton<LocalDataManager>.Instance.netGunCount > 0)
        {
            Item4CntObject.SetActive(true);
            Item4AddObject.SetActive(false);
            Item4Text.text = Singleton<LocalDataManager>.Instance.netGunCount.ToString();
        }
        else
        {
            Item4CntObject.SetActive(false);
            Item4AddObject.SetActive(true);
        }

        if (Singleton<LocalDataManager>.Instance.scissorCount > 0)
        {
            Item5CntObject.SetActive(true);
            Item5AddObject.SetActive(false);
            Item5Text.text = Singleton<LocalDataManager>.Instance.scissorCount.ToString();
        }
        else
        {
            Item5CntObject.SetActive(false);
            Item5AddObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// After the shared guard, any item tap plays the click sound and stops the punch gun hint if
    /// it is running. An item with stock is started only if its GlobalDataManager button flag is
    /// clear: the hint stops, GameManager and ItemUsePopup are told, and the flag and
    /// isUseInGameItem are set, so later taps fail the guard. An item with no stock opens the shop
    /// preset to that item. Any other idx only plays the sound.
    /// </summary>
    public void UseItem(int idx)
    {
        if (GameGlobalData.isCheckingTurn || GameGlobalData.isUseInGameItem || Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.ReadyInput)
            return;
        
        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);
        
        if (isShowAni)
        {
            StopPunchGunAnimation();
            isShowAni = false;
        }

        if (idx == 2)
        {
            if (Singleton<LocalDataManager>.Instance.punchGunCount > 0)
            {
                if (!Singleton<GlobalDataManager>.Instance.isPunchGunButton)
                {
                    Singleton<HintManager>.Instance.StopHint();
                    Singleton<GameManager>.Instance.SetItemUse(true, 2);
                    Singleton<ItemUsePopup>.Instance.ShowPopup(idx);
                    Singleton<GlobalDataManager>.Instance.isPunchGunButton = true;
                    GameGlobalData.isUseInGameItem = true;
                }
            }
            else
            {
                PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 2;
                PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
            }
            
        }
        else if (idx == 3)
        {
            if (Singleton<LocalDataManager>.Instance.sandShovelCount > 0)
            {
                if (!Singleton<GlobalDataManager>.Instance.isSapButton)
                {
                    Singleton<HintManager>.Instance.StopHint();
                    Singleton<GameManager>.Instance.SetItemUse(true, 3);
                    Singleton<ItemUsePopup>.Instance.ShowPopup(idx);
                    Singleton<GlobalDataManager>.Instance.isSapButton = true;
                    GameGlobalData.isUseInGameItem = true;
                }
            }
            else
            {
                PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 3;
                PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
            }
        }
        else if (idx == 4)
        {
            if (Singleton<LocalDataManager>.Instance.dartCount > 0)
            {
                if (!Singleton<GlobalDataManager>.Instance.isDartButton)
                {
                    Singleton<HintManager>.Instance.StopHint();
                    Singleton<GameManager>.Instance.SetItemUse(true, 4);
                    Singleton<ItemUsePopup>.Instance.ShowPopup(idx);
                    Singleton<GlobalDataManager>.Instance.isDartButton = true;
                    GameGlobalData.isUseInGameItem = true;
                }
            }
            else
            {
                PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 4;
                PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
            }
        }
        else if (idx == 5)
        {
            if (Singleton<LocalDataManager>.Instance.netGunCount > 0)
            {
                if (!Singleton<GlobalDataManager>.Instance.isNetButton)
                {
                    Singleton<HintManager>.Instance.StopHint();
                    Singleton<GameManager>.Instance.SetItemUse(true, 5);
                    Singleton<ItemUsePopup>.Instance.ShowPopup(idx);
                    Singleton<GlobalDataManager>.Instance.isNetButton = true;
                    GameGlobalData.isUseInGameItem = true;
                }
            }
            else
            {
                PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 5;
                PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
            }
        }
        else if (idx == 15)
        {
            if (Singleton<LocalDataManager>.Instance.scissorCount > 0)
            {
                if (!Singleton<GlobalDataManager>.Instance.isScssorsButton)
                {
                    Singleton<HintManager>.Instance.StopHint();
                    Singleton<GameManager>.Instance.SetItemUse(true, 15);
                    Singleton<ItemUsePopup>.Instance.ShowPopup(idx);
                    Singleton<GlobalDataManager>.Instance.isScssorsButton = true;
                    GameGlobalData.isUseInGameItem = true;
                }
            }
            else
            {
                PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 15;
                PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
            }
        }
    }

    /// <summary>
    /// Uses the same guard as UseItem, so the options popup can't open mid-turn or while an item is
    /// being used.
    /// </summary>
    public void PauseButton()
    {
        if (GameGlobalData.isCheckingTurn || GameGlobalData.isUseInGameItem || Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.ReadyInput)
            return;
                
        // In development builds the first pause sets isCheat and turns on devObject; it stays on for later pauses.
        if (Debug.isDebugBuild && !GameGlobalData.isCheat)
        {
            GameGlobalData.isCheat = true;
            Singleton<GamePlay>.Instance.devObject.SetActive(true);
        }

        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);
        
        PopupSingleton<InGameOptionPopup>.Instance.ShowPopup();
    }

    /// <summary>
    /// Set by ShowPunchGunAnimation so that UseItem knows to stop the hint on the next item tap.
    /// </summary>
    public bool isShowAni;

    public void ShowPunchGunAnimation()
    {
        isShowAni = true;
        object1.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Disabling the Animator leaves object1 wherever the clip stopped, so its anchored position
    /// and rotation are set back to a fixed resting pose by hand.
    /// </summary>
    public void StopPunchGunAnimation()
    {
        object1.GetComponent<Animator>().enabled = false;
        object1.GetComponent<RectTransform>().anchoredPosition = new Vector2(168.8f, -17.2f);
        object1.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
    }

    public Button[] ItemButton;

    public GameObject[] UnlockObject;
    public GameObject[] UnlockImageObject;
    public GameObject[] ItemObject;
    public Text[] unlockText;

    /// <summary>
    /// Does nothing once skip has been used. It places the skip button at y -1500 with x kept, then
    /// tweens its local y to -595 over 1 s while the bottom bar moves down to -1500 over 0.5 s.
    /// </summary>
    public void ShowSkipButton()
    {
        if (isSkip)
            return;

        SkipObject.SetActive(true);
        SkipObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(SkipObject.GetComponent<RectTransform>().anchoredPosition.x, -1500f);
        SkipObject.GetComponent<RectTransform>().DOLocalMoveY(-595f, 1f);
        BotUIRect.DOLocalMoveY(-1500f, 0.5f);
    }

    public void HideSkipButton()
    {
        SkipObject.SetActive(false);
    }

    /// <summary>
    /// Sets Time.timeScale to 5, so scaled time runs five times faster, for example a 1 s tween
    /// finishes in 0.2 s of real time. The isSkip flag stays set until InitPositions clears it.
    /// </summary>
    public void ClickSkipButton()
    {
        if (isSkip)
            return;

        isSkip = true;

        Time.timeScale = 5f;
        SkipObject.SetActive(false);
    }

    /// <summary>
    /// After the shared guard, opens the tutorial popup with whatever tutoIDX it already holds;
    /// isShowButton makes its NextButton appear at once instead of after the card's delay.
    /// </summary>
    public void ClickObstacleTutorialButton()
    {
        if (GameGlobalData.isCheckingTurn || GameGlobalData.isUseInGameItem || Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.ReadyInput)
            return;
        
        Singleton<HintManager>.Instance.StopHint();
        TutorialPlayPopup.Instance.isShowButton = true;
        TutorialPlayPopup.Instance.ShowPopup();
    }
}
