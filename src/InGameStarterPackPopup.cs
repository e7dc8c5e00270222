/*
 * Shows the in-game starter pack offer, fills in its two price labels, and runs the purchase.
 * ShowPopup and Close each set isTween and start a PopupTween; TweenComp or TweenCompClose clears
 * the flag when the animation ends, so clicks in between are ignored. ShowPopup also starts IAP
 * setup if needed and records the popup in POPUP_DEFINE.POPUP_STATE. BuyButton sends the purchase
 * with a loading overlay. On success the items and 60 coins are granted and the pack is marked
 * bought. On failure only the overlay is removed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class InGameStarterPackPopup : PopupSingleton<InGameStarterPackPopup>
{
	public GameObject Switch = null;

	// 메인화면
	public GameObject Main = null;
	


	// 텍스트
	public Text  priceBeforeText = null;
	public Text priceAfterText = null;
	public Text saleRateText = null;

	public bool isTween = false;

	string packageId;
	int pid;

	Dictionary<string, object> appEventPayload;

	protected InGameStarterPackPopup() {}

	public void setAppEventPayload(Dictionary<string, object> p)
	{
		if( p != null)
			appEventPayload = p;
	}


	public void InitPopup()
	{	
		//가격표
		string priceBefore = Singleton<InAppManager>.Instance.GetProductMoneyString("tpa_coin_230");
		// Puts a space after the first character, so "$4.99" becomes "$ 4.99"; the string needs at
		// least one character or Insert throws.
		priceBefore = priceBefore.Insert(1," ");
		// The length check counts the inserted space: "$ 12.99" is 7 characters and gets size 36,
		// while "$ 129.99" is 8 and gets 32.
		if(priceBefore.Length <= 7)
        {
			priceBeforeText.fontSize = 36;
		}
        else
        {
			priceBeforeText.fontSize = 32;
		}
		priceBeforeText.text = priceBefore;

		string priceAfter = Singleton<InAppManager>.Instance.GetProductMoneyString("tpa_stater_pack");
		priceAfter = priceAfter.Insert(1," ");
		// "$ 4.99" has 6 characters and gets size 50; "$ 12.99" has 7 and drops to 40.
		if(priceAfter.Length <= 6)
        {
			priceAfterText.fontSize = 50;
		}
        else
        {
			priceAfterText.fontSize = 40;
		}
		priceAfterText.text = priceAfter;
	}

    // 팝업 열린는 순간의 이벤트
    public void ShowPopup()
	{
		// Ignores the call while an open or close animation is still running.
		if( isTween )
			return;
		
		// Starts IAP setup only when the store is not ready and some network is reachable.
		if( !Singleton<InAppManager>.Instance.IsReady && Application.internetReachability != NetworkReachability.NotReachable)
		{
			Singleton<InAppManager>.Instance.IniyIAP();
		}

		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_STARTERPACK;

		InitPopup();		

		GameUtils.ShowPopupBlocker(true);


		// Set before the tween starts; TweenComp clears it when the animation ends.
		isTween = true;
		Switch.SetActive( true );

		GetComponent<PopupTween>().ShowPopup( TweenComp );
	}

	public void TweenComp()
	{
		isTween = false;
	}

	public void Close(bool isClick = false)
	{
        if (isTween) 
            return;

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(TweenCompClose);
		appEventPayload = null;
	}
	public void TweenCompClose()
	{
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
		isTween = false;
		Switch.SetActive( false );

		// The blocker is hidden only if POPUP_DEFINE reports no other open popup.
		if( POPUP_DEFINE.IsEmpty() ) GameUtils.ShowPopupBlocker(false);
	}
		

    public void BuyButton()
    {
        if (isTween)
            return;

        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK, false);
		packageId = "tpa_stater_pack";
		pid = 1;
		
		Singleton<InAppManager>.Instance.PurchaseItem("tpa_stater_pack",OnIAPSuccessed, OnIAPFailed);
		// Both purchase callbacks turn this loading overlay off again.
		GameUtils.ShowLoading(true);
    }  


	void OnIAPSuccessed( PurchaseEventArgs e ) {
		Singleton<LocalDataManager>.Instance.SetMyPunchGun(1);
		Singleton<LocalDataManager>.Instance.SetMyDart(1);
		Singleton<LocalDataManager>.Instance.SetMyNetgun(1);
		Singleton<LocalDataManager>.Instance.SetMySandShovel(1);
        // The coin field is increased before SetMyMyCoin is called.
        Singleton<LocalDataManager>.Instance.myCoin += 60;

		Singleton<LocalDataManager>.Instance.SetMyMyCoin();

		GameUtils.ShowLoading(false);

		Singleton<LocalDataManager>.Instance.SetStarterPackBuy();
	}

	void OnIAPFailed( Product item, PurchaseFailureReason r ) {
		GameUtils.ShowLoading(false);
	}
}
