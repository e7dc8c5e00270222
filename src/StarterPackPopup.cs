/*
 * Shows the starter pack offer, sets font sizes for the raw price strings, and starts the
 * purchase. The isTween flag blocks ShowPopup, Close and BuyButton while a PopupTween animation
 * runs. TweenComp or TweenCompClose clears the flag when the animation ends. ShowPopup records the
 * popup in POPUP_DEFINE.POPUP_STATE, and TweenCompClose resets it to None. A successful purchase
 * writes the product type and id into the static GameGlobalData. OnSendBuyPackageSuccess closes
 * the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class StarterPackPopup : PopupSingleton<StarterPackPopup>
{
	public GameObject Switch = null;

	// 메인화면
	public GameObject Main = null;
	
	public Text coinText= null;
	public Text freeLifeText= null;
	public Text bundleText1= null;
	public Text bundleText2= null;
	public Text bundleText3= null;


	// 텍스트
	public Text  priceBeforeText = null;
	public Text priceAfterText = null;
	public Text saleRateText = null;

	public bool isTween = false;

	string packageId;
	int pid;

	Dictionary<string, object> appEventPayload;

	protected StarterPackPopup() {}

	public void setAppEventPayload(Dictionary<string, object> p)
	{
		if( p != null)
			appEventPayload = p;
	}


	public void InitPopup()
	{	
		//가격표
		string priceBefore = Singleton<InAppManager>.Instance.GetProductMoneyString("tpa_coin_230");
		// Uses the price exactly as the store returns it, with no space added. For example,
		// "$12.99" has 6 characters and gets size 36.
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
		// "$4.99" has 5 characters and gets size 50; a longer string such as "$12.99" (6
		// characters) also gets 50, while "$129.99" (7) drops to 40.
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
		if( isTween )
			return;
		
		if( !Singleton<InAppManager>.Instance.IsReady && Application.internetReachability != NetworkReachability.NotReachable)
		{
			Singleton<InAppManager>.Instance.IniyIAP();
		}

		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_STARTERPACK;

		InitPopup();		

		if( !Singleton<InAppManager>.Instance.IsReady && Application.internetReachability != NetworkReachability.NotReachable)
		{
			Singleton<InAppManager>.Instance.IniyIAP();
		}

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
		// This close path does not touch the popup blocker.
		Switch.SetActive( false );		
	}
		

    public void BuyButton()
    {
        if (isTween)
            return;

        AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK, false);
		packageId = "tpa_stater_pack";
		pid = 1;
		
		Singleton<InAppManager>.Instance.PurchaseItem("tpa_stater_pack",OnIAPSuccessed, OnIAPFailed);
    }  


	void OnIAPSuccessed( PurchaseEventArgs e ) {
		// Records in GameGlobalData, which is static, which product was just bought.
		GameGlobalData.productType = GameGlobalData.eProductType.STARTER_PACK_1;
		GameGlobalData.productSpecific = "tpa_stater_pack";

		SetPurchaseCoinInfo();
	}

	void OnIAPFailed( Product item, PurchaseFailureReason r ) {

	}

    private void OnSendBuyPackageSuccess()
    {
        // Close does nothing if an animation is still running.
        Close(false);
    }
    private void OnSendBuyPackageFail()
    {
        // 상품 구입 실패
    }

	void SetPurchaseCoinInfo()
	{		

	}
}
