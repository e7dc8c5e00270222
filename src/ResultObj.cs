/*
 * Holds data only and has no methods: each public field takes the value of the JSON key with the
 * same name, whether that value is a single object, a list, a string or a number.
 */
using System.Collections.Generic;

/// <summary>
/// The "result" object of the game init data (Items.result). Field names are the JSON keys.
/// </summary>
[System.Serializable]
public class ResultObj
{
    public string appevent_daily_status;
    public string user_group;

    /// <summary>
    /// The same UserInfo_Jons type describes the player here and each entry of friendsList.
    /// </summary>
    public UserInfo_Jons userInfo;
    public List<GameInfo_Json> gameRankList;
    public List<SubGameInfo_Json> subGameList;
    public List<MyItem_Json> myItemList;
    public List<ItemList_Json> itemList;
    public List<LifList_json> lifeList;
    public List<UserInfo_Jons> friendsList;
    public List<MessageInfo_Json> messageInfo;
    public List<TutorialInfo_Json> tutorialList;
    public List<GameOptionInfo_List> gameOptionList;
    public List<CoinList_Json> coinList;
    public List<ToolTipInfo_Json> tooltipList;
    public List<HintInfo_Json> hintorderList;
    public List<OptionInfo_List> optionList;
    public List<QuestInfo_Json> questProcessList;
    public QuestBasicInfo_Json questBasicInfo;
    public QuestExtraInfo_Json questExtraInfo;

    public List<LeagueRewardInfo_Json> leagueRewardInfo;
    public List<LeagueHonorInfo_Json> leagueHonorPointInfo;
    public List<LeagueResultInfo_Json> leagueResultInfo;
    public LeaguInfo_Json leagueInfo;
    public List<PackageList_Json> packageList;
    /// <summary>
    /// JoiceHappyInfo, ShopList and the two AD entry types declare no fields. These members
    /// therefore keep their place in the data but hold no values from those blocks.
    /// </summary>
    public JoiceHappyInfo joyce_happiness;
    public List<ADList_Json> ADList;
    public List<AdReward_Json> ADRewardList;
    public int ad_life_available_cnt;
    public int ad_game_fail_available_cnt;
    public int ad_coin_available_cnt;

    public List<tBoxGameInfo_Json> tboxGameRankList;
    public List<tBoxSubGameInfo_Json> subTboxGameList;
    public int tboxRemainTime;
    public ShopList shopInfo;
}
