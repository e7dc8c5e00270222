using UnityEngine;

using System;
using System.Security;
using System.Xml.Serialization;

using LitJson;
using JsonFx.Json;
using System.Collections;									// required to use IEnumerator
using System.Collections.Generic;							// required to use List

using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using UniRx;
using Newtonsoft.Json.Linq;

/// <summary>
/// Holds the startup data parsed from the server and the per-session counters.
/// SaveTextFileFromJsonData packs the same fields back into the shape ParseGameInit reads.
/// </summary>
public class NetworkManager : Singleton<NetworkManager>
{
	//////////////////////////////////////////////////
	protected NetworkManager() {}
	//////////////////////////////////////////////////
	
	public Dictionary<string, string> OptionList = new Dictionary<string, string>();
	
	/// <summary>
	/// UniRx subject; subscribers receive a Unit once authentication finishes.
	/// </summary>
	public Subject<Unit> authFinishNotification = new Subject<Unit>();
	public ForceUpdate forceUpdate;
	
	public string mapVersionStr = string.Empty;

	public int retry = GameConstant.NETWORK_DEFAULT_RETRY_COUNT;

	public double connectionTimeout = GameConstant.NETWORK_DEFAULT_CONNECTION_TIMEOUT;
	public double timeout = GameConstant.NETWORK_DEFAULT_TIMEOUT;
	
	public ServerProxy proxy = new ServerProxy();
	
	public bool checkAuthFinished = false;
	public bool downloadGameInitCompleted = false;
	
	public bool InitialVersionCheckSuccessed = false;
	private Transform loadTr;
	
	public string AdvertisingID = string.Empty;
	public bool isNetWorking = false;

	public bool isSendStatusAppEvent = false;
	
	public int pay_count = 0;
	public int pay_price = 0;
	public int days_purchase_after = -1;
	public int days_last_login = -1;
	public int days_last_install = -1;
	public string date_install = "";
	public string is_new_player = "";
	public string game_fail_count = "";
	public string game_success_count = "";
	public string game_again_count = "";
	public string game_again_success_count = "";
	public string game_again_fail_count = "";

	private int offLineSendPot = -1;
	private string appevent_daily_status_1;
	public string user_group_1;

	private string tempItemBuy;

	private string initString = string.Empty;

	public List<GameInfo_Json> levelInfoList = null;
	public List<SubGameInfo_Json> subLevelInfo = null;
	public UserInfo_Jons userInfo = null;
	public List<UserInfo_Jons> friendsList = null;
	public List<ItemList_Json> itemList = null;
	public List<LifList_json> lifeList = null;
	public List<MessageInfo_Json> messageList = null;
	public List<TutorialInfo_Json> tutorialList = null;
	public List<GameOptionInfo_List> gameOptionList = null;
	public List<CoinList_Json> coinList = null;
	public List<ToolTipInfo_Json> toolTipList = null;
	public List<HintInfo_Json> hintInfoList = null;
	public List<QuestInfo_Json> questInfoList = null;
	public QuestBasicInfo_Json questBasicInfo = null;
	public QuestExtraInfo_Json questExtraInfo = null;
	public List<LeagueHonorInfo_Json> leagueHonorPointInfo;
	public List<LeagueRewardInfo_Json> leagueRewardInfo;
	public List<LeagueResultInfo_Json> leagueResultInfo;
	public List<PackageList_Json> packageList = null;
	private List<OptionInfo_List> optionList = null;
	public LeaguInfo_Json leagueInfo = null;
	public List<ADList_Json> adList;
	public List<AdReward_Json> adRewardList;
	public List<CoinSaleList_Json> coinSaleList;
	public CoinSaleInfo_Json coinSaleInfo = null;
	public List<PopupList_Json> popupList = null;

	// 서브게임 정보 theBox에서 관리 하도록
	public List<tBoxGameInfo_Json> tBoxlevelInfoList = null;
	public List<tBoxSubGameInfo_Json> tBoxsubLevelInfo = null;
	public List<TreasureRewardsInfo> tBoxRewardList = null;
	public List<ToyListInfo> toyListInfo = null;
	public ShopList shopListInfo = null;
	public JoiceHappyInfo joyceHppyInfo = null;
	
	/// <summary>
	/// new int() is 0.
	/// </summary>
	public int tBoxRemainTime = new int();
	
	public int ad_life_available_cnt = 0;			// 라이프 광고
	public int ad_booster_available_cnt = 0;		// 부스터 광고
	public int ad_coin_available_cnt = 0;			// 코인 광고
	public int ad_game_play_available_cnt = 0; 		// 컨티뉴(게임저장) 광고 - 1회 관전보기 광고
	public int ad_game_quit_available_cnt = 0;			// 게임 포기 닫기 광고
	public int ad_honor_double_available_cnt = 0; 	// 리그 결과 화면 광고
	public int receiveHWShareReward = 0;	//Holi Share 메시지별 일회성 보상
	public int ad_game_fail_tbox_available_cnt = 0; 	// 숨겨진보물찾기 컨티뉴(게임저장) 광고 - 1회 관전보기 광고

	public int tboxID;

