/*
 * Shows a popup that lists the level's goal slots, marks each one with a check or a fail mark, and
 * lets the player either pay 30 coins to continue or close the popup and get the fail effect.
 * ShowPopup fills the slots through initPopup, using GameGlobalData and GoalManager, and then
 * plays the show tween. Every exit starts a close tween on PopupTween and does its real work in a
 * matching TweenComp callback. Close leads to SlideManager.ShowFailEffect, and a paid continue
 * leads to MoveManager.Add5MoveCount. With too few coins, the popup closes through Close2 and
 * queues itself and the coin shop in POPUP_DEFINE. The public isTween flag is the lock that keeps
 * these paths from overlapping.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComtinuePopup : PopupSingleton<ComtinuePopup>
{
    public enum CLICK_INFO
    {
        Show_Slide = 0,
        Click_Exit_Button,
        Click_Continue_Button,
        Success_Use_Coin,
        ETC,
    }

    public GameObject Switch;
    public GameObject Main;
    /// <summary>
    /// True while a show or close tween runs. ShowPopup, Close, ContinueButton and
    /// ClickFreeMoveButton return early while it is set, and each of the four tween callbacks
    /// clears it. Close1 and Close2 set it without checking it first.
    /// </summary>
    public bool isTween;
    public Text coinText;

    /// <summary>
    /// Layout panels for one, two, three or four goal slots. initPopup hides all four and then
    /// turns on at most one of them.
    /// </summary>
    public GameObject Collect_1;
    public GameObject Collect_2;
    public GameObject Collect_3;
    public GameObject Collect_4;

    /// <summary>
    /// initPopup always hides this object and never turns it back on.
    /// </summary>
    public GameObject ScoreObj;
    /// <summary>
    /// Slot icons, where colN_M is slot M of the N-slot panel. Each one is copied from the image
    /// with the same name on GoalManager when the popup opens.
    /// </summary>
    public Image col1;

    public Image col2_1;
    public Image col2_2;

    public Image col3_1;
    public Image col3_2;
    public Image col3_3;

    public Image col4_1;
    public Image col4_2;
    public Image col4_3;
    public Image col4_4;

    /// <summary>
    /// Check and fail marks use the same N_M pairing as the icons. After initPopup, each visible
    /// slot has exactly one of its pair active.
    /// </summary>
    public GameObject check1;

    public GameObject check2_1;
    public GameObject check2_2;

    public GameObject check3_1;
    public GameObject check3_2;
    public GameObject check3_3;

    public GameObject check4_1;
    public GameObject check4_2;
    public GameObject check4_3;
    public GameObject check4_4;

    public GameObject fail1;

    public GameObject fail2_1;
    public GameObject fail2_2;

    public GameObject fail3_1;
    public GameObject fail3_2;
    public GameObject fail3_3;

    public GameObject fail4_1;
    public GameObject fail4_2;
    public GameObject fail4_3;
    public GameObject fail4_4;

    private int continueCount = 0;

    /// <summary>
    /// Builds the goal summary. First it hides every panel, then it picks one panel from GAME_MODE
    /// and the slot count. Any mode other than collect, pogo or tile leaves everything hidden. Slot
    /// i reads colCount[i], so colCount needs at least as many entries as the chosen panel has
    /// slots.
    /// </summary>
    private void initPopup()
    {
        Collect_1.SetActive(false);
        Collect_2.SetActive(false);
        Collect_3.SetActive(false);
        Collect_4.SetActive(false);

        ScoreObj.SetActive(false);

        // In collect mode, the panel matches collectList.Count directly. A count of 0 or above 4
        // shows no panel.
        if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT)
        {
            if (GameGlobalData.collectList.Count == 1)
            {
                Collect_1.SetActive(true);
                col1.sprite = Singleton<GoalManager>.Instance.col1.sprite;

                // A zero in colCount shows the check and any other value shows the fail mark.
                // Every slot below follows this same rule.
                if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                {
                    check1.SetActive(true);
                    fail1.SetActive(false);
                }
                else
                {
                    check1.SetActive(false);
                    fail1.SetActive(true);
                }
            }
            else if(GameGlobalData.collectList.Count == 2)
            {
                Collect_2.SetActive(true);
                col2_1.sprite = Singleton<GoalManager>.Instance.col2_1.sprite;
                col2_2.sprite = Singleton<GoalManager>.Instance.col2_2.sprite;

                if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                {
                    check2_1.SetActive(true);
                    fail2_1.SetActive(false);
                }
                else
                {
                    check2_1.SetActive(false);
                    fail2_1.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                {
                    check2_2.SetActive(true);
                    fail2_2.SetActive(false);
                }
                else
                {
                    check2_2.SetActive(false);
                    fail2_2.SetActive(true);
                }
            }
            else if (GameGlobalData.collectList.Count == 3)
            {
                Collect_3.SetActive(true);
                col3_1.sprite = Singleton<GoalManager>.Instance.col3_1.sprite;
                col3_2.sprite = Singleton<GoalManager>.Instance.col3_2.sprite;
                col3_3.sprite = Singleton<GoalManager>.Instance.col3_3.sprite;

                if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                {
                    check3_1.SetActive(true);
                    fail3_1.SetActive(false);
                }
                else
                {
                    check3_1.SetActive(false);
                    fail3_1.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                {
                    check3_2.SetActive(true);
                    fail3_2.SetActive(false);
                }
                else
                {
                    check3_2.SetActive(false);
                    fail3_2.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[2] == 0)
                {
                    check3_3.SetActive(true);
                    fail3_3.SetActive(false);
                }
                else
                {
                    check3_3.SetActive(false);
                    fail3_3.SetActive(true);
                }
            }
            else if (GameGlobalData.collectList.Count == 4)
            {
                Collect_4.SetActive(true);
                col4_1.sprite = Singleton<GoalManager>.Instance.col4_1.sprite;
                col4_2.sprite = Singleton<GoalManager>.Instance.col4_2.sprite;
                col4_3.sprite = Singleton<GoalManager>.Instance.col4_3.sprite;
                col4_4.sprite = Singleton<GoalManager>.Instance.col4_4.sprite;

                if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                {
                    check4_1.SetActive(true);
                    fail4_1.SetActive(false);
                }
                else
                {
                    check4_1.SetActive(false);
                    fail4_1.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                {
                    check4_2.SetActive(true);
                    fail4_2.SetActive(false);
                }
                else
                {
                    check4_2.SetActive(false);
                    fail4_2.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[2] == 0)
                {
                    check4_3.SetActive(true);
                    fail4_3.SetActive(false);
                }
                else
                {
                    check4_3.SetActive(false);
                    fail4_3.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[3] == 0)
                {
                    check4_4.SetActive(true);
                    fail4_4.SetActive(false);
                }
                else
                {
                    check4_4.SetActive(false);
                    fail4_4.SetActive(true);
                }
            }
        }
        else if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
        {
            // Pogo mode always shows the single-slot panel, whatever collectList holds.
            Collect_1.SetActive(true);
            col1.sprite = Singleton<GoalManager>.Instance.col1.sprite;

            if (Singleton<GoalManager>.Instance.colCount[0] == 0)
            {
                check1.SetActive(true);
                fail1.SetActive(false);
            }
            else
            {
                check1.SetActive(false);
                fail1.SetActive(true);
            }
        }
        else if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE)
        {
            // Tile mode uses collectList.Count plus one slot, and adds one more when both
            // whitePaperCount and colorPaperCount are above zero. A null list counts as empty. For
            // example, a count of 1 with paper counts 2 and 3 gives 3 slots (Collect_3), and the
            // same count with colorPaperCount 0 gives Collect_2.
            if (GameGlobalData.collectList == null || GameGlobalData.collectList.Count == 0)
            {
                // Both paper counts are positive, so there are two slots; otherwise there is one.
                if (Singleton<GoalManager>.Instance.whitePaperCount > 0 && Singleton<GoalManager>.Instance.colorPaperCount > 0)
                {
                    Collect_2.SetActive(true);
                    col2_1.sprite = Singleton<GoalManager>.Instance.col2_1.sprite;
                    col2_2.sprite = Singleton<GoalManager>.Instance.col2_2.sprite;

                    if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                    {
                        check2_1.SetActive(true);
                        fail2_1.SetActive(false);
                    }
                    else
                    {
                        check2_1.SetActive(false);
                        fail2_1.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                    {
                        check2_2.SetActive(true);
                        fail2_2.SetActive(false);
                    }
                    else
                    {
                        check2_2.SetActive(false);
                        fail2_2.SetActive(true);
                    }
                }
                else
                {
                    Collect_1.SetActive(true);
                    col1.sprite = Singleton<GoalManager>.Instance.col1.sprite;

                    if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                    {
                        check1.SetActive(true);
                        fail1.SetActive(false);
                    }
                    else
                    {
                        check1.SetActive(false);
                        fail1.SetActive(true);
                    }
                }
            }
            else if (GameGlobalData.collectList.Count == 1)
            {
                // This applies the same rule one step up: three slots when both paper counts are
                // positive, otherwise two.
                if (Singleton<GoalManager>.Instance.whitePaperCount > 0 && Singleton<GoalManager>.Instance.colorPaperCount > 0)
                {
                    Collect_3.SetActive(true);
                    col3_1.sprite = Singleton<GoalManager>.Instance.col3_1.sprite;
                    col3_2.sprite = Singleton<GoalManager>.Instance.col3_2.sprite;
                    col3_3.sprite = Singleton<GoalManager>.Instance.col3_3.sprite;

                    if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                    {
                        check3_1.SetActive(true);
                        fail3_1.SetActive(false);
                    }
                    else
                    {
                        check3_1.SetActive(false);
                        fail3_1.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                    {
                        check3_2.SetActive(true);
                        fail3_2.SetActive(false);
                    }
                    else
                    {
                        check3_2.SetActive(false);
                        fail3_2.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[2] == 0)
                    {
                        check3_3.SetActive(true);
                        fail3_3.SetActive(false);
                    }
                    else
                    {
                        check3_3.SetActive(false);
                        fail3_3.SetActive(true);
                    }
                }
                else
                {
                    Collect_2.SetActive(true);
                    col2_1.sprite = Singleton<GoalManager>.Instance.col2_1.sprite;
                    col2_2.sprite = Singleton<GoalManager>.Instance.col2_2.sprite;

                    if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                    {
                        check2_1.SetActive(true);
                        fail2_1.SetActive(false);
                    }
                    else
                    {
                        check2_1.SetActive(false);
                        fail2_1.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                    {
                        check2_2.SetActive(true);
                        fail2_2.SetActive(false);
                    }
                    else
                    {
                        check2_2.SetActive(false);
                        fail2_2.SetActive(true);
                    }
                }
            }
            else if (GameGlobalData.collectList.Count == 2)
            {
                // Both paper counts positive gives four slots; otherwise there are three.
                if (Singleton<GoalManager>.Instance.whitePaperCount > 0 && Singleton<GoalManager>.Instance.colorPaperCount > 0)
                {
                    Collect_4.SetActive(true);
                    col4_1.sprite = Singleton<GoalManager>.Instance.col4_1.sprite;
                    col4_2.sprite = Singleton<GoalManager>.Instance.col4_2.sprite;
                    col4_3.sprite = Singleton<GoalManager>.Instance.col4_3.sprite;
                    col4_4.sprite = Singleton<GoalManager>.Instance.col4_4.sprite;

                    if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                    {
                        check4_1.SetActive(true);
                        fail4_1.SetActive(false);
                    }
                    else
                    {
                        check4_1.SetActive(false);
                        fail4_1.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                    {
                        check4_2.SetActive(true);
                        fail4_2.SetActive(false);
                    }
                    else
                    {
                        check4_2.SetActive(false);
                        fail4_2.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[2] == 0)
                    {
                        check4_3.SetActive(true);
                        fail4_3.SetActive(false);
                    }
                    else
                    {
                        check4_3.SetActive(false);
                        fail4_3.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[3] == 0)
                    {
                        check4_4.SetActive(true);
                        fail4_4.SetActive(false);
                    }
                    else
                    {
                        check4_4.SetActive(false);
                        fail4_4.SetActive(true);
                    }
                }
                else
                {
                    Collect_3.SetActive(true);
                    col3_1.sprite = Singleton<GoalManager>.Instance.col3_1.sprite;
                    col3_2.sprite = Singleton<GoalManager>.Instance.col3_2.sprite;
                    col3_3.sprite = Singleton<GoalManager>.Instance.col3_3.sprite;

                    if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                    {
                        check3_1.SetActive(true);
                        fail3_1.SetActive(false);
                    }
                    else
                    {
                        check3_1.SetActive(false);
                        fail3_1.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                    {
                        check3_2.SetActive(true);
                        fail3_2.SetActive(false);
                    }
                    else
                    {
                        check3_2.SetActive(false);
                        fail3_2.SetActive(true);
                    }

                    if (Singleton<GoalManager>.Instance.colCount[2] == 0)
                    {
                        check3_3.SetActive(true);
                        fail3_3.SetActive(false);
                    }
                    else
                    {
                        check3_3.SetActive(false);
                        fail3_3.SetActive(true);
                    }
                }
            }
            else if (GameGlobalData.collectList.Count == 3)
            {
                // A count of 3 already reaches the four-slot maximum, so the paper counts are not
                // checked. A count above 3 shows no panel.
                Collect_4.SetActive(true);
                col4_1.sprite = Singleton<GoalManager>.Instance.col4_1.sprite;
                col4_2.sprite = Singleton<GoalManager>.Instance.col4_2.sprite;
                col4_3.sprite = Singleton<GoalManager>.Instance.col4_3.sprite;
                col4_4.sprite = Singleton<GoalManager>.Instance.col4_4.sprite;

                if (Singleton<GoalManager>.Instance.colCount[0] == 0)
                {
                    check4_1.SetActive(true);
                    fail4_1.SetActive(false);
                }
                else
                {
                    check4_1.SetActive(false);
                    fail4_1.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[1] == 0)
                {
                    check4_2.SetActive(true);
                    fail4_2.SetActive(false);
                }
                else
                {
                    check4_2.SetActive(false);
                    fail4_2.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[2] == 0)
                {
                    check4_3.SetActive(true);
                    fail4_3.SetActive(false);
                }
                else
                {
                    check4_3.SetActive(false);
                    fail4_3.SetActive(true);
                }

                if (Singleton<GoalManager>.Instance.colCount[3] == 0)
                {
                    check4_4.SetActive(true);
                    fail4_4.SetActive(false);
                }
                else
                {
                    check4_4.SetActive(false);
                    fail4_4.SetActive(true);
                }
            }
        }
    }

    public void ShowPopup()
    {
        // This ignores a second call while a tween is still running.
        if (isTween == true)
        {
            return;
        }
        Dorteria.Ads.AdmobManager.ShowBanner("bottom");
        Singleton<GameManager>.Instance.popUpBlocker.SetActive(true);
        // The coin display stays hidden during the show tween. TweenComp turns it back on.
        Singleton<GameManager>.Instance.CoinUI.SetActive(false);

        // The label is fixed at "30", the same amount that ContinueButton checks against and
        // ClickFreeMoveButton deducts.
        coinText.text = "30";

        // Slots are filled before Switch is activated and the tween starts.
        initPopup();

        // The lock is set before the tween begins, so clicks during the animation are ignored
        // until TweenComp clears it.
        isTween = true;
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_CONTINUE;

        Switch.SetActive(true);

        GetComponent<PopupTween>().ShowPopup(TweenComp);
    }

    /// <summary>
    /// Called by PopupTween when the show tween finishes. It unlocks input and shows the coin
    /// display again.
    /// </summary>
    public void TweenComp()
    {
        isTween = false;
        Singleton<GameManager>.Instance.CoinUI.SetActive(true);
    }

    /// <summary>
    /// The decline path. It closes the popup, and its callback ends in the fail effect.
    /// </summary>
    public void Close()
    {
        if(isTween == true) {
            return;
        }

        isTween = true;
		GetComponent<PopupTween>().ClosePopup(TweenCompClose);
    }


    void gotoFail()
    {
        Singleton<SlideManager>.Instance.ShowFailEffect();
    }

    /// <summary>
    /// Resets the lock, Switch, coin display, blocker and POPUP_STATE before calling gotoFail. This
    /// way the fail effect starts with no popup marked active.
    /// </summary>
    public void TweenCompClose()
    {
        Singleton<GameManager>.Instance.CoinUI.SetActive(false);
        isTween = false;
        Switch.SetActive(false);
        Singleton<GameManager>.Instance.popUpBlocker.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LAYER.NONE;

        gotoFail();
    }

    /// <summary>
    /// Plays the click sound and then branches on the coin balance. The balance check exists only
    /// here.
    /// </summary>
    public void ContinueButton()
    {
        if(isTween == true)
        {
            return;
        }
        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);
        
        // Fewer than 30 coins means nothing is charged. The popup closes without the fail effect
        // and without adding moves.
        if (LocalDataManager.Instance.myCoin < 30)
        {
            // 상점 호출
            Close2();
            // Adds this popup and then the coin shop to POPUP_DEFINE. TweenCompClose2 keeps
            // popUpBlocker on while POPUP_DEFINE is not empty.
            POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_CONTINUE);
            POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_COINSHOP);
        }
        else
        {
            ClickFreeMoveButton();

        }

    }

    /// <summary>
    /// Charges 30 coins and closes the popup. The moves are added in TweenCompClose1. There is no
    /// balance check here, so a direct caller must make sure myCoin is at least 30. For example, a
    /// balance of 45 becomes 15.
    /// </summary>
    public void ClickFreeMoveButton()
    {
        if (isTween == true)
        {
            return;
        }

        // The coins are taken before the close tween starts, so the charge is already applied when
        // the callback adds the moves.
        LocalDataManager.Instance.myCoin -= 30;
        // Called after the subtraction, so it sees the reduced balance.
        LocalDataManager.Instance.SetMyMyCoin();

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(TweenCompClose1);
        // Of the exit paths, only this one hides the banner that ShowPopup showed.
        Dorteria.Ads.AdmobManager.HideBanner();
    }

    /// <summary>
    /// Closes through the same callback as a paid continue, so moves are added without checking
    /// isTween and without charging coins.
    /// </summary>
    public void Close1()
    {
        isTween = true;
        GetComponent<PopupTween>().ClosePopup(TweenCompClose1);
    }

    /// <summary>
    /// Clears the popup state and blocker first, and calls Add5MoveCount last.
    /// </summary>
    public void TweenCompClose1()
    {
        isTween = false;
        Switch.SetActive(false);
        Singleton<GameManager>.Instance.CoinUI.SetActive(false);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LAYER.NONE;
        Singleton<GameManager>.Instance.popUpBlocker.SetActive(false);
        Singleton<MoveManager>.Instance.Add5MoveCount();
    }

    /// <summary>
    /// Starts the close tween without checking isTween. Its callback adds no moves and plays no
    /// fail effect.
    /// </summary>
    public void Close2()
    {
        isTween = true;
        GetComponent<PopupTween>().ClosePopup(TweenCompClose2);
    }

    /// <summary>
    /// Keeps the coin display visible when POPUP_STARTERPACK is in POPUP_DEFINE. It hides
    /// popUpBlocker only when POPUP_DEFINE is empty.
    /// </summary>
    public void TweenCompClose2()
    {
        isTween = false;

        Switch.SetActive(false);
        if (!POPUP_DEFINE.IsContain(POPUP_DEFINE.POPUP_STARTERPACK))
            Singleton<GameManager>.Instance.CoinUI.SetActive(false);

        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_LAYER.NONE;
        if (POPUP_DEFINE.IsEmpty())
        {
            Singleton<GameManager>.Instance.popUpBlocker.SetActive(false);
        }
    }
}
