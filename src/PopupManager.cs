/*
 * Creates popup objects from a pool and opens or closes popups by numeric ID. MakePopupPrefab
 * spawns the object and parents it to the current scene's popup root. Showpopup and ClosePopup
 * dispatch on POPUP_DEFINE constants to the popup singletons. IDs without a branch, and branches
 * left empty, do nothing.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Popup manager.
/// popup 관련 생성, 셋팅등의 틀을 가지고 있는다.
/// </summary>
public class PopupManager : Singleton<PopupManager>
{
	protected PopupManager(){}
	
	public Transform MakePopupPrefab(string popup)
	{
		Transform popupTr = PoolManager.Pools["PoolManager_Popup"].Spawn(popup);

		// In scenes other than lobby and in-game, the spawned transform keeps whatever parent the
		// pool gave it.
		if(GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
		{
			popupTr.SetParent(Singleton<LobbyManager>.Instance.PopupTrans);
		}
		else if(GameGlobalData.CURRENT_SCENE == GameGlobalData.INGAME_SCENE)
		{
			// In game the x and y scale are divided by 100, so a localScale of (100, 100, 1)
			// becomes (1, 1, 1); z is kept.
			popupTr.SetParent(Singleton<GamePlay>.Instance.PopupTr);

			//스케일이 튀어서 보정
			popupTr.localScale = new Vector3(popupTr.localScale.x/100f,popupTr.localScale.y/100f,popupTr.localScale.z);
		}

		return popupTr;
	}
	public void Showpopup(int popupID)
	{
		if(popupID == POPUP_DEFINE.POPUP_FORCEUPDATE)
		{
			//강제 업데이트
			Singleton<ForceUpdatePopup>.Instance.ShowPopup(null);
		}
		else if(popupID == POPUP_DEFINE.POPUP_COINSHOP)
		{
		}
		else if(popupID == POPUP_DEFINE.POPUP_LOBBYOPTION)
		{
		}
		else if(popupID == POPUP_DEFINE.POPUP_STARTERPACK)
		{
			//스타터 팩
			if(!GameUtils.IgnoreStartPack())
			{
				// The starter pack opens only when GameUtils.IgnoreStartPack returns false.
				PopupSingleton<StarterPackPopup>.Instance.ShowPopup();
			}
		}
	}
	
	//팝업을 닫을때 호출된다.
	//팝업매니져에서 닫아도되고, 게임어플리케이션에서 닫아도 된다.
	public void ClosePopup(int popupID)
	{
		if(popupID == POPUP_DEFINE.POPUP_LOBBYITEMSHOP)
		{
		}
		else if(popupID == POPUP_DEFINE.POPUP_COINSHOP)
		{
		}
		else if(popupID == POPUP_DEFINE.POPUP_LOBBYOPTION)
		{
		}
		else if(popupID == POPUP_DEFINE.POPUP_STARTERPACK)
		{
			//스타터 팩
			PopupSingleton<StarterPackPopup>.Instance.Close(false);
		}
	}
}