	public void GetGameInitDatas(string response)
	{
		ParseGameInit( response );
	}

	public Items[] data2;
	
	/// <summary>
	/// The response is a JSON array and only the first element is used. An empty array throws
	/// IndexOutOfRangeException before any list is replaced.
	/// </summary>
	private void ParseGameInit( string data )
	{
		data2 = JsonHelper.FromJson<Items>(data);			// json -> Items 로 바꿔줌.
		levelInfoList = data2[0].result.gameRankList;		// 게임 맵 업뎃 내용 
		tutorialList = data2[0].result.tutorialList;		// 튜토리얼에서 쓰는 데이터
		subLevelInfo = data2[0].result.subGameList;
		userInfo = data2[0].result.userInfo;
		// The player's level (the frontier) is the saved one; the bundled data holds a fixed 1.
		userInfo.game_level = Singleton<LocalDataManager>.Instance.GetMyLevelNum();
		itemList = data2[0].result.itemList;
		// The bundled options stand only until the server's have come (check_game_options).
		gameOptionList = gameOptionList ?? data2[0].result.gameOptionList;
		hintInfoList = data2[0].result.hintorderList;
		questInfoList = data2[0].result.questProcessList;
		tBoxlevelInfoList = data2[0].result.tboxGameRankList;
		joyceHppyInfo = data2[0].result.joyce_happiness;
	}

	/// <summary>
	/// Splits a comma list into ints, skipping empty entries: "3,,12," gives [3, 12]. A non-numeric
	/// entry makes int.Parse throw FormatException, and a null tmp throws before the loop.
	/// </summary>
	private List<int> PartItemUseNoLevel(string tmp)
	{
		List<int> itemUseNoLevel = new List<int>();
		string[] strUseNoLevel = tmp.Split(',');
		for (int i = 0; i < strUseNoLevel.Length; i++) 
		{
			if (!string.IsNullOrEmpty(strUseNoLevel[i])) 
			{
				itemUseNoLevel.Add (int.Parse (strUseNoLevel [i]));
			}
		}
		return itemUseNoLevel;
	}

	/// <summary>
	/// Needs userInfo to be non-null because myItemList is read from it. LocalPushManager calls
	/// this only under that check.
	/// </summary>
	public void SaveTextFileFromJsonData()
	{
		Items temItem = new Items ();			// json -> Items 로 바꿔줌.
		ResultObj result = new ResultObj ();
		
		result.appevent_daily_status = appevent_daily_status_1;
		result.user_group = user_group_1;
		result.userInfo = userInfo;							//유저정보리스트#####
		result.gameRankList = levelInfoList;
		result.subGameList = subLevelInfo;
		result.myItemList = userInfo.myItemList;
		result.itemList = itemList;							//잡템 상점에서 파는 아이템 목록
		result.lifeList = lifeList;							//히트포인트 충전 상점 목록
		result.friendsList = friendsList;					//친구 목록
		result.messageInfo = messageList;					//메시지 리스트
		result.tutorialList = tutorialList;					//튜토리얼 목록
		result.gameOptionList = gameOptionList;				//게임 옵션 정보
		result.coinList = coinList;							//포인트 코인 목록
		result.tooltipList = toolTipList;					//툴팁 목록
		result.hintorderList = hintInfoList;
		result.optionList = optionList;
		result.questProcessList = questInfoList;			//퀘스트 진행 정보
		result.questBasicInfo = questBasicInfo;				//퀘스트 기본 정보
		result.questExtraInfo = questExtraInfo;				//퀘스트 부가 정보.

		result.leagueRewardInfo = leagueRewardInfo;			// 리그 보상 목록
		result.leagueHonorPointInfo = leagueHonorPointInfo;	// 리그 명예 점수 목록
		result.leagueResultInfo = leagueResultInfo;			// 리그 결과 목록
		result.leagueInfo = leagueInfo;						// 지난주 리그 결과
		result.packageList = packageList;					// 패키지 목록
		result.joyce_happiness = joyceHppyInfo;
		result.ADList = adList;
		result.ADRewardList = adRewardList;
		result.ad_life_available_cnt = ad_life_available_cnt;
		result.ad_game_fail_available_cnt = ad_booster_available_cnt;
		result.ad_coin_available_cnt = ad_coin_available_cnt;
		result.tboxGameRankList = tBoxlevelInfoList;	// 숨겨진보물찾기
		result.subTboxGameList = tBoxsubLevelInfo;		// 숨겨진보물찾기
		result.tboxRemainTime = tBoxRemainTime;
		result.shopInfo = shopListInfo;
		
		temItem.result = result;							//이아이템 인포리스트에 아이템 인포를 넣구
		temItem.success = true;
	
		// JsonUtility writes only serializable fields of serializable types, so anything else on
		// ResultObj is left out of the string.
		string gameInitjsonStr = JsonUtility.ToJson (temItem);
		
		// JsonUtility cannot produce a top-level array, so the object is wrapped by hand. This
		// matches the array that ParseGameInit reads element 0 from.
		gameInitjsonStr = "[" + gameInitjsonStr + "]";
	}
}
