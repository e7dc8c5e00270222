/*
 * Coin shop popup that sells five in-app coin packs. ShowPopup fills each price label from the
 * store and opens with the isTween-guarded tween. BuyCoin records the pack index in buyId and
 * starts the purchase. The success callback adds that pack's coins and saves them, and both
 * callbacks hide the loading overlay. On close, the popup blocker is dropped only when no further
 * popups are queued.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class InGameCoinShopPopup : PopupSingleton<InGameCoinShopPopup> {
    public GameObject Switch;
    public GameObject Main;

    private bool isTween = false;

    public Text[] coinPriceText;

    private int buyId = 0;
    /// <summary>
    /// Order matters: position i here must match coinPriceText[i] and the coin amount granted for
    /// buyId i in OnIAPSuccessed.
    /// </summary>
    private string[] iapIdStr = new string[] { "tpa_coin_60", 
        "tpa_coin_110",
        "tpa_coin_230",
        "tpa_coin_500",
        "tpa_coin_1100"
        };


    protected InGameCoinShopPopup() { }

    void InitPopup()
    {
        coinPriceText[0].text = Singleton<InAppManager>.Instance.GetProductMoneyString(iapIdStr[0]);
        coinPriceText[1].text = Singleton<InAppManager>.Instance.GetProductMoneyString(iapIdStr[1]);
        coinPriceText[2].text = Singleton<InAppManager>.Instance.GetProductMoneyString(iapIdStr[2]);
        coinPriceText[3].text = Singleton<InAppManager>.Instance.GetProductMoneyString(iapIdStr[3]);
        coinPriceText[4].text = Singleton<InAppManager>.Instance.GetProductMoneyString(iapIdStr[4]);
    }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_COINSHOP;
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

        // A popup still waiting in the queue keeps the blocker up, so the next one opens without
        // the screen becoming touchable in between.
        if (POPUP_DEFINE.IsEmpty())
        {
            GameUtils.ShowPopupBlocker(false);
        }
    }

    public void BuyCoin(int idx)
    {
        string productId = string.Empty;

        // idx must be 0 to 4. buyId keeps the most recent index so the asynchronous success
        // callback knows which pack was bought.
        buyId = idx;
        Singleton<InAppManager>.Instance.PurchaseItem(iapIdStr[idx], OnIAPSuccessed, OnIAPFailed);

        GameUtils.ShowLoading(true);
    }
    void OnIAPSuccessed(PurchaseEventArgs e)
    {
        // Example: BuyCoin(2) buys the third id, and on success 230 coins are added before
        // SetMyMyCoin saves the total.
        if (buyId == 0)
        {
            Singleton<LocalDataManager>.Instance.myCoin += 60;
        }
        else if (buyId == 1)
        {
            Singleton<LocalDataManager>.Instance.myCoin += 110;
        }
        else if (buyId == 2)
        {
            Singleton<LocalDataManager>.Instance.myCoin += 230;
        }
        else if (buyId == 3)
        {
            Singleton<LocalDataManager>.Instance.myCoin += 500;
        }
        else if (buyId == 4)
        {
            Singleton<LocalDataManager>.Instance.myCoin += 1100;
        }

        Singleton<LocalDataManager>.Instance.SetMyMyCoin();
        GameUtils.ShowLoading(false);
    }
    void OnIAPFailed(Product item, PurchaseFailureReason r)
    {
        GameUtils.ShowLoading(false);
    }
}
