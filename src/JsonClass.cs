/*
 * Plain data holders that receive server responses: every class is marked serializable, with
 * public fields whose names follow the keys they are filled from. Apart from field initializers,
 * only two classes carry logic: UserInfo_Jons turns its string VIP grade into a yes/no answer, and
 * GameRank_Json defines equality by user id and ordering by rank, so ranking lists can be searched
 * and sorted. Several classes nest others, such as Items holding a ResultObj, UserInfo_Jons
 * holding owned items, and level infos holding their rankings, so one parse fills the whole tree.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Items
{
	/// <summary>
	/// Flag and payload of one response; result is filled only when the payload key is present.
	/// </summary>
	public bool success;
	public ResultObj result;
}

[System.Serializable]
public class UserInfo_Jons 
{
	/// <summary>
	/// Starts as "none" rather than null, so a user object that was never filled from a response
	/// still holds a non-null id to compare against.
	/// </summary>
	public string ca_uid = "none";
	public string fb_uid;
	public int game_level;
	public int game_level_tbox;
	public int star_point;
	public int gold_star_point;
	public int crystal_star_point;
	public int life;
	public int coin;
	public int league_honor_point;
	public int leagueRank;
	/// <summary>
	/// Starts at -1, outside the 0-or-above range a parsed type would normally take, so an unfilled
	/// object can be told apart from league type 0.
	/// </summary>
	public int league_type = -1;
	public string fb_imgsrc;
	public string fname;
	public string name;
	public int life_remain_time;
	public int life_once_received;
	/// <summary>
	/// Count per item id owned by the user; stays null unless the parsed data sets it.
	/// </summary>
	public List<MyItem_Json> myItemList;
	public int pay_count;
	public int pay_price;
	public int is_new;
	public int reg_since_ago;
	public int last_pay_since_ago;
	public int last_login_since_ago;
	public string reg_date;
	public int first_fail_level;
	public int first_pay_level;
	public int first_login_level;
	public int connect_count;
	public int game_success_count;
	public int game_fail_count;
	public int game_again_count;
	public int game_again_success_count;
	public int game_again_fail_count;
	public int total_play;
	public int move_once_received;
	/// <summary>
	/// Kept as a string because the grade can arrive as null, the text "null" or empty, all of
	/// which IsVIP treats as not VIP.
	/// </summary>
	public string vip_grade;

	/// <summary>
	/// Answers whether the user has any VIP grade by parsing vip_grade as a whole number and
	/// testing it against zero.
	/// </summary>
	public bool IsVIP()
	{
		// Each of the three no-grade forms returns false before parsing, since int.Parse would
		// throw on all of them.
		if(vip_grade == null || vip_grade == "null" || vip_grade == string.Empty)
        {
            return false;
        }
		
        // Any positive number counts: "3" gives true, while "0" or "-1" gives false. Text that is
        // not an integer, such as "gold" or "1.5", makes int.Parse throw FormatException instead
        // of returning.
        if(int.Parse(vip_grade) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }   
	}
}

[System.Serializable]
public class MyItem_Json
{
	/// <summary>
	/// One owned item: the item id and how many the user holds of it.
	/// </summary>
	public int iid;
	public int item_cnt;
}

[System.Serializable]
public class ItemList_Json
{
	public int iid;
	public int item_type;
	public string name;
	public string item_desc;
	public int unlock_level;
	public int bundle_1_cnt;
	public int bundle_1_price;
	/// <summary>
	/// Unity's serialization maps data saved under the old name bundle_1_sale_rate onto this
	/// renamed field; the other two bundles keep the underscore spelling.
	/// </summary>
	[UnityEngine.Serialization.FormerlySerializedAs("bundle_1_sale_rate")]
	public int bundle_1_saleRate;
	public int bundle_2_cnt;
	public int bundle_2_price;
	public int bundle_2_sale_rate;
	public int bundle_3_cnt;
	public int bundle_3_price;
	public int bundle_3_sale_rate;
	public int time_limit;

	/// <summary>
	/// Ids of the goods that EarnItemByIID does not add to the local inventory; they stay clear
	/// of the booster ids (2, 3, 4, 5, 15) that are counted locally.
	/// </summary>
	public enum ITEM_ID {
		/// <summary>
		/// Later members count up from 100 without gaps: INFINITY_1 is 101, MEDAL is 104, and
		/// RANDOM_BOX_2 is 114. Inserting or reordering a member shifts every id after it.
		/// </summary>
		HEART = 100,
		INFINITY_1,
		INFINITY_2,
		INFINITY_3,
		MEDAL,
		CROWN_RANDOM_BOX,
		CROWN_RANDOM_BOX_2,
		LIMITED_PACK,
		LIMITED_PACK_2,
		LIMITED_PACK_3,
		COSTUME_CAT,
		COSTUME_COW,
		COSTUME_DINO,
		RANDOM_BOX,
		RANDOM_BOX_2
	}
}

/// <summary>
/// Name, amount and price of a coin product, with sale_rate, tag and life_time as sent.
/// </summary>
[System.Serializable]
public class CoinList_Json
{
	public int cid;
	public string name;
	public int coin;
	public int price;
	public int tag;
	public int sale_rate;
	public int life_time;
}

/// <summary>
/// Coin product on sale; coin and ori_coin carry the sale amount and the amount before the sale.
/// </summary>
[System.Serializable]
public class CoinSaleList_Json
{
	public int cid;
	public string name;
	public int coin;
	public int ori_coin;
	public int price;
	public int tag;
	public string sale_text;
}

[System.Serializable]
public class CoinSaleInfo_Json
{
	public string subject_text;
	public string cont_imgsrc;
	public string content_text;
	public string content_value;
	public string btn_text;
	public int remain_time;
}

[System.Serializable]
public class LifList_json
{
	public int iid;
	public int life_cnt;
	public int price;
}

[System.Serializable]
public class MessageInfo_Json
{
	public int mid;
	public int message_type;
	public int message_form;
	public string sender;
	public string fb_uid;
	public string name;
	public string fname;
}

[System.Serializable]
public class OptionInfo_List
{
	public int oid;
	public string option_id;
	public string option_value;
}

[System.Serializable]
public class GameOptionInfo_List
{
	public int oid;
	public string option_id;
	public string option_value;
}

[System.Serializable]
public class HintInfo_Json
{
	public int min_level;
	public int max_level;
	public string hint_order;
	public int hid;
}

[System.Serializable]
public class TutorialInfo_Json
{
	public int location;
	public int gid;
	public int order;
	public string text_key;
	public string text_location;
	public string coordination;
	public string move_position;
	public string start_block_point;
	public int arrow_index;
	public int character_index;
	public int is_action;
	public int item_index;
	public string boomerang_coord;
	public int tile_mode;
}

[System.Serializable]
public class ToolTipInfo_Json
{
	public int tid;
	public int type;
	public string target_level;
	public int more_level;
	public int less_level;
}

/// <summary>
/// One leaderboard row. Lookups such as List.Contains or IndexOf match rows by ca_uid, while
/// List.Sort puts them in ascending rank.
/// </summary>
[System.Serializable]
public class GameRank_Json : System.IEquatable<GameRank_Json>, System.IComparable<GameRank_Json>
{
	public int rank;
	public string ca_uid;
	public string fb_uid;
	public string best_score;
	public int star_point;
	public int nBestScore;

	/// <summary>
	/// Only ca_uid decides: two rows of one user with different ranks or scores are equal, and two
	/// rows whose ca_uid are both null are equal as well. A null argument is never equal.
	/// </summary>
	public bool Equals(GameRank_Json rank)
	{
		if (rank == null)
		{
			return false;
		}

		return string.Equals(ca_uid, rank.ca_uid);
	}

	/// <summary>
	/// Orders by the numeric rank field alone: rank 3 against rank 5 gives a negative result, so
	/// rank 3 sorts first. Returning 1 for null puts null entries ahead of every row in an
	/// ascending sort.
	/// </summary>
	public int CompareTo(GameRank_Json rank)
	{
		if (rank == null)
		{
			return 1;
		}
		else
		{
			return this.rank.CompareTo(rank.rank);
		}
	}
}

[System.Serializable]
public class GameInfo_Json
{
	public int gid;
	public string block_data;
	public string tile_data;
	public string drop_rate;
	public string block_data_add;
	public string collect_data;
	public string random_data;
	public int game_mode;
	public int star_point_1;
	public int star_point_2;
	public int star_point_3;
	public int moves;
	public int moves_crystal;
	public bool is_drop;
	public string fence_data;

	/// <summary>
	/// Ranking rows sent along with the level data; they can be sorted with CompareTo after
	/// parsing.
	/// </summary>
	public List<GameRank_Json> ranking;
}

/// <summary>
/// Holds the same board strings as GameInfo_Json without scores or moves; order places it within
/// its gid.
/// </summary>
[System.Serializable]
public class SubGameInfo_Json
{
	public int gid;
	public int order;
	public string block_data;
	public string tile_data;
	public string drop_rate;
	public string block_data_add;
	public string collect_data;
	public string fence_data;
	public int game_mode;
	public bool is_drop;
}

[System.Serializable]
public class tBoxGameInfo_Json
{
	public int gid;
	public string block_data;
	public string tile_data;
	public string drop_rate;
	public string block_data_add;
	public string collect_data;
	public string random_data;
	public int game_mode;
	public int star_point;
	public int moves;
	public bool is_drop;
	public string fence_data;

	/// <summary>
	/// Rankings for this level, as in GameInfo_Json.
	/// </summary>
	public List<GameRank_Json> ranking;
}

/// <summary>
/// Same shape as SubGameInfo_Json, split off so the two level sets parse into their own types.
/// </summary>
[System.Serializable]
public class tBoxSubGameInfo_Json
{
	public int gid;
	public int order;
	public string block_data;
	public string tile_data;
	public string drop_rate;
	public string block_data_add;
	public string collect_data;
	public string fence_data;
	public int game_mode;
	public bool is_drop;
}

[System.Serializable]
public class QuestBasicInfo_Json
{
	public float newQuestRemainTime;
	public int quest_status_code;
	public string quest_status_message;
	public int ad_available_cnt;
	public string no_more_quest;
	public int quest_cancel_able_cnt;
}

[System.Serializable]
public class QuestExtraInfo_Json
{
	public int extraGoalNum;
	public int extraGoalProcess;
}

[System.Serializable]
public class NewQuest_Json
{
	public string qid;
	public string q_name;
	public string q_script;
	public int q_order;
	public int q_type;
	public int q_goal;
	public int q_goal_num;
	public int process_value;
	public int q_limit_level_s;
	public int q_limit_level_e;
	public int q_activation;
	public int q_reward_1;
	public int q_reward_1_num;
}

/// <summary>
/// Same fields as NewQuest_Json plus q_cancelable.
/// </summary>
[System.Serializable]
public class QuestInfo_Json
{
	public string qid;
	public string q_name;
	public string q_script;
	public int q_order;
	public int q_type;
	public int q_goal;
	public int q_goal_num;
	public int process_value;
	public int q_limit_level_s;
	public int q_limit_level_e;
	public int q_activation;
	public int q_reward_1;
	public int q_reward_1_num;
	public int q_cancelable;
}

/// <summary>
/// battle, 원클리어 보상정보
/// </summary>
[System.Serializable]
public class OneClearStepReward_Json
{
	public int step;
	public string reward_ids;
	public string reward_values;
}

[System.Serializable]
public class OneClearRewardInfo_Json
{
	/// <summary>
	/// The list of step entries sits under the key oneClearRewardInfo, so the response must use
	/// that exact name.
	/// </summary>
	public List<OneClearStepReward_Json> oneClearRewardInfo;
}

/// <summary>
/// battle, 리그보상정보
/// </summary>
[System.Serializable]
public class LeagueRewardInfo_Json
{
	public int league_type;
	public int rank;
	public int reward_1;
	public int reward_1_num;
	public int reward_2;
	public int reward_2_num;
}

/// <summary>
/// battle, 리그 명예점수 획득 정보
/// </summary>
[System.Serializable]
public class LeagueHonorInfo_Json
{
	public int clear_type;
	public int honor_point;
}

/// <summary>
/// battle, 리그 참여 결과 정보
/// </summary>
[System.Serializable]
public class LeagueResultInfo_Json
{
	public int league_type;
	public int rank_s;
	public int rank_e;
	public int league_result;
}

[System.Serializable]
public class LeaguInfo_Json
{
	public int join_league;
}

/// <summary>
/// Up to eight bundles, each an id and a count held in numbered field pairs rather than an array,
/// which ties the layout to the numbered keys of the response.
/// </summary>
[System.Serializable]
public class PackageList_Json
{
	public int pid;
	public int package_type;
	public string name;
	public int coin;
	public int price;
	public int unlock_level;
	public int reg_since_ago;
	public int unlimit_life_time;
	public int bundle_1_id;
	public int bundle_1_cnt;
	public int bundle_2_id;
	public int bundle_2_cnt;
	public int bundle_3_id;
	public int bundle_3_cnt;
	public int bundle_4_id;
	public int bundle_4_cnt;
	public int bundle_5_id;
	public int bundle_5_cnt;
	public int bundle_6_id;
	public int bundle_6_cnt;
	public int bundle_7_id;
	public int bundle_7_cnt;
	public int bundle_8_id;
	public int bundle_8_cnt;

	public int discountrate_tag;
	public string target_group_name;
}

[System.Serializable]
public class MothersEventInfo_Json
{
	public string pack_flag;
	public int pack_quit_remain_time;
	public int pack_remain_time;
}

[System.Serializable]
public class OneClearInfo_Json
{
	public int oneClearStep;
	public int oneClearReainTime;
}

[System.Serializable]
public class NoticeInfo_Json
{
	public int nid;
	public int is_activate;
	public int is_force;
	public int reward_1;
	public int reward_1_num;
	public int reward_2;
	public int reward_2_num;
	public int reward_3;
	public int reward_3_num;
	public int remain_time;
	public string top_title;
	public string desc_title;
	public string desc;
	public string desc_img_src;
}

/// <summary>
/// rainbow , 원클리어 정보
/// </summary>
[System.Serializable]
public class JsonOneClearStatus
{
	public bool available;
	public int step;
	public int oneClearReainTime;
}
/// <summary>
/// Wraps the status object under the key ev_oneclear_result, next to the result code of the call.
/// </summary>
[System.Serializable]
public class JsonOneClearResult
{
	public int code;
	public JsonOneClearStatus ev_oneclear_result;
}
