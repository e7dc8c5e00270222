/*
 * Holds audio names as public static readonly string fields that pair a code name with a clip name
 * string, mostly sfx_ values plus a few bgm_ ones, grouped loosely into ingame, lobby, ui and map
 * areas. The class derives from MonoBehaviour but declares no instance members or methods, so it
 * is used only through these static fields. Because the fields are static readonly and not const,
 * they are set when the type initializes. Code in other assemblies reads the current value at run
 * time rather than a copy fixed when that code was compiled.
 */
using UnityEngine;

/// <summary>
/// These fields are not constants, so they cannot be used as switch case labels or attribute
/// arguments; compare them with string equality or pass them as values.
/// </summary>
public class SoundCommon : MonoBehaviour
{
    /// <summary>
    /// Four of the next six values start with bgm_ingame; INGAME_OUTFOMOVE and INGAME_START_POPUP
    /// are the only sfx_ entries among them.
    /// </summary>
    public static readonly string INGAME_BGM = "bgm_ingame";
    public static readonly string INGAME_BGM_TREASURE = "bgm_ingame_treasure_map";
    public static readonly string INGAME_OUTFOMOVE = "sfx_ingame_out_of_moves";  
    public static readonly string INGAME_CLEAR_POPUP = "bgm_ingame_popup_clear";
    public static readonly string INGAME_FAIL_POPUP = "bgm_ingame_popup_fail";
    public static readonly string INGAME_START_POPUP = "sfx_ingame_start_popup_jingle";
    /// <summary>
    /// LOBBY_BGM and LOBBY_BGM_2 are separate values, and nothing in this class chooses between
    /// them.
    /// </summary>
    public static readonly string LOBBY_BGM = "bgm_lobby";
    public static readonly string LOBBY_BGM_2 = "bgm_lobby_track_2";
    public static readonly string LOBBY_BGM_TREASURE = "bgm_lobby_treasure_map";
    /// <summary>
    /// In the block group the value letters follow the name words: FLY gives block_2x2, ROCKET
    /// block_L, TNT block_T, TURTLE block_Y and WILD block_W. Order is not kept, though:
    /// TNTXROCKET_ACTION holds block_LxT_merge, not TxL, so search by value rather than by
    /// rearranging a name.
    /// </summary>
    public static readonly string FLY_CREATIVE = "sfx_ingame_block_2x2_active";
    public static readonly string FLY_SHOOT = "sfx_ingame_block_2x2_shoot";
    public static readonly string FLYXROCKET_ACTION = "sfx_ingame_block_2x2xL_merge";  
    public static readonly string FLYXTNT_ACTION = "sfx_ingame_block_2x2xT_merge";
    public static readonly string FLYXTURTLE_ACTION = "sfx_ingame_block_2x2xY_merge";
    /// <summary>
    /// ROCKET_CREATIVE's value carries no block letter, unlike ROCKET_ACTION and ROCKET_SHOOT just
    /// below it.
    /// </summary>
    public static readonly string ROCKET_CREATIVE = "sfx_ingame_block_creation_common";
    public static readonly string BLOCK_DROP = "sfx_ingame_block_drop";
    public static readonly string ROCKET_ACTION = "sfx_ingame_block_L_active";
    public static readonly string ROCKET_SHOOT = "sfx_ingame_block_L_shoot";
    public static readonly string TNTXROCKET_ACTION = "sfx_ingame_block_LxT_merge";
    public static readonly string TNTXROCKET_SHOOT = "sfx_ingame_block_LxT_shoot";
    public static readonly string TURTLEXROCKET_ACTION = "sfx_ingame_block_LxY_merge_action";    
    public static readonly string DESTROY_BLOCK = "sfx_ingame_block_match_pop";
    public static readonly string MISS_MATCH = "sfx_ingame_block_mismatch";   
    /// <summary>
    /// TNT_ACTION ends in active_wick, while ROCKET_ACTION and TURTLE_ACTION end in plain active,
    /// so the _ACTION suffix does not fix how a value ends.
    /// </summary>
    public static readonly string TNT_ACTION = "sfx_ingame_block_T_active_wick";   
    public static readonly string TNT_BOMB = "sfx_ingame_block_T_bomb";
    public static readonly string TNTXTNT_BOMB = "sfx_ingame_block_TxT_bomb";   
    public static readonly string TNTXTNT_ACTION = "sfx_ingame_block_TxT_merge_action";    
    public static readonly string TNTXTURTLE_ACTION = "sfx_ingame_block_TxY_merge_action";   
    public static readonly string TNTXTURTLE_SHOOT = "sfx_ingame_block_TxY_shoot";   
    public static readonly string WILD_DISAPPEAR = "sfx_ingame_block_W_disappear";  
    /// <summary>
    /// WILD_RAISER is the only block value ending in _loop.
    /// </summary>
    public static readonly string WILD_RAISER = "sfx_ingame_block_W_lazer_loop";    
    public static readonly string WILD_WILD_ACTION = "sfx_ingame_block_WxW_action";
    public static readonly string TURTLE_ACTION = "sfx_ingame_block_Y_active";  
    public static readonly string TURTLE_SHOOT = "sfx_ingame_block_Y_shoot";   
    public static readonly string TURTLEXTURTLE_ACTION = "sfx_ingame_block_YxY_merge_action";    
    public static readonly string TURTLEXTURTLE_SHOOT = "sfx_ingame_block_YxY_shoot";  
    /// <summary>
    /// The shovel item has two distinct values, INGAME_ITEM_SHOVEL_UP with pick_up and
    /// INGAME_ITEM_SHOVEL_DOWN with put_down.
    /// </summary>
    public static readonly string INGAME_ITEM_DART = "sfx_ingame_item_cross_dart";    
    public static readonly string INGAME_ITEM_NETGUN = "sfx_ingame_item_netgun";    
    public static readonly string INGAME_ITEM_PUNCH = "sfx_ingame_item_punch_gun";    
    public static readonly string INGAME_ITEM_SCISSORS = "sfx_ingame_item_scissors";
    public static readonly string INGAME_ITEM_SHOVEL_UP = "sfx_ingame_item_shovel_pick_up";    
    public static readonly string INGAME_ITEM_SHOVEL_DOWN = "sfx_ingame_item_shovel_put_down";    
    public static readonly string FINALE_MOVE_COUNT = "sfx_ingame_moves_counter";
    /// <summary>
    /// COLLECT_UI holds the same string as COLLECT_UI_IN further down, so both names give an
    /// identical value, but editing one field leaves the other unchanged.
    /// </summary>
    public static readonly string COLLECT_UI = "sfx_ingame_ob_collect_ui_in";
    public static readonly string JACK_INTHE_BOX = "sfx_ingame_ob_jack_in_the_box";
    public static readonly string LEGO_BLOCK = "sfx_ingame_ob_lego_block";
    public static readonly string POCKET_BLOCK = "sfx_ingame_ob_pocketball_collect";
    public static readonly string SAND_TILE = "sfx_ingame_ob_ice_tile";
    public static readonly string START_BOOSTER = "sfx_ingame_item_start_booster";
    public static readonly string TOP_COLLECT = "sfx_ingame_ob_top_collect";
    public static readonly string TOP_INTRO = "sfx_ingame_ob_top_intro";
    public static readonly string POGO_START = "sfx_ingame_ob_pogostick_intro";
    public static readonly string POGO_BOUNCE = "sfx_ingame_ob_pogostick_bounce";
    public static readonly string POGO_FINISH = "sfx_ingame_ob_pogostick_finish";
    /// <summary>
    /// COMBO3, COMBO5, COMBO7 and COMBO9 hold four distinct combo text values; the digits appear
    /// only in the field names, not in the strings.
    /// </summary>
    public static readonly string COMBO3 = "sfx_ingame_text_combo_fun";
    public static readonly string COMBO5 = "sfx_ingame_text_combo_toyrrific";
    public static readonly string COMBO7 = "sfx_ingame_text_combo_toytastic";
    public static readonly string COMBO9 = "sfx_ingame_text_combo_toytacular";
    public static readonly string SHUFFLE_TIME = "sfx_ingame_text_shuffle_time";
    public static readonly string LEVEL_CLEAR = "sfx_ingame_text_level_clear";
    public static readonly string BUTTON_CLICK = "sfx_ui_button_click";
    public static readonly string BUTTON_CLOSE_CLICK = "sfx_ui_button_close";
    public static readonly string POPUP_CLOSE = "sfx_ui_popup_close";
    public static readonly string POPUP_OPEN = "sfx_ui_popup_open";
    public static readonly string TUTORIAL = "sfx_ui_tutorial_popup";
    public static readonly string FAIL_ANIMATION = "sfx_ingame_popup_fail_anim";
    public static readonly string FINALE_TOYPARTY = "sfx_ingame_finale_toy_party";
    public static readonly string NEW_ITEM = "sfx_lobby_new_item_popup";
    /// <summary>
    /// GET_BRONZE, GET_SILVER and GET_GOLD use ui_guage values. These are separate from the
    /// clear_popup values in the TROPHY_CLEAR fields below, so the two sets are not
    /// interchangeable.
    /// </summary>
    public static readonly string GET_BRONZE = "sfx_ingame_ui_guage_bronze";
    public static readonly string GET_SILVER = "sfx_ingame_ui_guage_silver";
    public static readonly string GET_GOLD = "sfx_ingame_ui_guage_gold";

