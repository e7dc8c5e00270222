using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

/// <summary>
/// Process-wide game state shared between the lobby, the play scene and the map tools. Everything is
/// static, so values survive scene loads; per-level counters are reset by GamePlay when a level starts.
/// </summary>
public static class GameGlobalData
{
    #region Scenes
    // CURRENT_SCENE stays 0 until the lobby or the play scene sets it.
    public const int LOBBY_SCENE = 1;
    public const int INGAME_SCENE = 2;
    public static int CURRENT_SCENE = 0;
    #endregion

    #region Game mode
    // Values of game_mode in the level data (the map tool's mode dropdown index; a new level is 0).
    public const int GAME_COLLECT = 0;
    public const int GAME_SCORE = 1;
    public const int GAME_POGOSTIC = 2;
    public const int GAME_TILE = 3;
    public static int GAME_MODE = GAME_COLLECT;
    #endregion

    #region In-game state
    public const int GAME_START = 0;
    public const int GAME_PLAY = 1;
    public const int FINALE = 2;
    public const int GAME_FAIL = 3;
    public static int INGAME_STATE = GAME_START;
    #endregion

    #region Level
    public static int NowPlayLevel = 1;
    public static int NowPlayTreasureLevel = 1;
    public static bool NowPlayLevelSuccess = false;
    public static int GameMaxLevel = 9999;
    public static int star_point_1;
    public static int star_point_2;
    public static int star_point_3;
    public static int remainMoveCount;
    public static int recommed_retry_count;
    public static DateTime GameStartTime = DateTime.Now;

    public static bool isChallenge = false;
    public static bool isTreauseLevel = false;
    public static bool isClear = false;
    public static bool isClearLevel = false;
    public static bool isLastStageLevelClear = false;
    public static bool isQuestClearLevelPlus = false;
    public static bool isFinale = false;
    public static bool isDropStart = false;
    public static bool isCheat = false;

    /// <summary>
    /// Goal list of the level being played; null when the level has no collect goals.
    /// </summary>
    public static List<CollectObject> collectList = null;
    public static List<List<int>> dropAbleColor = null;
    public static List<HexaObjectDefine.ColorType> randomColorList = null;

    // Goal targets in the top UI; null while the current level has no such goal.
    public static RectTransform PierrotDestinationPosition = null;
    public static RectTransform TopSpinDestinationPosition = null;
    public static RectTransform PocketBallDestinationPosition = null;
    public static RectTransform PogoDestinationPosition = null;
    #endregion

    #region Board tuning
    // Drop speed of falling blocks in board units per second (one row is 0.32 units).
    public static float dropFirstVelocity = 3.0f;
    public static float dropAccelate = 20.0f;
    public static float dropMaxVelocity = 10.0f;

    /// <summary>
    /// "1:P1_2:P2": chance in percent that a bunny moves one or two cells.
    /// </summary>
    public static string bunny_move_probability = "1:60_2:40";
    /// <summary>
    /// Random box content when the level gives none, in the "blocks_obstacles_layers" form read by
    /// GameManager.SettingRandomRate: normal blocks weighted 4, then one each of Fly, Star, Stripe1
    /// and Triangle.
    /// </summary>
    public static string randombox_default_string = "-1:4^0:1^1:1^2:1^5:1";
    #endregion

    #region Turn flags
    public static bool isCheckingTurn = false;
    public static bool isCheckItemTurn = false;
    public static bool isUseInGameItem = false;
    public static int NUMBER_OF_MOVES_USED;
    public static int NUMBER_OF_SHUFFLES;
    public static int funComboCount;
    public static int pocketBallCount;
    public static int startItemUseCount;
    public static int move5ItemCount;
    #endregion

    #region Hints
    /// <summary>
    /// Master switch for the idle hint.
    /// </summary>
    public static bool isHint = true;
    /// <summary>
    /// Players below this level get the shorter idle delay default_hint_time_ago.
    /// </summary>
    public static int default_hint_level = 15;
    public static float default_hint_time_ago = 3.0f;
    public static float default_hint_time_after = 5.0f;
    public static int missMatchHintCount;
    public static int missCount;
    public static int missCount1;
    public static int missCount2;
    public static int missCount3;
    public static int missCount4;
    public static int missCount5;
    public static int missCount6;
    #endregion

    #region Tutorials
    public static bool isTutorial = false;
    public static bool isTutorialFinished = false;
    public static bool isPunchGunTutorial = false;
    public static bool isSandShovelGunTutorial = false;
    public static bool isCrossDartTutorial = false;
    public static bool isNetGunTutorial = false;
    public static bool isScissorsTutorial = false;
    /// <summary>
    /// From this player level on, the punch gun is advertised when few moves remain.
    /// </summary>
    public static int Ingame_Item_inducement_level = 10;
    #endregion