    /// <summary>
    /// Icon_Move and Icon_Move_Crystal are the only mixed-case names here; C# is case-sensitive, so
    /// ICON_MOVE would not compile.
    /// </summary>
    public static readonly string Icon_Move = "sfx_lobby_ui_level_movement";
    public static readonly string Icon_Move_Crystal = "sfx_lobby_ui_crystal_level_ball";

    public static readonly string BLOCK_COLLECT = "sfx_ingame_block_collect";
    public static readonly string DESTROY_TICK = "sfx_ingame_ob_rope";
    public static readonly string GOAL_COMPLETE = "sfx_ingame_ui_goal_complete";
    public static readonly string JACK_IDLE = "sfx_ingame_ob_jack_in_the_box_idle";
    public static readonly string TITLE_MOVE = "sfx_loading";

    public static readonly string COLLECT_UI_IN = "sfx_ingame_ob_collect_ui_in";
    public static readonly string SLIME_DELETE = "sfx_ingame_ob_slime";
    public static readonly string COLOR_TILE_DELETE = "sfx_ingame_ob_color_tile_1";

    public static readonly string MAP_MOVE = "sfx_ingame_camera_walking";

    /// <summary>
    /// GET_MEDAL, GET_MEDAL_UI and INGAME_GET_MEDAL are three different strings, with lobby_quest,
    /// lobby_get and ingame prefixes.
    /// </summary>
    public static readonly string GET_MEDAL = "sfx_lobby_quest_get_reward_medal";
    public static readonly string GET_QUEST_PRESENT = "sfx_lobby_quest_get_reward_gift_box";
    public static readonly string OPEN__QUEST_PRESENT = "sfx_lobby_quest_get_reward_gift_box_open";
    public static readonly string DIAPPEAR_BUNNY = "sfx_lobby_bunny_disappear";
    public static readonly string SHOW_BUNNY = "sfx_lobby_bunny_appear";
    public static readonly string JUMP_BUNNY = "sfx_lobby_bunny_jump_hide";
    public static readonly string BUNNY_QUEST = "sfx_lobby_bunny_quest";
    public static readonly string GET_COIN_UI = "sfx_lobby_get_coin_ui_in";
    public static readonly string GET_LIFE_UI = "sfx_lobby_get_life_ui_in";
    public static readonly string GET_MEDAL_UI = "sfx_lobby_get_medal_ui_in";

    public static readonly string QUEST_GET_REWARD = "sfx_lobby_quest_claim_get_reward";

    public static readonly string LEAGUE_PROMOTION = "sfx_lobby_league_promotion";
    public static readonly string LEAGUE_DEMOTION = "sfx_lobby_league_demotion";
    public static readonly string LEAGUE_STAY = "sfx_lobby_league_stay";
    public static readonly string RANDOM_BOX = "sfx_ingame_ob_random_box";
    public static readonly string CUSHION_BLOCK = "sfx_ingame_ob_shield_break";

    /// <summary>
    /// CRYSTAL_TROPHY_CLEAR, declared apart further down, is a fourth value with the same
    /// clear_popup pattern as these three.
    /// </summary>
    public static readonly string GOLD_TROPHY_CLEAR = "sfx_ingame_clear_popup_gold_trophy";
    public static readonly string SILVER_TROPHY_CLEAR = "sfx_ingame_clear_popup_silver_trophy";
    public static readonly string BRONZE_TROPHY_CLEAR = "sfx_ingame_clear_popup_bronze_trophy";

    public static readonly string INGAME_GET_MEDAL = "sfx_ingame_get_reward_medal";
    public static readonly string CRYSTAL_TROPHY_CLEAR = "sfx_ingame_clear_popup_crystal_trophy";