    #region Lobby, shop, ads and settings
    public static bool isShowFirst = false;
    public static bool isBGM = true;
    public static bool isEffect = true;
    public static bool updateUserCanceled = false;
    public static bool isShowCoinSaleInfo = false;
    public static bool localpush4HourFlag = false;
    public static int CoinShopLocation;
    public static int sessionPlayCount;
    public static int ad_interstitial_play_unlock = 5;
    public static int currentInterstitialPlayCount;

    public enum eProductType
    {
        NONE = 0,
        STARTER_PACK_1,
    }
    public static eProductType productType = eProductType.NONE;
    public static string productSpecific = string.Empty;

    /// <summary>
    /// Largest suffix number found in the locale table per Joyce feeling category
    /// (GameConstant.JOYCE_MENTS).
    /// </summary>
    public static int[] joyceFeelingDescCount = new int[4];
    #endregion

    #region Server
    /// <summary>
    /// Seconds between background retries of a failed server check.
    /// </summary>
    public const float NET_RETRY_INTERVAL = 5.0f;
    /// <summary>
    /// Publishes the level id whose ranking was just received.
    /// </summary>
    public static Subject<int> onRankingUpdated = new Subject<int>();

    private static string caUID = string.Empty;

    /// <summary>
    /// Keeps the account id the auth check returned and copies it to the loaded user info, which is
    /// what the rankings are matched against.
    /// </summary>
    public static void SetCAUID(string cauid)
    {
        caUID = cauid ?? string.Empty;

        if (Singleton<NetworkManager>.Instance != null && Singleton<NetworkManager>.Instance.userInfo != null && GameUtils.IsValidCAUID(caUID))
        {
            Singleton<NetworkManager>.Instance.userInfo.ca_uid = caUID;
        }
    }
    #endregion

    #region Map tool
    /// <summary>
    /// Level text handed from a map tool to a test play and back; empty when not testing.
    /// </summary>
    public static string mapToolData = string.Empty;
    public static int mapToolLevel = 0;
    #endregion

    #region Quests
    public static int quest_red_block_remove;
    public static int quest_orange_block_remove;
    public static int quest_yellow_block_remove;
    public static int quest_green_block_remove;
    public static int quest_blue_block_remove;
    public static int quest_purple_block_remove;
    public static int quest_pink_block_remove;
    public static int quest_random_remove;
    public static int quest_rocket_create;
    public static int quest_boomerang_create;
    public static int quest_tnt_create;
    public static int quest_turtle_create;
    public static int quest_ufo_create;
    public static int quest_rocket_rocket_create;
    public static int quest_rocket_boomerang_create;
    public static int quest_rocket_tnt_create;
    public static int quest_rocket_turtle_create;
    public static int quest_rocket_ufo_create;
    public static int quest_boomerang_boomerang_create;
    public static int quest_boomerang_tnt_create;
    public static int quest_boomerang_turtle_create;
    public static int quest_boomerang_ufo_create;
    public static int quest_tnt_tnt_create;
    public static int quest_tnt_turtle_create;
    public static int quest_tnt_ufo_create;
    public static int quest_turtle_turtle_create;
    public static int quest_turtle_ufo_create;
    public static int quest_ufo_ufo_create;
    public static int quest_topspin_remove;
    public static int quest_jack_remove;
    public static int quest_pocketball_remove;
    public static int quest_ballpool_remove;
    public static int quest_paperflight_remove;
    public static int quest_colorpaperflight_remove;
    public static int quest_tick_remove;
    public static int quest_legoblock_remove;
    public static int quest_pack_remove;
    public static int quest_bear_remove;
    public static int quest_bubble_remove;
    public static int quest_shiled_remove;
    public static int quest_bunny_remove;
    public static int quest_jandi_remove;
    public static int quest_rocket_remove;
    public static int quest_boomerang_remove;
    public static int quest_tnt_remove;
    public static int quest_turtle_remove;
    public static int quest_ufo_remove;
    public static int quest_3move_use;
    public static int quest_ufo_use;
    public static int quest_turtle_use;
    public static int quest_punchgun_use;
    public static int quest_sandshovel_use;
    public static int quest_crossdart_use;
    public static int quest_netgun_use;
    public static int quest_scissors_use;
    public static int quest_over_mypoint;
    public static int quest_over_friends_point;
    public static int quest_gold_trophy;
    public static int quest_cristal_trophy;
    #endregion
}