    public static readonly string INGAME_CRYSTAL_MODE_START = "sfx_ingame_crystal_mode_start";

    public static readonly string BUBBLE_POP = "sfx_ingame_ob_bubble_pop";
    
    /// <summary>
    /// Every TR_ field uses the sfx_tr_map_ prefix; TR_GOLD and TR_SLIVER differ only by
    /// gift_box_gold against gift_box_normal.
    /// </summary>
    public static readonly string TR_GOLD = "sfx_tr_map_gift_box_gold";
    public static readonly string TR_SLIVER = "sfx_tr_map_gift_box_normal";
    public static readonly string TR_OPEN = "sfx_tr_map_gift_box_appear";
    public static readonly string TR_LEVELBALL = "sfx_tr_map_level_ball";
    public static readonly string TR_CLEARCHECK = "sfx_tr_map_level_clear_popup_check";
    public static readonly string FENCE_DESTOY = "sfx_ingame_ob_fence_break";
    public static readonly string DAILY_MISSION_CLEAR_CHECK = "sfx_daily mission_clear_check";

    public static readonly string DAILY_MISSION_SLIDE = "sfx_ingame_mission_slide";

    public static readonly string JOYCE_CLOSET_OPEN = "sfx_joyce_closet_open";
    public static readonly string TOY_FIND_POPPUP = "sfx_toy_find_popup";
    public static readonly string JANDI_BUNNY_IN = "sfx_ingame_bunny_in";
    public static readonly string JANDI_BUNNY_OUT = "sfx_ingame_bunny_out";
    public static readonly string JANDI_BUNNY_RUSTLE = "sfx_ingame_bunny_rustle";
    public static readonly string JANDI_BUNNY_POP = "sfx_ingame_bunny_pop";
    /// <summary>
    /// ONE_CLEAR_HAT_ON and ONE_CLEAR_HAT_OFF map to booster_hat and booster_hat_down;
    /// ONE_CELAR_LEVEL_BALL must be referenced with exactly that spelling.
    /// </summary>
    public static readonly string ONE_CLEAR_HAT_ON = "sfx_lobby_popup_booster_hat";
    public static readonly string ONE_CLEAR_HAT_OFF = "sfx_lobby_popup_booster_hat_down";
    public static readonly string ONE_CLEAR_STEP_UP = "sfx_lobby_party_popup_booster_up";
    public static readonly string ONE_CELAR_LEVEL_BALL = "sfx_lobby_one_try_level_ball";
    /// <summary>
    /// BUBBLE_FISH_GENERATE and BUBBLE_FISH_POP end in _1 and _2 of one generator_fish name,
    /// separate from the BUBBLE_POP value above.
    /// </summary>
    public static readonly string BUBBLE_FISH_GENERATE = "sfx_ingame_ob_bubble_generator_fish_1";
    public static readonly string BUBBLE_FISH_POP = "sfx_ingame_ob_bubble_generator_fish_2";
    public static readonly string QUEST_CLAIM_BAR = "sfx_lobby_quest_claim_bar_complete";
    public static readonly string MISSION_REWARD_BOX_OPEN = "sfx_lobby_mission_reward_gift_box_open";
    public static readonly string GACHA_MACHINE = "sfx_lobby_gacha_machine";
    public static readonly string GACHA_BALL_OPEN = "sfx_lobby_gacha_ball_open";
    public static readonly string WELCOMEBACK_COMPLETE = "sfx_lobby_welcome_back_popup_complete";
    public static readonly string WELCOMEBACK_BOX_OPEN = "sfx_lobby_welcome_back_gift_box_open";
    public static readonly string CHAMP_LEAGUE_CROWN_APPEAR = "sfx_league_crown_appear";
    public static readonly string CHAMP_LEAGUE_CROWN_COLLECT = "sfx_league_crown_collect";
    /// <summary>
    /// CHAMP_LEAGUE_CROWN_GET_1 holds crown_get and _2 holds crown_get_multiple; the suffix picks a
    /// fixed string and is not a count passed in.
    /// </summary>
    public static readonly string CHAMP_LEAGUE_CROWN_GET_1 = "sfx_ingame_clear_popup_crown_get";
    public static readonly string CHAMP_LEAGUE_CROWN_GET_2 = "sfx_ingame_clear_popup_crown_get_multiple";
}
