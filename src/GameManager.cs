/*
 * Runs the turn loop and level setup for a five-column hex match board, driven by the
 * TimelineManager events that Awake subscribes to. ReadyToStart and Shuffle_End call initGames,
 * which decides each turn whether to refill, start the success path, hop the pogo stick, advance
 * bombs, open input or shuffle, and whether running out of moves ends the game. GameStart and
 * MoveLevel build a board from parsed level strings (drop rates, random-box rates, fences,
 * pockets, pogo path) into shared CreateManager, GlobalDataManager and GameGlobalData state, which
 * every other method then reads. Obstacle turns (bunnies, bubble fish, pogo hops), booster item
 * targeting, the cannon finale and queued start boosters all hang off that loop. Success passes
 * through SuccessProcess twice: the first pass shows the clear text, and the second fires leftover
 * specials, the finale and finally GameSuccessEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

using UniRx;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using JsonFx.Json;
using PathologicalGames;

/// <summary>
/// Awake calls SetActive on clearBlocker before it subscribes to the timeline, and on combo3 to
/// combo9 and levelClearObject after, so all of these inspector references must be assigned in the
/// scene or Awake stops partway.
/// </summary>
public class GameManager : Singleton<GameManager> {


	/// <summary>
	/// Pocket-ball blocks gathered by SettingMode; SetPoketIndex activates only those whose
	/// modeIndex equals poketIndex.
	/// </summary>
	public List<HexaObject> PocketList;

	/// <summary>
	/// Both GameStart and MoveLevel reset this to 0 just before SettingMode, which raises it to 1
	/// at once, so the first active pocket group is modeIndex 1 and each later SetPoketIndex call
	/// moves on to the next group.
	/// </summary>
	private int poketIndex = 0;

	/// <summary>
	/// ':' splits a key from its value in the option and bunny strings, ',' separates option
	/// entries and finale counts, and '_' separates bunny entries.
	/// </summary>
	private readonly char[] SEPARATOR_WITH_DROPBLOCKS = new char[] { ':' };
	private readonly char[] SEPARATOR_OF_DROPBLOCKTYPE = new char[] { ',' };
	private readonly char[] SEPARATOR_OF_BUNNY = new char[] { '_' };

	/// <summary>
	/// One list of weighted drop entries per drop point, rebuilt by SettingDropRate from the
	/// level's drop string; AddDropColoList appends twenty entries of a new colour to every point.
	/// </summary>
	public List<List<DropRateObject>> dropPointList;
	/// <summary>
	/// Extra drop entries per board column for a sub-level, filled by MoveLevel with nine column
	/// lists; entry [i][j] of the parsed data goes to column j.
	/// </summary>
	public List<List<DropObjectType>> dropAddList;

	/// <summary>
	/// ParseOptionData_finale overwrites the first three counts from the "finale_drop" option and
	/// puts back 5, 10 and 15 once the level is past finaleLevel; finaleCount4 keeps its inspector
	/// value because the parser sets only three counts.
	/// </summary>
	public int finaleCount1 = 5;
	public int finaleCount2 = 10;
	public int finaleCount3 = 15;
	public int finaleCount4 = 20;

	/// <summary>
	/// Replaced in Awake by the integer value of the "fast_hint_level" server option when that
	/// option is present.
	/// </summary>
	public int fastHintLevel = 30;
	public int allFastHintLevel = 10;
	public int specialFastHintLevel = 30;

	/// <summary>
	/// Percent chance, compared against a 0 to 99 roll, that a bunny with both one-step and
	/// two-step targets takes a one-step hop; the "1:" entry of bunny_move_probability sets it. The
	/// "2:" entry fills bunnyTwoMoveProba, while FindBunnyRoute treats the two-step case as the
	/// remainder of the roll.
	/// </summary>
	private int bunnyOneMoveProba = 50;
	private int bunnyTwoMoveProba = 50;

	public GameObject movePos;

	public GameObject popUpBlocker;

	/// <summary>
	/// Switches SuccessProcess between its first pass (show the clear text) and later passes (fire
	/// specials, run the finale, end the game).
	/// </summary>
	private bool isShowSuceesSlide = false;

	public GameObject BlocksObject;
	public GameObject TilesObject;
	public GameObject EffectObject1;
	public GameObject EffectObject2;
	public GameObject EffectObject3;

	public GameObject ScoreParent;

	/// <summary>
	/// Reset to 0 in Awake and at every ReadyInput event, so it counts only within one player turn.
	/// </summary>
	public int ComboCount = 0;

	public GameObject combo3;
	public GameObject combo5;
	public GameObject combo7;
	public GameObject combo9;

	public GameObject levelClearObject;

	public GameObject CoinUI;
	public Text CoinText;

	/// <summary>
	/// Awake resets the item, extra-move and result counters below to 0 at every scene load, so
	/// they hold values for one play session only.
	/// </summary>
	public int missCount = 3;

	public int item1Cnt = 0;
	public int item2Cnt = 0;
	public int item3Cnt = 0;
	public int item4Cnt = 0;
	public int item5Cnt = 0;

	public int addMoveCnt = 0;

	public int resultReasonId = 0;

	/// <summary>
	/// Stamped with the local time when the level clear text starts, that is, at the first success
	/// pass.
	/// </summary>
	public System.DateTime finaleTime;

	public int jackBlockDeleteCount = 0;

	/// <summary>
	/// Gate for the jack idle hint; ShowJackIdle clears it after firing once and resetJackIdle sets
	/// it again.
	/// </summary>
	private bool isShow = true;

	/// <summary>
	/// Gate for the pogo road hint; ShowBallRoadFX clears it when it fires and resetPogoFX sets it
	/// again at the end of ShowLoadEffect.
	/// </summary>
	private bool isShowPogo = true;

	private readonly char[] SEPARATOR_BLOCKTYPE = new char[] { '_' };
	private readonly char[] SEPARATOR_BETWEEN_BLOCKTYPE_AND_DROPRATE = new char[] { ':' };
	private readonly char[] SEPARATOR_BLOCKTYPE_IN = new char[] { '^' };
	private readonly char[] SEPARATOR_OBSTACLETYPE_IN = new char[] { '-' };
    private readonly char[] SEPARATOR_FENCE_IN = new char[] { '&' };

    /// <summary>
    /// Jack blocks on the board; GameStart and MoveLevel create or clear it, and the idle hints
    /// pick from it.
    /// </summary>
    public List<HexaObject> JackBlockList;

    /// <summary>
    /// Count of sub-levels already moved to; SuccessProcess compares it with
    /// GamePlay.subLevelCount, and SetScale stops scaling blocks and tiles once it is above 0.
    /// </summary>
    public int showedSubLevelCount = 0;

    /// <summary>
    /// Ease curve for the sideways slide of blocks and background in MoveLevel.
    /// </summary>
    public AnimationCurve anim;



    /// <summary>
    /// Progress values for the first three quests, filled by CheckQuest.
    /// </summary>
    public int quest_cnt_1 = 0;
	public int quest_cnt_2 = 0;
	public int quest_cnt_3 = 0;

	public GameObject clearBlocker;

	public Transform cannon;
	public Transform cannonPivot;
	public Animator animatorCannon;

	/// <summary>
	/// Weighted pick table per drop point: SettingDropRate adds each drop entry as many times as
	/// its dropRate, and SettingFinaleDropMode rewrites every table for the finale.
	/// </summary>
	public List<List<DropObjectType>> GetRandomBlockList;

	/// <summary>
	/// Random-box block entries from sector 0 and obstacle entries from sector 1 of the random-rate
	/// string, each repeated by its count.
	/// </summary>
	public List<RandomObject> randomBlockList = new List<RandomObject>();

	/// <summary>
	/// Layer entries from sector 2 of the random-rate string, padded with None up to 100 entries.
	/// </summary>
	public List<HexaObjectDefine.ObstacleLayerType> randomLayerList = new List<HexaObjectDefine.ObstacleLayerType>();

    /// <summary>
    /// Raw "x_y_side_type" fence entries split out by SettingFenceData and applied by
    /// SettingFendeDataDetail.
    /// </summary>
    public List<string> fenceDataList = new List<string>();

	/// <summary>
	/// Blocks that can host a bunny; CheckBunnyMove walks them every normal turn.
	/// </summary>
	public List<HexaObject> BunnyObjects;

    /// <summary>
    /// Active bubble fish; SleepBubbleFishBlock puts all of them to sleep and empties the list.
    /// </summary>
    public List<HexaObject> BubbleFishObject;

    /// <summary>
    /// CheckBubbleFish sets this back to 0 after each fish pass.
    /// </summary>
    public int makeBubbleCount = 0;

    public bool needToBubbleFishSleep = false;

    private bool isShowFunMinssion;

    /// <summary>
    /// Rates keyed 1 to 6 in the "boomerang_rate" option string, in the order jack, po, top, sand,
    /// lego, tick, as parsed by ParseOptionData.
    /// </summary>
    public int jackRate;
    public int poRate;
    public int topRate;
    public int sandRate;
    public int legoRate;
    public int tickRate;

    /// <summary>
    /// Highest level number that uses the finale counts from the "finale_drop" option.
    /// </summary>
    public int finaleLevel;

    /// <summary>
    /// Limits the low-moves punch gun hint to one showing per GameManager instance.
    /// </summary>
    private bool isShowPunchAni;

    private Transform ChampTray;
    private bool isShowChampTray;

    public bool isOffTreasure;

    /// <summary>
    /// False until the first initGames pass that starts play; that pass runs the opening match
    /// check, starts the pogo and shows jack idles, and later passes handle ordinary turns.
    /// </summary>
    private bool isFirstCheck;

    /// <summary>
    /// Seconds of idle input that have built up toward the jack hint (4.2 s) and the pogo road hint
    /// (5 s); both count only while the matching gate is open and no popup, tutorial or item is
    /// active.
    /// </summary>
    private float HINT_TIME;
    private float HINT_TIME_POGO;

    /// <summary>
    /// Pogo path tiles, plain and sand variants, collected by SettingPogoTile; tileIndex orders
    /// them from 1 to the count.
    /// </summary>
    private List<TileObject> PogoTileList;
    private TileObject PogoEndTile;
    /// <summary>
    /// Number of path tiles the pogo has already queued hops for; CheckPogoStick looks for the tile
    /// whose tileIndex is this plus 1.
    /// </summary>
    private int pogoCurrentIdx;
    public HexaObject pogoObject;
    private HexaObject pogoGoalObject;
    public int pogoMoveCount;
    public int pogoTileCount;
    /// <summary>
    /// Blocks queued for the next pogo hops, in path order; MoveAnimationPogo takes them from the
    /// front.
    /// </summary>
    private List<HexaObject> pogoMoveAbleList = new List<HexaObject>();
    /// <summary>
    /// Blocks the pogo has landed on during this hop run; they are destroyed together when the run
    /// ends.
    /// </summary>
    private List<HexaObject> matchList = new List<HexaObject>();

    /// <summary>
    /// The protected constructor stops other classes from creating instances with new.
    /// </summary>
    protected GameManager() { }

    /// <summary>
    /// Only idx 2 has an effect: it sets a one-shot flag, and later calls with idx 2 return at
    /// once; other values do nothing here.
    /// </summary>
    public void ShowJoyceTray(int idx)
    {
        if (idx == 2)
        {
            if (isShowFunMinssion)
            {
                return;
            }
            isShowFunMinssion = true;
        }
    }

    /// <summary>
    /// Copies progress for at most the first three entries of NetworkManager.questInfoList into
    /// quest_cnt_1 to quest_cnt_3, each through CheckCountQuest on that quest's q_goal. Entries
    /// after the third are skipped, and a null or empty list leaves the counters as they were.
    /// </summary>
    public void CheckQuest()
    {
        if (Singleton<NetworkManager>.Instance.questInfoList != null && Singleton<NetworkManager>.Instance.questInfoList.Count > 0)
        {
            for (int i = 0; i < Singleton<NetworkManager>.Instance.questInfoList.Count; i++)
            {
                if (i == 0)
                {
                    quest_cnt_1 = CheckCountQuest(Singleton<NetworkManager>.Instance.questInfoList[i].q_goal);
                }
                else if (i == 1)
                {
                    quest_cnt_2 = CheckCountQuest(Singleton<NetworkManager>.Instance.questInfoList[i].q_goal);
                }
                else if (i == 2)
                {
                    quest_cnt_3 = CheckCountQuest(Singleton<NetworkManager>.Instance.questInfoList[i].q_goal);
                }
            }
        }
    }

    /// <summary>
    /// Maps a quest goal id to its current count. Ids 1 and 52 count 1 only when the level being
    /// played equals the user's game_level and GoalManager reports the mission met; id 31 counts a
    /// met mission on any level; the other ids read a GameGlobalData counter (q_goal 8 returns
    /// quest_rocket_create). An id without a case, including 0, returns 0.
    /// </summary>
    public int CheckCountQuest(int idx)
    {
        int questCount = 0;
        switch (idx)
        {
            case 1:
            case 52:
                if (GameGlobalData.NowPlayLevel == Singleton<NetworkManager>.Instance.userInfo.game_level && GoalManager.Instance.isMissionSuccess())
                    questCount = 1;
                else
                    questCount = 0;
                break;
            case 2: questCount = GameGlobalData.quest_red_block_remove; break;
            case 3: questCount = GameGlobalData.quest_orange_block_remove; break;
            case 4: questCount = GameGlobalData.quest_yellow_block_remove; break;
            case 5: questCount = GameGlobalData.quest_green_block_remove; break;
            case 6: questCount = GameGlobalData.quest_blue_block_remove; break;
            case 7: questCount = GameGlobalData.quest_purple_block_remove; break;
            case 8: questCount = GameGlobalData.quest_rocket_create; break;
            case 9: questCount = GameGlobalData.quest_boomerang_create; break;
            case 10: questCount = GameGlobalData.quest_tnt_create; break;
            case 11: questCount = GameGlobalData.quest_turtle_create; break;
            case 12: questCount = GameGlobalData.quest_ufo_create; break;
            case 13: questCount = GameGlobalData.quest_rocket_rocket_create; break;
            case 14: questCount = GameGlobalData.quest_rocket_boomerang_create; break;
            case 15: questCount = GameGlobalData.quest_rocket_tnt_create; break;
            case 16: questCount = GameGlobalData.quest_rocket_turtle_create; break;
            case 17: questCount = GameGlobalData.quest_rocket_ufo_create; break;
            case 18: questCount = GameGlobalData.quest_boomerang_boomerang_create; break;
            case 19: questCount = GameGlobalData.quest_boomerang_tnt_create; break;
            case 20: questCount = GameGlobalData.quest_boomerang_turtle_create; break;
            case 21: questCount = GameGlobalData.quest_boomerang_ufo_create; break;
            case 22: questCount = GameGlobalData.quest_tnt_tnt_create; break;
            case 23: questCount = GameGlobalData.quest_tnt_turtle_create; break;
            case 24: questCount = GameGlobalData.quest_tnt_ufo_create; break;
            case 25: questCount = GameGlobalData.quest_turtle_turtle_create; break;
            case 26: questCount = GameGlobalData.quest_turtle_ufo_create; break;
            case 27: questCount = GameGlobalData.quest_ufo_ufo_create; break;
            case 28: questCount = GameGlobalData.quest_topspin_remove; break;
            case 29: questCount = GameGlobalData.quest_jack_remove; break;
            case 30: questCount = GameGlobalData.quest_pocketball_remove; break;
            case 31:
                if (GoalManager.Instance.isMissionSuccess())
                    questCount = 1;
                else
                    questCount = 0;
                break;
            case 32: questCount = GameGlobalData.quest_paperflight_remove; break;
            case 33: questCount = GameGlobalData.quest_colorpaperflight_remove; break;
            case 34: questCount = GameGlobalData.quest_tick_remove; break;
            case 35: questCount = GameGlobalData.quest_legoblock_remove; break;
            case 36: questCount = GameGlobalData.quest_pack_remove; break;
            case 37: questCount = GameGlobalData.quest_bear_remove; break;
            case 38: questCount = GameGlobalData.quest_3move_use; break;
            case 39: questCount = GameGlobalData.quest_ufo_use; break;
            case 40: questCount = GameGlobalData.quest_turtle_use; break;
            case 41: questCount = GameGlobalData.quest_punchgun_use; break;
            case 42: questCount = GameGlobalData.quest_sandshovel_use; break;
            case 43: questCount = GameGlobalData.quest_crossdart_use; break;
            case 44: questCount = GameGlobalData.quest_netgun_use; break;
            case 45: questCount = GameGlobalData.quest_over_mypoint; break;
            case 46: questCount = GameGlobalData.quest_over_friends_point; break;
            case 47: questCount = GameGlobalData.quest_random_remove; break;
            case 48: questCount = GameGlobalData.quest_shiled_remove; break;
            case 49: questCount = GameGlobalData.quest_gold_trophy; break;
            case 50: questCount = GameGlobalData.quest_cristal_trophy; break;
            case 51: questCount = GameGlobalData.quest_bubble_remove; break;
            case 53: questCount = GameGlobalData.quest_scissors_use; break;
            case 54: questCount = GameGlobalData.quest_bunny_remove; break;
            case 55: questCount = GameGlobalData.quest_jandi_remove; break;
            case 56: questCount = GameGlobalData.quest_rocket_remove; break;
            case 57: questCount = GameGlobalData.quest_boomerang_remove; break;
            case 58: questCount = GameGlobalData.quest_tnt_remove; break;
            case 59: questCount = GameGlobalData.quest_turtle_remove; break;
            case 60: questCount = GameGlobalData.quest_ufo_remove; break;
            case 61: questCount = GameGlobalData.quest_pink_block_remove; break;
        }
        return questCount;
    }

    /// <summary>
    /// Order matters: counters are reset and boosters queued first, then options and bunny
    /// probabilities are parsed, and only then is the timeline subscribed, so the first
    /// ReadyToStart already sees parsed rates.
    /// </summary>
    void Awake()
    {
        BunnyObjects = new List<HexaObject>();
        BubbleFishObject = new List<HexaObject>();
        item1Cnt = 0;
        item2Cnt = 0;
        item3Cnt = 0;
        item4Cnt = 0;
        item5Cnt = 0;
        addMoveCnt = 0;
        resultReasonId = 0;
        makeBubbleCount = 0;
        needToBubbleFishSleep = false;
        clearBlocker.SetActive(false);
        // Quest counters are reset on GamePlay before any event can add to them.
        Singleton<GamePlay>.Instance.InitQuestCount();
        InitBooster();

        // In map-tool play the server options are ignored and a fixed rate string is used; traced
        // through ParseOptionData it sets jackRate 100, poRate 50, topRate 60, sandRate 80 and
        // legoRate 100, leaves tickRate at its default, and leaves the finale counts and
        // fastHintLevel at their field values.
        if (GameGlobalData.mapToolData != string.Empty)
        {
            ParseOptionData("1:100,2:50,3:60,4:80,5:100");
        }
        else if (Singleton<NetworkManager>.Instance.gameOptionList.Count > 0)
        {
            // Options are matched by option_id as the list is walked, so a repeated id keeps its
            // last value; int.Parse throws on a non-numeric fast_hint_level value.
            for (int i = 0; i < Singleton<NetworkManager>.Instance.gameOptionList.Count; i++)
            {
                if (Singleton<NetworkManager>.Instance.gameOptionList[i].option_id == "boomerang_rate")
                {
                    ParseOptionData(Singleton<NetworkManager>.Instance.gameOptionList[i].option_value);
                }
                else if (Singleton<NetworkManager>.Instance.gameOptionList[i].option_id == "finale_drop")
                {
                    ParseOptionData_finale(Singleton<NetworkManager>.Instance.gameOptionList[i].option_value);
                }
                else if (Singleton<NetworkManager>.Instance.gameOptionList[i].option_id == "fast_hint_level")
                {
                    fastHintLevel = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList[i].option_value);
                }
            }
        }

        ParseBunnyMoveAblity();

        // UniRx ObserveEveryValueChanged samples the property each frame and pushes only when the
        // value differs from the last one seen, so setting the same event type twice in a row does
        // not run a branch again. ReadyToStart and Shuffle_End both lead back into initGames.
        TimelineManager.Instance.currentEventTypeRxProp.ObserveEveryValueChanged(x => x.Value).Subscribe(x =>
        {
            if (x == TimelineManager.EventType.ReadyToStart)
            {
                initGames();
            }
            else if (x == TimelineManager.EventType.ReadyInput)
            {
                ComboCount = 0;
                if (GameGlobalData.mapToolData == string.Empty)
                {
                    // When the level has no in-game tutorial, tutorial state is marked finished
                    // and queued move boosters are paid out on this ReadyInput; initGames also
                    // calls CheckingBoostItems, but once the queue is empty that call returns at
                    // once.
                    if (!TutorialManager.Instance.CheckInGameTutotrial(GameGlobalData.NowPlayLevel))
                    {
                        GameGlobalData.isTutorial = false;
                        GameGlobalData.isTutorialFinished = true;
                        if (IsBoosterQueued())
                        {
                            CheckingBoostItems();
                        }
                        // The Joyce mission flag is used up only when the device has network
                        // access, so offline play keeps it for a later turn.
                        if (Singleton<GamePlay>.Instance.isJoyceMission1 && Application.internetReachability != NetworkReachability.NotReachable)
                        {
                            Singleton<GamePlay>.Instance.isJoyceMission1 = false;
                            GameManager.Instance.ShowJoyceTray(1);
                        }
                    }
                    // The punch gun hint fires at most once per instance, when five or fewer moves
                    // remain and the user level is at least Ingame_Item_inducement_level; after
                    // that an animation already running in UIManager is restarted at each
                    // ReadyInput.
                    if (MoveManager.Instance.moveCount <= 5 && !isShowPunchAni && Singleton<NetworkManager>.Instance.userInfo.game_level >= GameGlobalData.Ingame_Item_inducement_level)
                    {
                        isShowPunchAni = true;
                        UIManager.Instance.ShowPunchGunAnimation();
                    }
                    if (UIManager.Instance.isShowAni)
                    {
                        UIManager.Instance.ShowPunchGunAnimation();
                    }
                }
                // isPogoMove is set when a pogo hop lands; the next ReadyInput clears it and
                // replays the road effect along the path.
                if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC && isPogoMove)
                {
                    isPogoMove = false;
                    StartCoroutine("ShowLoadEffect");
                }
                // The special-by-special hint check runs only while HintManager still flags its
                // first showing.
                if (HintManager.Instance.isFirstSpecialXSpecail)
                {
                    HintManager.Instance.CheckSpecialXSpecial();
                }
            }
            else if (x == TimelineManager.EventType.Swap_Start)
            {
                // A swap starting stops any punch gun animation so it does not play over the move.
                if (UIManager.Instance.isShowAni)
                {
                    UIManager.Instance.StopPunchGunAnimation();
                }
            }
            else if (x == TimelineManager.EventType.Shuffle_End)
            {
                initGames();
            }
            else if (x == TimelineManager.EventType.Shuffle_Fail)
            {
                // The state is set to GAME_FAIL before the coroutine starts; initGames raises
                // GameFailEnd only while the state is not GAME_FAIL, so a later pass does not
                // raise a second end event.
                GameGlobalData.INGAME_STATE = GameGlobalData.GAME_FAIL;
                StartCoroutine("ShowNoMoreMatch");
            }
            else if (x == TimelineManager.EventType.GameSuccessEnd)
            {
                // Trophy quests: in challenge play the crystal trophy counts when the score
                // reaches star_point_3 and this user's stored ranking shows a star_point below 4.
                // In normal play the gold trophy counts at star_point_3 on the user's frontier
                // level outright, or on a replayed level when the stored star_point is below 3.
                // With no ranking entry for the user, nothing counts.
                if (GameGlobalData.isChallenge)
                {
                    if (ScoreManager.Instance.currentScore >= GameGlobalData.star_point_3)
                    {
                        // levelInfoList is indexed by NowPlayLevel - 1, so level numbers start at
                        // 1: level 1 reads index 0.
                        GameRank_Json myRank = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].ranking.Find(item => item.ca_uid.Equals(Singleton<NetworkManager>.Instance.userInfo.ca_uid));
                        if (myRank != null && myRank.star_point < 4)
                        {
                            GameGlobalData.quest_cristal_trophy++;
                        }
                    }
                }
                else if (ScoreManager.Instance.currentScore >= GameGlobalData.star_point_3)
                {
                    if (GameGlobalData.NowPlayLevel == Singleton<NetworkManager>.Instance.userInfo.game_level)
                    {
                        GameGlobalData.quest_gold_trophy++;
                    }
                    else
                    {
                        GameRank_Json myRank = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].ranking.Find(item => item.ca_uid.Equals(Singleton<NetworkManager>.Instance.userInfo.ca_uid));
                        if (myRank != null && myRank.star_point < 3)
                        {
                            GameGlobalData.quest_gold_trophy++;
                        }
                    }
                }
                // The clear is saved: the next level unlocks and the best trophy is kept.
                GameGlobalData.isClear = true;
                // Math.Max stops a replay from lowering progress: replaying level 5 with level 12
                // saved stores Max(6, 12) = 12, while clearing level 12 stores 13.
                Singleton<LocalDataManager>.Instance.SetMyLevelNum(Math.Max(GameGlobalData.NowPlayLevel + 1, Singleton<LocalDataManager>.Instance.GetMyLevelNum()));
                // The trophy for this level is stored as the higher of this run's TrophyIndex and
                // the saved value.
                Singleton<LocalDataManager>.Instance.SetUserTrophy(GameGlobalData.NowPlayLevel, Math.Max(ScoreManager.Instance.TrophyIndex, Singleton<LocalDataManager>.Instance.GetUserTrophy(GameGlobalData.NowPlayLevel)));
                StartCoroutine("ShowClearPopup");
            }
            else if (x == TimelineManager.EventType.GameFailEnd)
            {
                // A failed end opens the continue popup after its short delay.
                StartCoroutine("ShowContinuePopup");
            }
        });

        // All combo banners and the level clear banner start hidden, with the combo counter at 0.
        ComboCount = 0;
        combo3.SetActive(false);
        combo5.SetActive(false);
        combo7.SetActive(false);
        combo9.SetActive(false);
        levelClearObject.SetActive(false);
    }

    /// <summary>
    /// Waits out the champion tray animation (2.383 s), then returns the tray to the GameUI pool if
    /// it is still set, and nulls the field so a second call does nothing.
    /// </summary>
    IEnumerator DestroyChampTrayObject()
    {
        yield return new WaitForSeconds(2.383f);
        if (ChampTray != null)
        {
            PoolManager.Pools["PoolManager_GameUI"].Despawn(ChampTray);
            ChampTray = null;
        }
    }

    /// <summary>
    /// Each fish marked ready shoots once, and the bubble counter for the turn is reset whether or
    /// not any fish fired.
    /// </summary>
    void CheckBubbleFish()
    {
        if (BubbleFishObject.Count > 0)
        {
            for (int i = 0; i < BubbleFishObject.Count; i++)
            {
                if (BubbleFishObject[i].GetComponent<BubbleFish_Block>().isReadyToShot)
                    BubbleFishObject[i].GetComponent<BubbleFish_Block>().ShootBubble();
            }
        }
        makeBubbleCount = 0;
    }

    /// <summary>
    /// Counts blocks whose obstacle layer is Bubble, scanning columns 0 to 4 and rows 0 to
    /// maxPositionY inclusive; empty cells are skipped.
    /// </summary>
    public int GetBubbleCount()
    {
        int bubbleCount = 0;
        for (int y = 0; y < CreateManager.Instance.maxPositionY + 1; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                HexaObject thisBlock = CreateManager.Instance.SelectBlockData(x, y);
                if (thisBlock != null)
                {
                    if (thisBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                        bubbleCount++;
                }
            }
        }
        return bubbleCount;
    }

    /// <summary>
    /// Turns up to idx random eligible blocks into bubbles fired from startBlock. When the level
    /// collects bubbles, each shot first checks that the goal count is still above the bubbles on
    /// the board; if it is not, every fish goes to sleep and that shot is skipped. Example: goal 6,
    /// board 5, idx 3 gives one bubble (count now 6), then the next check puts all fish to sleep.
    /// </summary>
    public void ChangeBubble(int idx, HexaObject startBlock)
    {
        // The candidate list is built once per call, and the eligible board does not change
        // between shots except for the blocks chosen here.
        List<HexaObject> tempChangeBubbleAbleList = GetChanageBubbleAbleBlocks();
        if (tempChangeBubbleAbleList.Count > 0)
        {
            for (int i = 0; i < idx; i++)
            {
                if (tempChangeBubbleAbleList.Count > 0)
                {
                    if (GoalManager.Instance.hasBubbleCollect)
                    {
                        if (GoalManager.Instance.bubbleCollectCount > GetBubbleCount())
                        {
                            // A picked block is removed from the candidates so one call never
                            // bubbles the same block twice; once the list runs out, the remaining
                            // shots do nothing.
                            HexaObject tempBlock = tempChangeBubbleAbleList[UnityEngine.Random.Range(0, tempChangeBubbleAbleList.Count)];
                            tempBlock.ChangeBubble(startBlock);
                            tempChangeBubbleAbleList.Remove(tempBlock);
                            startBlock.GetComponent<BubbleFish_Block>().ShootAnimation();
                        }
                        else
                        {
                            // SleepBubbleFishBlock also empties BubbleFishObject, so
                            // CheckBubbleFish has no fish left to fire afterwards.
                            SleepBubbleFishBlock();
                        }
                    }
                    else
                    {
                        HexaObject tempBlock = tempChangeBubbleAbleList[UnityEngine.Random.Range(0, tempChangeBubbleAbleList.Count)];
                        tempBlock.ChangeBubble(startBlock);
                        tempChangeBubbleAbleList.Remove(tempBlock);
                        startBlock.GetComponent<BubbleFish_Block>().ShootAnimation();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Calls SetSleep on every registered fish and then clears the list; the list has to be cleared
    /// after the loop because the loop indexes it.
    /// </summary>
    public void SleepBubbleFishBlock()
    {
        for (int i = 0; i < BubbleFishObject.Count; i++)
        {
            BubbleFishObject[i].GetComponent<BubbleFish_Block>().SetSleep();
        }
        BubbleFishObject.Clear();
    }

    /// <summary>
    /// Puts every fish to sleep once the board holds at least as many bubbles as the goal asks for,
    /// e.g. goal 4 with 4 on board.
    /// </summary>
    public void CheckBubbleFishSleep()
    {
        if (GoalManager.Instance.bubbleCollectCount <= GetBubbleCount())
        {
            SleepBubbleFishBlock();
        }
    }

    /// <summary>
    /// A block can take a bubble when it has no obstacle layer (None or 0) and is a Normal block, a
    /// RandomBox, a PocketBall or a special block; the continue after each match keeps a block that
    /// fits two rules from being added twice.
    /// </summary>
    List<HexaObject> GetChanageBubbleAbleBlocks()
    {
        List<HexaObject> tempList = new List<HexaObject>();
        for (int y = 0; y < CreateManager.Instance.maxPositionY + 1; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                HexaObject thisBlock = CreateManager.Instance.SelectBlockData(x, y);
                if (thisBlock != null)
                {
                        if(thisBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
                        {
                            if(thisBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || thisBlock.hexaObjectAttribute.obstacleLayerType == 0)
                            {
                                tempList.Add(thisBlock);
                                continue;
                            }
                        }
                         
                        if(thisBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox)
                        {
                            if (thisBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || thisBlock.hexaObjectAttribute.obstacleLayerType == 0)
                            {
                                tempList.Add(thisBlock);
                                continue;
                            }
                        }

                        if (thisBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                        {
                            if (thisBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || thisBlock.hexaObjectAttribute.obstacleLayerType == 0)
                            {
                                tempList.Add(thisBlock);
                                continue;
                            }
                        }

                        if (thisBlock.hexaObjectAttribute.isSpecialBlock)
                        {
                            if (thisBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || thisBlock.hexaObjectAttribute.obstacleLayerType == 0)
                            {
                                tempList.Add(thisBlock);
                            }
                        }
                }
            }
        }
        return tempList;
    }

    /// <summary>
    /// Each movable bunny waits one turn: the first turn only sets isAbleToReady, and every later
    /// turn looks for a route and plays the out animation on this block and the in animation on the
    /// target. When no route exists, the bunny stays where it is.
    /// </summary>
    void CheckBunnyMove()
	{
		
		if (BunnyObjects.Count > 0)
		{
			
			for (int i = 0; i < BunnyObjects.Count; i++)
			{
				
				if (BunnyObjects[i].GetComponent<Jandi_Block>().isAbleMoveBunny)
				{
					
					if (!BunnyObjects[i].GetComponent<Jandi_Block>().isAbleToReady)
					{
						BunnyObjects[i].GetComponent<Jandi_Block>().isAbleToReady = true;
						
					}
					else {
						
						HexaObject tempBlock = FindBunnyRoute(BunnyObjects[i]);
						
						if(tempBlock != null)
						{
							// The turn is flagged as checking before the animations run, so other
							// code can tell a bunny move is in progress.
							GameGlobalData.isCheckingTurn = true;
							BunnyObjects[i].GetComponent<Jandi_Block>().ShowBunnyOutAnimation();
							tempBlock.GetComponent<Jandi_Block>().ShowBunnyInAnimation();
						}
						else {
							UnityEngine.Debug.Log("no route!");
						}
					}
				}
			}
		}
		
	}

    

    /// <summary>
    /// Looks in all six directions for grass (Jandi_1 to Jandi_5) cells one and two steps away in a
    /// straight line. Fences block a step when the leaving tile has the side fence or the entering
    /// tile has the opposite one, index i against (i + 3) mod 6. Cells already holding a bunny are
    /// not targets, but the search still passes over them to the second step. Returns null when
    /// there is no one-step target.
    /// </summary>
    private HexaObject FindBunnyRoute(HexaObject block)
    {
        HexaObject returnBlock = null;
        List<HexaObject> oneStepTargets = new List<HexaObject>();
        List<HexaObject> twoStepTargets = new List<HexaObject>();

		DataPos pos = null;
		TileObject tempTile = null;
		TileObject NextTile = null;
		
		
		// Top is checked with isFence[0] on the current tile and isFence[3] on the next; the other
		// directions use RightTop 1/4, RightDown 2/5, Down 3/0, LeftDown 4/1 and LeftTop 5/2.
		pos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
		
		tempTile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

		if (pos != null && !tempTile.isFence[0])
		{
			
			HexaObject tempBlock = CreateManager.Instance.SelectBlockData(pos.x, pos.y);

			NextTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
			if (tempBlock != null) {
				
				if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
				{
					
					if (!NextTile.isFence[3])
					{
						
						if (!tempBlock.GetComponent<Jandi_Block>().isBunny)
						{
							
							oneStepTargets.Add(tempBlock);
						}

						// The second step goes on in the same direction from the first grass cell,
						// so the two-step target lies in a straight line with the bunny.
						DataPos pos_1 = ObjectUtils.Instance.GetPositionType(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
						tempTile = CreateManager.Instance.SelectTileData(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
						if (pos_1 != null && !tempTile.isFence[0])
						{
							
							HexaObject tempBlock_1 = CreateManager.Instance.SelectBlockData(pos_1.x, pos_1.y);
							NextTile = CreateManager.Instance.SelectTileData(pos_1.x, pos_1.y);
							if (tempBlock_1 != null)
							{
								
								if (tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
								{
									
									if (!NextTile.isFence[3])
									{
										
										if (!tempBlock_1.GetComponent<Jandi_Block>().isBunny)
										{
											twoStepTargets.Add(tempBlock_1);
										}
										
									}
								}
							}
						}
					}
				}
			}
		}
		

		// RightTop: fence index 1 when leaving, 4 when entering.
		pos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		tempTile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

		if (pos != null && !tempTile.isFence[1])
		{
			
			HexaObject tempBlock = CreateManager.Instance.SelectBlockData(pos.x, pos.y);

			NextTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);

			if (tempBlock != null) {
				
				if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
				{
					
					if (!NextTile.isFence[4])
					{
						
						if (!tempBlock.GetComponent<Jandi_Block>().isBunny)
						{
							
							oneStepTargets.Add(tempBlock);
						}
						DataPos pos_1 = ObjectUtils.Instance.GetPositionType(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
						tempTile = CreateManager.Instance.SelectTileData(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
						if (pos_1 != null && !tempTile.isFence[1])
						{
							
							HexaObject tempBlock_1 = CreateManager.Instance.SelectBlockData(pos_1.x, pos_1.y);
							NextTile = CreateManager.Instance.SelectTileData(pos_1.x, pos_1.y);
							if (tempBlock_1 != null)
							{
								
								if (tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)

								{
									
									
									if (!NextTile.isFence[4])
									{
										
										if (!tempBlock_1.GetComponent<Jandi_Block>().isBunny)
										{
											
											twoStepTargets.Add(tempBlock_1);
										}
										
									}
								}
							}
						}
					}
				}
			}
		}

		// RightDown: fence index 2 when leaving, 5 when entering.
		pos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		tempTile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

		if (pos != null && !tempTile.isFence[2])
		{
			HexaObject tempBlock = CreateManager.Instance.SelectBlockData(pos.x, pos.y);
			NextTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
			if (tempBlock != null) {
				
				if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
				{
					
					if (!NextTile.isFence[5])
					{
						
						if (!tempBlock.GetComponent<Jandi_Block>().isBunny)
						{
							
							oneStepTargets.Add(tempBlock);
						}
						DataPos pos_1 = ObjectUtils.Instance.GetPositionType(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
						tempTile = CreateManager.Instance.SelectTileData(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
						if (pos_1 != null && !tempTile.isFence[2])
						{
							
							HexaObject tempBlock_1 = CreateManager.Instance.SelectBlockData(pos_1.x, pos_1.y);
							NextTile = CreateManager.Instance.SelectTileData(pos_1.x, pos_1.y);
							if (tempBlock_1 != null)
							{
								
								if (tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
								{
									
									if (!NextTile.isFence[5])
									{

										if (!tempBlock_1.GetComponent<Jandi_Block>().isBunny)
										{
											
											twoStepTargets.Add(tempBlock_1);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// Down: fence index 3 when leaving, 0 when entering.
		pos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		tempTile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

		if (pos != null && !tempTile.isFence[3])
		{
			
			HexaObject tempBlock = CreateManager.Instance.SelectBlockData(pos.x, pos.y);
			NextTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
			if (tempBlock != null) {
				
				if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
				{
					if (!NextTile.isFence[0])
					{
						
						if (!tempBlock.GetComponent<Jandi_Block>().isBunny)
						{
							
							oneStepTargets.Add(tempBlock);
						}
						DataPos pos_1 = ObjectUtils.Instance.GetPositionType(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
						tempTile = CreateManager.Instance.SelectTileData(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
						if (pos_1 != null && !tempTile.isFence[3])
						{
							
							HexaObject tempBlock_1 = CreateManager.Instance.SelectBlockData(pos_1.x, pos_1.y);
							NextTile = CreateManager.Instance.SelectTileData(pos_1.x, pos_1.y);
							if (tempBlock_1 != null)
							{
								if (tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
								{
									
									if (!NextTile.isFence[0])
									{
										
										if (!tempBlock_1.GetComponent<Jandi_Block>().isBunny)
										{
											
											twoStepTargets.Add(tempBlock_1);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// LeftDown: fence index 4 when leaving, 1 when entering.
		pos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);

		tempTile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

		if (pos != null && !tempTile.isFence[4])
		{
			HexaObject tempBlock = CreateManager.Instance.SelectBlockData(pos.x, pos.y);
			NextTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
			if (tempBlock != null) {
				
				if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
				{
					
					if (!NextTile.isFence[1])
					{
						
						if (!tempBlock.GetComponent<Jandi_Block>().isBunny)
						{
							
							oneStepTargets.Add(tempBlock);
						}
						DataPos pos_1 = ObjectUtils.Instance.GetPositionType(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
						tempTile = CreateManager.Instance.SelectTileData(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
						if (pos_1 != null && !tempTile.isFence[4])
						{
							
							HexaObject tempBlock_1 = CreateManager.Instance.SelectBlockData(pos_1.x, pos_1.y);
							NextTile = CreateManager.Instance.SelectTileData(pos_1.x, pos_1.y);
							if (tempBlock_1 != null)
							{
								
								if (tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
								{
									
									if (!NextTile.isFence[1])
									{
										
										if (!tempBlock_1.GetComponent<Jandi_Block>().isBunny)
										{
											
											twoStepTargets.Add(tempBlock_1);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// LeftTop: fence index 5 when leaving, 2 when entering.
		pos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);

		tempTile = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

		if (pos != null && !tempTile.isFence[5])
		{
			HexaObject tempBlock = CreateManager.Instance.SelectBlockData(pos.x, pos.y);
			NextTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
			if (tempBlock != null) {
				
				if (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
					|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
				{
					
					if (!NextTile.isFence[2])
					{
						
						if (!tempBlock.GetComponent<Jandi_Block>().isBunny)
						{
							
							oneStepTargets.Add(tempBlock);
						}
						
						DataPos pos_1 = ObjectUtils.Instance.GetPositionType(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
						tempTile = CreateManager.Instance.SelectTileData(tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
						if (pos_1 != null && !tempTile.isFence[5])
						{
							
							HexaObject tempBlock_1 = CreateManager.Instance.SelectBlockData(pos_1.x, pos_1.y);
							NextTile = CreateManager.Instance.SelectTileData(pos_1.x, pos_1.y);

							if (tempBlock_1 != null)
							{
								if (tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
									|| tempBlock_1.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
								{
									
									if (!NextTile.isFence[2])
									{
										
										if (!tempBlock_1.GetComponent<Jandi_Block>().isBunny)
										{
											
											twoStepTargets.Add(tempBlock_1);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// With both kinds of target, a 0 to 99 roll below bunnyOneMoveProba picks the one-step
		// list and any other roll picks the two-step list; with only one-step targets, the
		// one-step list is used directly.
		if (oneStepTargets.Count > 0)
        {

			List<HexaObject> tempTargetList = new List<HexaObject>();

			if (twoStepTargets.Count > 0)
			{
				int oneStepRoll = UnityEngine.Random.Range(0, 100);

				if (oneStepRoll < bunnyOneMoveProba)
				{
					
					// Keeps only the targets with the highest jandiIndex, ties included: for
					// indices 2, 3, 3, 1 the list becomes [3] after the second, [3, 3] after the
					// third, and ignores the 1.
					for (int j = 0; j < oneStepTargets.Count; j++)
					{
						if (tempTargetList.Count == 0)
						{
							tempTargetList.Add(oneStepTargets[j]);
							
						}
						else if (tempTargetList[tempTargetList.Count - 1].GetComponent<Jandi_Block>().jandiIndex == oneStepTargets[j].GetComponent<Jandi_Block>().jandiIndex)
						{
							
							tempTargetList.Add(oneStepTargets[j]);
						}
						else if (tempTargetList[tempTargetList.Count - 1].GetComponent<Jandi_Block>().jandiIndex < oneStepTargets[j].GetComponent<Jandi_Block>().jandiIndex)
						{
							tempTargetList.Clear();
							tempTargetList.Add(oneStepTargets[j]);
						}

                        
                    }
				}
				else {
					
					for (int j = 0; j < twoStepTargets.Count; j++)
					{
						if (tempTargetList.Count == 0)
						{
							tempTargetList.Add(twoStepTargets[j]);
							
						}
						else if (tempTargetList[tempTargetList.Count - 1].GetComponent<Jandi_Block>().jandiIndex == twoStepTargets[j].GetComponent<Jandi_Block>().jandiIndex)
						{
							
							tempTargetList.Add(twoStepTargets[j]);
						}
						else if (tempTargetList[tempTargetList.Count - 1].GetComponent<Jandi_Block>().jandiIndex < twoStepTargets[j].GetComponent<Jandi_Block>().jandiIndex)
						{
							tempTargetList.Clear();
							tempTargetList.Add(twoStepTargets[j]);
						}


                    }
				}
			}
			else {
				for (int j = 0; j < oneStepTargets.Count; j++)
				{
					if (tempTargetList.Count == 0)
					{
						tempTargetList.Add(oneStepTargets[j]);
						
					}
					else if (tempTargetList[tempTargetList.Count - 1].GetComponent<Jandi_Block>().jandiIndex == oneStepTargets[j].GetComponent<Jandi_Block>().jandiIndex)
					{
						
						tempTargetList.Add(oneStepTargets[j]);
					}
					else if (tempTargetList[tempTargetList.Count - 1].GetComponent<Jandi_Block>().jandiIndex < oneStepTargets[j].GetComponent<Jandi_Block>().jandiIndex)
					{
						tempTargetList.Clear();
						tempTargetList.Add(oneStepTargets[j]);
					}


                }
			}
			// Picks uniformly among the targets tied at the highest jandiIndex.
			returnBlock = tempTargetList[UnityEngine.Random.Range(0, tempTargetList.Count)];
        }
        // When no one-step target was found, this is null even if two-step targets exist, which
        // can happen when the neighbour already holds a bunny.
        return returnBlock;
    }

    /// <summary>
    /// Reads GameGlobalData.bunny_move_probability as '_' separated "key:value" pairs: "1:70_2:30"
    /// sets bunnyOneMoveProba 70 and bunnyTwoMoveProba 30. Other keys are ignored, and int.Parse
    /// throws on a non-numeric value.
    /// </summary>
    void ParseBunnyMoveAblity()
    {
        string[] splitBunnyData = GameGlobalData.bunny_move_probability.Split(SEPARATOR_OF_BUNNY, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string bunnyData in splitBunnyData)
        {
            string[] splitProba = bunnyData.Split(SEPARATOR_WITH_DROPBLOCKS, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < splitProba.Length; i++)
            {
                if (splitProba[0] == "1")
                {
                    bunnyOneMoveProba = int.Parse(splitProba[1]);
                }
                else if (splitProba[0] == "2")
                {
                    bunnyTwoMoveProba = int.Parse(splitProba[1]);
                }
            }
        }
    }

    /// <summary>
    /// Reads ',' separated "key:value" pairs and sets the rate for keys 1 to 6; a pair that does
    /// not split into exactly two parts is skipped, and an unknown key changes nothing.
    /// </summary>
    void ParseOptionData(string str)
	{
		string[] splitDropBlocks = str.Split(SEPARATOR_OF_DROPBLOCKTYPE, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string splitDropBlock in splitDropBlocks)
		{
			string[] splitBlockType = splitDropBlock.Split(SEPARATOR_WITH_DROPBLOCKS, System.StringSplitOptions.RemoveEmptyEntries);

			if (splitBlockType.Length == 2)
			{
				if (splitBlockType[0] == "1")
				{

					jackRate = int.Parse(splitBlockType[1]);
				}

				if (splitBlockType[0] == "2")
				{

					poRate = int.Parse(splitBlockType[1]);
				}
				if (splitBlockType[0] == "3")
				{

					topRate = int.Parse(splitBlockType[1]);
				}

				if (splitBlockType[0] == "4")
				{

					sandRate = int.Parse(splitBlockType[1]);
				}

				if (splitBlockType[0] == "5")
				{

					legoRate = int.Parse(splitBlockType[1]);
				}

				if (splitBlockType[0] == "6")
				{

					tickRate = int.Parse(splitBlockType[1]);
				}
			}
		}
	}
    
    /// <summary>
    /// Format "level:c1,c2,c3": "30:3,6,9" sets finaleLevel 30 and, while NowPlayLevel is 30 or
    /// lower, counts 3, 6 and 9. Above level 30 the counts go back to 5, 10 and 15. The string must
    /// have a ':' and at least three counts, or indexing throws.
    /// </summary>
    void ParseOptionData_finale(string str)
	{
		string[] splitDropBlocks = str.Split(SEPARATOR_WITH_DROPBLOCKS, System.StringSplitOptions.RemoveEmptyEntries);

		finaleLevel = int.Parse(splitDropBlocks[0]);

		string[] splitCounts = splitDropBlocks[1].Split(SEPARATOR_OF_DROPBLOCKTYPE, System.StringSplitOptions.RemoveEmptyEntries);

		if(GameGlobalData.NowPlayLevel <= finaleLevel)
		{
			finaleCount1 = int.Parse(splitCounts[0]);
			finaleCount2 = int.Parse(splitCounts[1]);
			finaleCount3 = int.Parse(splitCounts[2]);
		}
		else {
			finaleCount1 = 5;
			finaleCount2 = 10;
			finaleCount3 = 15;
		}
	}

	/// <summary>
	/// Works only while a popup is displayed. From the continue popup or the in-game item shop (and
	/// never while that popup is tweening), it plays the click sound, closes the popup, adds that
	/// popup's state back with POPUP_DEFINE.Add and then adds the coin shop with CoinShopLocation
	/// 0.
	/// </summary>
	public void OnPressCoinButton() {
		if (POPUP_DEFINE.IsDisplayed())
		{
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_CONTINUE)
			{
				// A press during the popup's tween is dropped, so close and open cannot overlap.
				if (PopupSingleton<ComtinuePopup>.Instance.isTween)
				{
					return;
				}
				AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);
				PopupSingleton<ComtinuePopup>.Instance.Close2();
				POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_CONTINUE);
				GameGlobalData.CoinShopLocation = 0;
				POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_COINSHOP);
			}
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
			{
			}
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_INGAMEITEMSHOP)
			{
				if (PopupSingleton<ItemShopPopup>.Instance.isTween)
				{
					return;
				}
				AudioManager.PlayEffect(SoundCommon.BUTTON_CLICK);
				PopupSingleton<ItemShopPopup>.Instance.Close();
				POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_INGAMEITEMSHOP);
				GameGlobalData.CoinShopLocation = 0;
				POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_COINSHOP);
			}
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LIFESHOP)
			{
			}
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_QUESTCONINUE)
			{
			}
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_ITEMRECOMMEND)
			{

			}
		}
		if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_COINSHOP)
		{
		}
	}

	public void OnPressLifeButton() {
		if (POPUP_DEFINE.IsDisplayed())
		{
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_LEVELINFO)
			{
			}
			if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.POPUP_ITEMRECOMMEND)
			{

			}
		}
	}

	/// <summary>
	/// With isActive, items of type 2, 4 or 5, type 3 and type 15 each lift their own set of cells
	/// to z -500 and mark their tiles with SetItemTile; that z value is what UseItemOnBlock checks
	/// before accepting a tap. With isActive false, every block goes back to z 0, every tile is
	/// reset and the fake blocks are removed.
	/// </summary>
	public void SetItemUse(bool isActive,int type)
	{
		if(isActive)
		{
			// Raised first so that the next initGames pass treats the turn as an item turn and
			// skips the bunny move.
			GameGlobalData.isCheckItemTurn = true;
			if(type == 2 || type == 4 || type == 5)
			{
				for(int y = 0; y <CreateManager.Instance.maxPositionY+1; y++)
				{
					for(int x = 0; x < 5; x++)
					{
						HexaObject tempBlock = CreateManager.Instance.SelectBlockData(x,y);
						if(tempBlock != null)
						{
							// For types 2, 4 and 5: any removable block, plus non-removable blocks
							// with no obstacle type or with a Pierrot, TopSpin, Cushion or
							// BubbleFish obstacle.
							if(tempBlock.hexaObjectAttribute.isRemoveAble)
							{
								tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
								
								TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
								if(tempTile != null)
								{
									tempTile.SetItemTile();
								}
								
							}
							else {
								if(tempBlock.hexaObjectAttribute.obstacleType == 0)
								{
									tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
									
									TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
									if(tempTile != null)
									{
										tempTile.SetItemTile();
									}
									
								}
								else if(tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot
											||tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin
											||tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion
											||tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_L
											||tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_R)
								{
									tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
									
									TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
									if(tempTile != null)
									{
										tempTile.SetItemTile();
									}
									
								}
							}
						}
						if(tempBlock != null)
						{
							// A block carrying a tick, pack, bubble or grass layer is lifted
							// whatever the checks above decided.
							if(tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
								|| tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
							{
								tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
								
								TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
								if(tempTile != null)
								{
									tempTile.SetItemTile();
								}
								
							}
						}
						// An empty paper tile that is not a colour tile gets a fake block so it
						// can be targeted; setting the item off removes these through
						// DeleteFakeBlocks.
						if(tempBlock == null)
						{
							TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
							if(tempTile != null)
							{
								if(tempTile.isPaperTile && !tempTile.isColorTile)
								{
									CreateManager.Instance.MakeFakeBlock(x,y);
									tempTile.SetItemTile();
								}
							}
						}
					}
				}
			}

		// Type 3 lifts only blocks with no layer or a Bubble layer that are removable or are
		// TopSpin or Cushion obstacles.
		if(type == 3)
			{
				for(int y = 0; y <CreateManager.Instance.maxPositionY+1; y++)
				{
					for(int x = 0; x < 5; x++)
					{
						HexaObject tempBlock = CreateManager.Instance.SelectBlockData(x,y);
						if(tempBlock != null)
						{

							if(tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble || tempBlock.hexaObjectAttribute.obstacleLayerType == 0)
							{
								if(tempBlock.hexaObjectAttribute.isRemoveAble)
								{
									tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
									
									TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
									if(tempTile != null)
									{
										tempTile.SetItemTile();
									}
									
								}
								else {
                                    if(tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin
											||tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
									{
										tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
										
										TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
										if(tempTile != null)
										{
											tempTile.SetItemTile();
										}
										
									}
								}
							}
						}
						
					}
				}
			}

			// Type 15 lifts removable, layer-free blocks that stand on paper tiles, and fills
			// empty paper tiles with fake blocks; colour paper tiles are included here, unlike
			// types 2, 4 and 5.
			if(type == 15)
			{
				for(int y = 0; y <CreateManager.Instance.maxPositionY+1; y++)
				{
					for(int x = 0; x < 5; x++)
					{
						HexaObject tempBlock = CreateManager.Instance.SelectBlockData(x,y);
						if(tempBlock != null)
						{
							if(tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempBlock.hexaObjectAttribute.obstacleLayerType == 0)
							{
								if(tempBlock.hexaObjectAttribute.isRemoveAble)
								{
									TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
									if(tempTile != null)
									{
										if(tempTile.isPaperTile)
										{
											tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,-500);
											
											tempTile.SetItemTile();
										}
									}
									
								}
								
							}
						}
						else {
							if(tempBlock == null)
							{
								TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
								if(tempTile != null)
								{
									if(tempTile.isPaperTile)
									{
										CreateManager.Instance.MakeFakeBlock(x,y);
										tempTile.SetItemTile();
									}
								}
							}
						}
						
					}
				}
			}
		}
		else {
			// Every cell is restored, lifted or not, so no block keeps z -500 and no tile keeps
			// its item mark.
			for(int y = 0; y <CreateManager.Instance.maxPositionY+1; y++)
			{
				for(int x = 0; x < 5; x++)
				{
					
					HexaObject tempBlock = CreateManager.Instance.SelectBlockData(x,y);
					if(tempBlock != null)
					{
						tempBlock.gameObject.transform.localPosition = new Vector3(tempBlock.gameObject.transform.localPosition.x,tempBlock.gameObject.transform.localPosition.y,0);
						
						TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
						if(tempTile != null)
						{
							tempTile.initItemTile();
						}
					}
					else {
						if(tempBlock == null)
						{
							TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
							if(tempTile != null)
							{
								tempTile.initItemTile();
							}
						}
					}
				}
			}
			CreateManager.Instance.DeleteFakeBlocks();
		}
	}

	/// <summary>
	/// A tap on a block lifted by SetItemUse spends one of the armed booster and ends its use: the
	/// sand shovel swaps the block with the lifted dst, the others send it down the destroy path.
	/// isCheckItemTurn stays set so this turn skips the bunny move.
	/// </summary>
	public void UseItemOnBlock(HexaObject block, HexaObject dst = null)
	{
		// Short local names for the two data managers read below.
		GlobalDataManager g = Singleton<GlobalDataManager>.Instance;
		LocalDataManager l = Singleton<LocalDataManager>.Instance;
		// Since && binds tighter than ||, this returns when the tapped block is not lifted, or
		// when the sand shovel is armed and dst is missing or not lifted; no item is spent in
		// either case.
		if (block.transform.localPosition.z != -500 || g.isSapButton && (dst == null || dst.transform.localPosition.z != -500))
			return;
		bool isSap = g.isSapButton;
		// Only the first armed flag in the order shovel, punch gun, dart, net gun, scissors is
		// charged, one unit each.
		if (isSap)
			l.SetMySandShovel(-1);
		else if (g.isPunchGunButton)
			l.SetMyPunchGun(-1);
		else if (g.isDartButton)
			l.SetMyDart(-1);
		else if (g.isNetButton)
			l.SetMyNetgun(-1);
		else if (g.isScssorsButton)
			l.SetMyScissor(-1);
		Singleton<ItemUsePopup>.Instance.Close();
		GameGlobalData.isCheckItemTurn = true;
		if (isSap)
		{
			// Sap_Start is published before the swap so that listeners see the shovel turn begin
			// before the blocks move.
			TimelineManager.Instance.SetEventType(TimelineManager.EventType.Sap_Start);
			MoveManager.Instance.SwapBlockForSap(block, dst);
		}
		else
			DestroyManager.Instance.DestoryBlocks_re(new List<HexaObject> { block });
	}

    public void ReTryTBoxResult()
	{

	}

	/// <summary>
	/// Stops all audio, waits 0.7 s, then plays the out-of-moves sound and opens the continue
	/// popup.
	/// </summary>
	IEnumerator ShowContinuePopup()
	{
		AudioManager.StopAll();

		yield return new WaitForSeconds(0.7f);
		AudioManager.PlayEffect(SoundCommon.INGAME_OUTFOMOVE);
		PopupSingleton<ComtinuePopup>.Instance.ShowPopup();
	}

	void StartCallbakc()
	{

	}

	/// <summary>
	/// After 0.5 s the time scale goes back to 1 and the skip button is hidden, then the clear
	/// popup opens with its music. The only case that opens no popup: the level is the user's
	/// frontier level and the "skip_success_popup_level" option is at least game_level.
	/// </summary>
	IEnumerator ShowClearPopup()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		UIManager.Instance.HideSkipButton();

		if(Singleton<NetworkManager>.Instance.userInfo.game_level == GameGlobalData.NowPlayLevel)
		{
			if(Singleton<NetworkManager>.Instance.gameOptionList != null)
			{
				if(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item=> Item.option_id =="skip_success_popup_level")!=null)
				{
					// With an option value of 10, clearing frontier level 8 shows no popup and
					// level 12 shows it; replayed levels show it in every case; int.Parse throws
					// on a non-numeric value.
					if(Singleton<NetworkManager>.Instance.userInfo.game_level <= int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item=> Item.option_id =="skip_success_popup_level").option_value))
					{

					}
					else {
                        AudioManager.StopAll();
                        AudioManager.PlayBGM(SoundCommon.INGAME_CLEAR_POPUP);
						PopupSingleton<LevelClearPopup>.Instance.ShowPopup();
					}
				}
				else {
                    AudioManager.StopAll();
                    AudioManager.PlayBGM(SoundCommon.INGAME_CLEAR_POPUP);
					PopupSingleton<LevelClearPopup>.Instance.ShowPopup();
				}
			}
			else {
                AudioManager.StopAll();
                AudioManager.PlayBGM(SoundCommon.INGAME_CLEAR_POPUP);
                PopupSingleton<LevelClearPopup>.Instance.ShowPopup();
			}
		}
		else {
            AudioManager.StopAll();
            AudioManager.PlayBGM(SoundCommon.INGAME_CLEAR_POPUP);
            PopupSingleton<LevelClearPopup>.Instance.ShowPopup();
		}
	}

	/// <summary>
	/// The shuffle text slides in from x -1000 to 0 over 0.3 s, holds until 1 s, slides out to x
	/// 1000 over 0.3 s and is hidden at 1.3 s, when the fail popup and its music start.
	/// </summary>
	IEnumerator ShowNoMoreMatch()
	{
		ShuffleManager.Instance.ShuffleText.SetActive(true);
		ShuffleManager.Instance.ShuffleText.transform.localPosition = new Vector3(-1000,0,0);

		ShuffleManager.Instance.ShuffleText.transform.DOLocalMoveX(0, 0.3f).SetEase(Ease.InCirc);

		yield return new WaitForSeconds(1f);

		ShuffleManager.Instance.ShuffleText.transform.DOLocalMoveX(1000, 0.3f).SetEase(Ease.OutCirc);

		yield return new WaitForSeconds(0.3f);

		ShuffleManager.Instance.ShuffleText.SetActive(false);

        AudioManager.StopAll();
        AudioManager.PlayBGM(SoundCommon.INGAME_FAIL_POPUP);
        PopupSingleton<LevelFailPopup>.Instance.ShowPopup();
    }

    /// <summary>
    /// Zooms the board to 1.1 or back to 1. Blocks and tiles follow only while no sub-level has
    /// been shown; after MoveLevel only the three effect layers are scaled.
    /// </summary>
    public void SetScale(bool isScale)
    {
        if(isScale)
        {
            if(showedSubLevelCount == 0)
            {
                BlocksObject.transform.localScale = new Vector3(1.1f,1.1f,1);
                TilesObject.transform.localScale = new Vector3(1.1f,1.1f,1);
                EffectObject1.transform.localScale = new Vector3(1.1f,1.1f,1);
                EffectObject2.transform.localScale = new Vector3(1.1f,1.1f,1);
                EffectObject3.transform.localScale = new Vector3(1.1f,1.1f,1);
            }
            else {
                
                EffectObject1.transform.localScale = new Vector3(1.1f,1.1f,1);
                EffectObject2.transform.localScale = new Vector3(1.1f,1.1f,1);
                EffectObject3.transform.localScale = new Vector3(1.1f,1.1f,1);
            }
        }
        else {
            if(showedSubLevelCount == 0)
            {

            BlocksObject.transform.localScale = new Vector3(1f,1f,1);
            TilesObject.transform.localScale = new Vector3(1f,1f,1);
            EffectObject1.transform.localScale = new Vector3(1f,1f,1);
            EffectObject2.transform.localScale = new Vector3(1f,1f,1);
            EffectObject3.transform.localScale = new Vector3(1f,1f,1);
            }
            else {
                
                EffectObject1.transform.localScale = new Vector3(1f,1f,1);
                EffectObject2.transform.localScale = new Vector3(1f,1f,1);
                EffectObject3.transform.localScale = new Vector3(1f,1f,1);
            }
        }
    }
    void ShowSuccessSlide()
	{

	}

	void ShowFinale()
	{

		SlideManager.Instance.ShowFinaleEffect();
	}

	public void ShowFinaleReal()
	{
		// Started by name, so it can also be stopped by name with StopCoroutine.
		StartCoroutine("FinaleRoutine");
	}

	/// <summary>
	/// The cannon finale turns each remaining move into a shot at a shuffled Normal block, which
	/// becomes a Stripe1 block worth 3000; moves beyond the block count score 3000 each with no
	/// shot. The marked blocks are destroyed together after the cannon leaves, or initGames runs if
	/// nothing was marked.
	/// </summary>
	IEnumerator FinaleRoutine()
	{

		// The block blocker goes up at the start, and this routine never lowers it.
		DestroyManager.Instance.BlockBlocker.SetActive(true);
		List<HexaObject> normalBlock = GetSortedNormal();
		
		
		
		if (normalBlock.Count > 0)
		{
			shuffleNormal(normalBlock);
		}


		// The move count is taken before the loop because MoveCount lowers moveCount during the
		// shots; the remaining count is also saved to GameGlobalData.
		int tmpCount = MoveManager.Instance.moveCount;
		GameGlobalData.remainMoveCount = MoveManager.Instance.moveCount;

		
		List<HexaObject> _matchList = new List<HexaObject>();
		
		float delayShot = 0.45f;

		Vector3 tempLineFxLocalPos = ObjectUtils.Instance.GetPosFX(2,-4,0);

		
		animatorCannon.SetTrigger("MoveIn");
		// The cannon must reach its IDLE_SHOOT state before the first shot; the routine checks
		// each frame until it does.
		while(!animatorCannon.GetCurrentAnimatorStateInfo(0).IsName("IDLE_SHOOT"))
		{
			yield return null;
		}
		
		for (int i = 0; i < tmpCount; i++)
		{
			
			AudioManager.PlayEffect(SoundCommon.FINALE_MOVE_COUNT);
			
			// The shot time shrinks by 0.09 s per move from 0.45: 0.36, 0.27, 0.18, then the 0.1
			// floor from the fourth shot on.
			delayShot -= 0.09f;

			if (delayShot < 0.1f)
			{
				delayShot = 0.1f;
			}

			// Once the blocks run out, each leftover move scores 3000 and is used up immediately.
			if (i >= normalBlock.Count)
			{
				ScoreManager.Instance.AddScore(3000, null);
				MoveManager.Instance.MoveCount();
				
			}
			else
			{
				
				HexaObject tmpBlock = normalBlock[i];

				HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Stripe1;

				Transform tempLineFX = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ClrearBonus");
				tempLineFX.position = cannonPivot.position;
				
				Vector3 tempFXPos = ObjectUtils.Instance.GetPosFX(tmpBlock.hexaObjectAttribute.x, tmpBlock.hexaObjectAttribute.y, 0);
				// Animator speed scales inversely with shot time: 0.1 / 0.36 gives about 0.28 for
				// the first shot and 1.0 at the floor.
				float tempAnimatorSpeed = 0.1f/delayShot;
				animatorCannon.speed = tempAnimatorSpeed;
				animatorCannon.SetTrigger("Shoot");
				// The move is spent, the block is changed and the block is recorded only when the
				// projectile arrives, so the score and move counter step in time with each hit.
				tempLineFX.DOLocalMove(tempFXPos,delayShot).OnComplete(()=>
				{
					
					MoveManager.Instance.MoveCount();

					// ChangeBlock returns the block that now occupies the cell, and that returned
					// object is what gets recorded and scored.
					tmpBlock = ObjectUtils.Instance.ChangeBlock(tmpBlock, blockType);
					
					_matchList.Add(tmpBlock);

					ScoreManager.Instance.AddScore(3000, tmpBlock);
				});
				
				// The projectile goes back to the pool after 0.7 s, if nothing has despawned it
				// already.
				Observable.Timer(TimeSpan.FromSeconds(0.7f)).Subscribe(_ =>
				{
					if(tempLineFX != null && PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(tempLineFX))
					 {
						 PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Despawn(tempLineFX);
					 }
				});
				
			}

			// Each step waits the shot time plus 0.1 s (0.46 s for the first), or 0.125 s at the
			// floor, which is longer than the tween, so shot i has landed before the check below.
			float waitTime = delayShot+0.1f;
			if(delayShot == 0.1f)
			{
				waitTime = 0.125f;
			}
			yield return new WaitForSeconds(waitTime);
			// _matchList fills in shot order, so entry i is the block hit by shot i; it is marked
			// for deletion once it has landed.
			if (i < _matchList.Count)
			{
				_matchList[i].SetDeleteBlock();
			}
		}
		

		// The cannon must be back in IDLE before the board resolves.
		animatorCannon.SetTrigger("MoveOut");
		while(!animatorCannon.GetCurrentAnimatorStateInfo(0).IsName("IDLE"))
		{
			yield return null;
		}
		

		if (_matchList.Count > 0)
		{
			HintManager.Instance.ResetHintList();

			DestroyManager.Instance.DestoryBlocks_re(_matchList);
			
		}
		else {
			GameManager.Instance.initGames();
			
		}
	}

	/// <summary>
	/// In-place Fisher–Yates shuffle: position i swaps with a random index from i to the end, so
	/// every order is equally likely.
	/// </summary>
	private void shuffleNormal(List<HexaObject> _list)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			HexaObject temp = _list[i];
			int randomIndex = UnityEngine.Random.Range(i, _list.Count);
			_list[i] = _list[randomIndex];
			_list[randomIndex] = temp;
		}
	}

	/// <summary>
	/// Collects removable, layer-free Normal blocks row by row, y first and then x from 0 to 4.
	/// </summary>
	List<HexaObject> GetSortedNormal()
	{
		List<HexaObject> _list = new List<HexaObject>();
		for(int y = 0 ; y < CreateManager.Instance.maxPositionY+1; y++)
		{
			for(int x = 0 ; x < 5; x++)
			{
				HexaObject tempObj = CreateManager.Instance.SelectBlockData(x,y);
				if (tempObj != null )
				{	
					if(tempObj.hexaObjectAttribute.isRemoveAble)
					{
						if(tempObj.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempObj.hexaObjectAttribute.obstacleLayerType == 0)
						{
							if(tempObj.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
							{
								_list.Add(tempObj);
							}
						}
					}
				}
			}
		}
		return _list;
	}

	public void GameSuccessClose()
	{
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
	}

	void CheckHint()
	{
		
	}

	void InsertGameData()
	{
		
	}

	/// <summary>
	/// Meant to be called every frame: while a jack goal exists and the game is waiting for input
	/// with no item, tutorial or popup active, idle time builds up, and after 4.2 s one random jack
	/// plays its idle animation. The hint then stays off until resetJackIdle.
	/// </summary>
	public void ShowJackIdle()
	{
		if (GoalManager.Instance.hasJackCollect)
		{
			if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY) {
				if (isShow) {
					if (TimelineManager.Instance.currentEventTypeRxProp.Value == TimelineManager.EventType.ReadyInput) {
						if (!GameGlobalData.isUseInGameItem)
						{
							if (!GameGlobalData.isTutorial)
							{
								if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.PopupState.None)
								{
									HINT_TIME += Time.deltaTime;
									
									if (HINT_TIME > 4.2f)
									{
										// With a null jack list the timer keeps running and the
										// gate stays open, so the hint is checked again every
										// frame.
										if (JackBlockList != null)
										{
											isShow = false;
											if (JackBlockList.Count > 0)
											{
												JackBlockList[UnityEngine.Random.Range(0, JackBlockList.Count)].GetComponent<PierotBlock>().ShowIDleAni();
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same scheme as the jack hint for pogo levels: after 5 s of idle input the road effect plays,
	/// and ShowLoadEffect reopens the gate when it ends, so the hint repeats for as long as the
	/// player stays idle.
	/// </summary>
	public void ShowBallRoadFX()
	{
		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
		{
			if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY) {
				if (isShowPogo) {
					if (TimelineManager.Instance.currentEventTypeRxProp.Value == TimelineManager.EventType.ReadyInput) {
						if (!GameGlobalData.isUseInGameItem)
						{
							if (!GameGlobalData.isTutorial)
							{
								if (POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.PopupState.None)
								{
									HINT_TIME_POGO += Time.deltaTime;
									
									if (HINT_TIME_POGO > 5.0f)
									{
										isShowPogo = false;
										ShowPogoLoad();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the jack idle timer back to 0 and reopens the hint.
	/// </summary>
	public void resetJackIdle()
	{
		HINT_TIME = 0;
		isShow = true;
	}

	public void resetPogoFX()
	{
		HINT_TIME_POGO = 0;
		isShowPogo = true;
	}

	/// <summary>
	/// True while the clear banner is on screen; SuccessProcess returns without starting the finale
	/// during that time.
	/// </summary>
	bool isLevelClear = false;

	/// <summary>
	/// The banner drops in and grows from 0.6 s, holds until 2.2 s, leaves over 0.3 s and is hidden
	/// at 3.0 s, with the block blocker up the whole time. Then either the level is counted past or
	/// initGames is called, and initGames re-enters SuccessProcess while the mission stays met.
	/// </summary>
	IEnumerator ShowLevelClearText()
	{
		yield return new WaitForSeconds(0.6f);

		AudioManager.PlayEffect(SoundCommon.LEVEL_CLEAR);

		DestroyManager.Instance.BlockBlocker.SetActive(true);
		
		levelClearObject.SetActive(true);
		isLevelClear = true;
		levelClearObject.transform.localPosition = new Vector3(0,1000,0);
		levelClearObject.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		levelClearObject.transform.DOLocalMoveY(0,1f).SetEase(Ease.OutQuart);
		levelClearObject.transform.DOScale(Vector3.one,0.9f).SetEase(Ease.OutQuad);
		yield return new WaitForSeconds(1.6f);
		levelClearObject.transform.DOLocalMoveY(-1000,0.3f).SetEase(Ease.OutQuart);
		yield return new WaitForSeconds(0.8f);
		levelClearObject.SetActive(false);

		DestroyManager.Instance.BlockBlocker.SetActive(false);
		isLevelClear = false;
		// On the user's frontier level, when the "skip_finale_level" option is at least
		// game_level, the finale is skipped through ClearSkipFinaleLevels and initGames is not
		// called; in every other case initGames resumes the success path.
		if(Singleton<NetworkManager>.Instance.userInfo.game_level == GameGlobalData.NowPlayLevel)
		{
			if(Singleton<NetworkManager>.Instance.gameOptionList != null)
			{
				if(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item=> Item.option_id =="skip_finale_level")!=null)
				{
					if(Singleton<NetworkManager>.Instance.userInfo.game_level <= int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item=> Item.option_id =="skip_finale_level").option_value))
					{
						ClearSkipFinaleLevels();
					}
					else {
						initGames();
					}
				}
				else {
					initGames();
				}
			}
			else {
				initGames();
			}
		}
		else {
			initGames();
		}
	}

    /// <summary>
    /// Moves both the playing level and the user's game_level on by one.
    /// </summary>
    void ClearSkipFinaleLevels()
    {
        GameGlobalData.NowPlayLevel++;
		Singleton<NetworkManager>.Instance.userInfo.game_level++;
    }

    /// <summary>
    /// Moves to sub-level idx. Blocks and background slide left by 10 × (idx + 1) over 1.5 s, the
    /// board dictionaries switch to that sub-level, its server record (gid = level, order = idx +
    /// 2) sets the mode, drops, goals and pockets, and ReadyToStart is published 1.7 s later.
    /// Example: idx 0 slides to x -10 and reads the record with order 2.
    /// </summary>
    IEnumerator MoveLevel(int idx)
	{
		TimelineManager.Instance.SetEventType(TimelineManager.EventType.GameStart);
		
		yield return new WaitForSeconds(0.3f);
		float Delay = 1.5f;
		CreateManager.Instance.Blocks.DOLocalMoveX(-10 * (idx + 1), Delay).SetEase(anim);
		CreateManager.Instance.backgroundTiles.DOLocalMoveX(-10 * (idx + 1), Delay).SetEase(anim);

		// The live dictionaries are replaced by the prepared sub-level ones, which CreateManager
		// built ahead of time.
		GlobalDataManager.Instance.BlockDataList.Clear();
		GlobalDataManager.Instance.TileDataList.Clear();
		GlobalDataManager.Instance.BlockDataList = CreateManager.Instance.subBlockDataList[idx];
		GlobalDataManager.Instance.TileDataList = CreateManager.Instance.subTileDataList[idx];

		List<List<BlockDataObject>> resultBlockAddDataList = null;
		// The extra drop data is parsed only when the sub-level record has some; otherwise
		// dropAddList keeps its previous contents.
		if (Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).block_data_add != string.Empty)
		{
			if (dropAddList != null)
			{
				dropAddList.Clear();
			}
			else {
				dropAddList = new List<List<DropObjectType>>();
			}
			// Nine empty column lists are created first so that index j of the parsed data always
			// has a target.
			for (int i = 0; i < 9; i++)
			{
				dropAddList.Add(new List<DropObjectType>());
			}
			resultBlockAddDataList = DataParsingManager.Instance.ConvertTextToExtraBlockDataObjectList(Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).block_data_add);
			for (int i = 0; i < resultBlockAddDataList.Count; i++)
			{
				for (int j = 0; j < resultBlockAddDataList[i].Count; j++)
				{
					if (resultBlockAddDataList[i][j] != null)
					{
						DropObjectType tempDropObject = new DropObjectType();
						tempDropObject.blockType = (HexaObjectDefine.BlockType)resultBlockAddDataList[i][j].blockType;
						tempDropObject.colorType = (HexaObjectDefine.ColorType)resultBlockAddDataList[i][j].colorType;
						tempDropObject.obstacleType = (HexaObjectDefine.ObstacleType)resultBlockAddDataList[i][j].obstacleType;
						tempDropObject.modeIndex = resultBlockAddDataList[i][j].modeIndex;

						dropAddList[j].Add(tempDropObject);
					}
				}
			}
			
		}

		GameGlobalData.GAME_MODE = Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).game_mode;

		GlobalDataManager.Instance.isStartDropBlock = Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).is_drop;

		// The jack list and colour pools are reset just as in GameStart, because SettingDropRate
		// only appends to dropAbleColor and randomColorList.
		if (JackBlockList == null)
		{
			JackBlockList = new List<HexaObject>();
		}
		else {
			JackBlockList.Clear();
		}

		if (GameGlobalData.dropAbleColor == null)
		{
			GameGlobalData.dropAbleColor = new List<List<int>>();
		}
		else {
			GameGlobalData.dropAbleColor.Clear();
		}
		if (GameGlobalData.randomColorList == null)
		{
			GameGlobalData.randomColorList = new List<HexaObjectDefine.ColorType>();
		}
		else {
			GameGlobalData.randomColorList.Clear();
		}

		CreateManager.Instance.ResetMakeBlockPosition();
		CreateManager.Instance.ReMakeDropPosition(DataParsingManager.Instance.ConvertTextToTileDataObjectList(Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).tile_data));

		// A missing collect string becomes an empty goal list, so GoalManager.Init always receives
		// a list.
		GameGlobalData.collectList = DataParsingManager.Instance.ConvertCollectObjectString(Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).collect_data);

		if (GameGlobalData.collectList == null)
		{

			GameGlobalData.collectList = new List<CollectObject>();

		}
		GoalManager.Instance.Init(GameGlobalData.collectList);
		

		poketIndex = 0;
		SettingMode();
		// Drop rates must be set before SettingDoNotMatch, which draws colours from the
		// randomColorList built here.
		SettingDropRate(Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).drop_rate);
		SettingDoNotMatch();

		CreateManager.Instance.ResetMakeBlockPosition();
		CreateManager.Instance.ReMakeDropPosition(DataParsingManager.Instance.ConvertTextToTileDataObjectList(Singleton<NetworkManager>.Instance.subLevelInfo.Find(Item => Item.gid == GameGlobalData.NowPlayLevel && Item.order == idx + 2).tile_data));

        HintManager.Instance.isShowFirstFastHintLevel = false;
		yield return new WaitForSeconds(1.7f);

		// Through Awake's subscription, this event runs initGames for the new sub-level.
		TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyToStart);
	}

	/// <summary>
	/// Clears the goal counter texts of the goal panel that is active for the current mode and goal
	/// count: panel 1 or 2 in tile mode with no goals, panel 3 or 2 with one goal, and so on.
	/// </summary>
	private void CheckAllCol()
	{
		bool isText = false;


		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE)
		{
			if (GameGlobalData.collectList == null)
			{
				if (GoalManager.Instance.Collect_1.activeSelf)
				{
					if (GoalManager.Instance.colT1.text == string.Empty)
					{

					}
					else {

						GoalManager.Instance.colT1.text = string.Empty;
					}
				}
				else if (GoalManager.Instance.Collect_2.activeSelf)
				{
					if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT2_1.text = string.Empty;
						GoalManager.Instance.colT2_2.text = string.Empty;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 0)
			{
				if (GoalManager.Instance.Collect_1.activeSelf)
				{
					if (GoalManager.Instance.colT1.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT1.text = string.Empty;
					}
				}
				else if (GoalManager.Instance.Collect_2.activeSelf)
				{
					if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT2_1.text = string.Empty;
						GoalManager.Instance.colT2_2.text = string.Empty;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 1)
			{
				if (GoalManager.Instance.Collect_3.activeSelf)
				{
					if (GoalManager.Instance.colT3_1.text == string.Empty && GoalManager.Instance.colT3_2.text == string.Empty && GoalManager.Instance.colT3_3.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT3_1.text = string.Empty;
						GoalManager.Instance.colT3_2.text = string.Empty;
						GoalManager.Instance.colT3_3.text = string.Empty;
					}
				}
				else if (GoalManager.Instance.Collect_2.activeSelf)
				{
					if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT2_1.text = string.Empty;
						GoalManager.Instance.colT2_2.text = string.Empty;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 2)
			{
				if (GoalManager.Instance.Collect_3.activeSelf)
				{
					if (GoalManager.Instance.colT3_1.text == string.Empty && GoalManager.Instance.colT3_2.text == string.Empty && GoalManager.Instance.colT3_3.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT3_1.text = string.Empty;
						GoalManager.Instance.colT3_2.text = string.Empty;
						GoalManager.Instance.colT3_3.text = string.Empty;
					}
				}
				else if (GoalManager.Instance.Collect_4.activeSelf)
				{
					if (GoalManager.Instance.colT4_1.text == string.Empty && GoalManager.Instance.colT4_2.text == string.Empty && GoalManager.Instance.colT4_3.text == string.Empty && GoalManager.Instance.colT4_4.text == string.Empty)
					{

						isText = true;
					}
					else {

						GoalManager.Instance.colT4_1.text = string.Empty;
						GoalManager.Instance.colT4_2.text = string.Empty;
						GoalManager.Instance.colT4_3.text = string.Empty;
						GoalManager.Instance.colT4_4.text = string.Empty;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 3)
			{
				if (GoalManager.Instance.colT4_1.text == string.Empty && GoalManager.Instance.colT4_2.text == string.Empty && GoalManager.Instance.colT4_3.text == string.Empty && GoalManager.Instance.colT4_4.text == string.Empty)
				{

					isText = true;
				}
				else {

					GoalManager.Instance.colT4_1.text = string.Empty;
					GoalManager.Instance.colT4_2.text = string.Empty;
					GoalManager.Instance.colT4_3.text = string.Empty;
					GoalManager.Instance.colT4_4.text = string.Empty;
				}
			}
		}
		else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT)
		{
			if (GameGlobalData.collectList.Count == 1)
			{
				if (GoalManager.Instance.colT1.text == string.Empty)
				{

					isText = true;
				}
				else {

					GoalManager.Instance.colT1.text = string.Empty;
				}
			}
			else if (GameGlobalData.collectList.Count == 2)
			{
				if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
				{

					isText = true;
				}
				else {

					GoalManager.Instance.colT2_1.text = string.Empty;
					GoalManager.Instance.colT2_2.text = string.Empty;
				}
			}
			else if (GameGlobalData.collectList.Count == 3)
			{
				if (GoalManager.Instance.colT3_1.text == string.Empty && GoalManager.Instance.colT3_2.text == string.Empty && GoalManager.Instance.colT3_3.text == string.Empty)
				{

					isText = true;
				}
				else {

					GoalManager.Instance.colT3_1.text = string.Empty;
					GoalManager.Instance.colT3_2.text = string.Empty;
					GoalManager.Instance.colT3_3.text = string.Empty;
				}
			}
			else if (GameGlobalData.collectList.Count == 4)
			{

				if (GoalManager.Instance.colT4_1.text == string.Empty && GoalManager.Instance.colT4_2.text == string.Empty && GoalManager.Instance.colT4_3.text == string.Empty && GoalManager.Instance.colT4_4.text == string.Empty)
				{

					isText = true;
				}
				else {

					GoalManager.Instance.colT4_1.text = string.Empty;
					GoalManager.Instance.colT4_2.text = string.Empty;
					GoalManager.Instance.colT4_3.text = string.Empty;
					GoalManager.Instance.colT4_4.text = string.Empty;
				}
			}
		}
		else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
		{
			if (GoalManager.Instance.colT1.text == string.Empty)
			{

				isText = true;
			}
			else {

				GoalManager.Instance.colT1.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// True when the goal counter texts of the panel in use are all empty, or, in score mode, when
	/// the score has reached star_point_1. Panels are chosen the same way as in CheckAllCol; modes
	/// that match no case return false.
	/// </summary>
	private bool CheckIsText()
	{
		bool isText = false;

		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE)
		{
			if (GameGlobalData.collectList == null)
			{
				if (GoalManager.Instance.Collect_1.activeSelf)
				{
					if (GoalManager.Instance.colT1.text == string.Empty)
					{

						isText = true;
					}
				}
				else if (GoalManager.Instance.Collect_2.activeSelf)
				{
					if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
					{

						isText = true;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 0)
			{
				if (GoalManager.Instance.Collect_1.activeSelf)
				{
					if (GoalManager.Instance.colT1.text == string.Empty)
					{

						isText = true;
					}
				}
				else if (GoalManager.Instance.Collect_2.activeSelf)
				{
					if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
					{

						isText = true;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 1)
			{
				if (GoalManager.Instance.Collect_3.activeSelf)
				{
					if (GoalManager.Instance.colT3_1.text == string.Empty && GoalManager.Instance.colT3_2.text == string.Empty && GoalManager.Instance.colT3_3.text == string.Empty)
					{

						isText = true;
					}
				}
				else if (GoalManager.Instance.Collect_2.activeSelf)
				{
					if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
					{

						isText = true;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 2)
			{
				if (GoalManager.Instance.Collect_3.activeSelf)
				{
					if (GoalManager.Instance.colT3_1.text == string.Empty && GoalManager.Instance.colT3_2.text == string.Empty && GoalManager.Instance.colT3_3.text == string.Empty)
					{

						isText = true;
					}
				}
				else if (GoalManager.Instance.Collect_4.activeSelf)
				{
					if (GoalManager.Instance.colT4_1.text == string.Empty && GoalManager.Instance.colT4_2.text == string.Empty && GoalManager.Instance.colT4_3.text == string.Empty && GoalManager.Instance.colT4_4.text == string.Empty)
					{

						isText = true;
					}
				}
			}
			else if (GameGlobalData.collectList.Count == 3)
			{
				if (GoalManager.Instance.colT4_1.text == string.Empty && GoalManager.Instance.colT4_2.text == string.Empty && GoalManager.Instance.colT4_3.text == string.Empty && GoalManager.Instance.colT4_4.text == string.Empty)
				{

					isText = true;
				}
			}
		}
		else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT)
		{
			if (GameGlobalData.collectList.Count == 1)
			{
				if (GoalManager.Instance.colT1.text == string.Empty)
				{

					isText = true;
				}
			}
			else if (GameGlobalData.collectList.Count == 2)
			{
				if (GoalManager.Instance.colT2_1.text == string.Empty && GoalManager.Instance.colT2_2.text == string.Empty)
				{

					isText = true;
				}
			}
			else if (GameGlobalData.collectList.Count == 3)
			{
				if (GoalManager.Instance.colT3_1.text == string.Empty && GoalManager.Instance.colT3_2.text == string.Empty && GoalManager.Instance.colT3_3.text == string.Empty)
				{

					isText = true;
				}
			}
			else if (GameGlobalData.collectList.Count == 4)
			{

				if (GoalManager.Instance.colT4_1.text == string.Empty && GoalManager.Instance.colT4_2.text == string.Empty && GoalManager.Instance.colT4_3.text == string.Empty && GoalManager.Instance.colT4_4.text == string.Empty)
				{

					isText = true;
				}
			}
		}
		else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
		{
			if (GoalManager.Instance.colT1.text == string.Empty)
			{

				isText = true;
			}
		}
		else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_SCORE)
		{
			if (ScoreManager.Instance.currentScore >= GameGlobalData.star_point_1)
			{

				isText = true;
			}
		}

		return isText;
	}

	/// <summary>
	/// Checks CheckIsText every 0.1 s and runs SuccessProcess once it is true, so the success path
	/// waits until the goal counters have cleared.
	/// </summary>
	IEnumerator SuccessProcessRoutine()
	{
		while (true)
		{

			if (CheckIsText())
			{

				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		SuccessProcess();
	}

	/// <summary>
	/// Chooses the next step once the mission is met: move to the next sub-level if any remain; on
	/// the first pass, show the clear text; on later passes, fire remaining specials first, then
	/// end the game if the finale already ran or no moves are left, or else start the finale.
	/// </summary>
	void SuccessProcess()
	{

		// With subLevelCount 2, the first two calls move to sub-levels 0 and 1, each starting play
		// again, and the third call goes on to the clear path.
		if(Singleton<GamePlay>.Instance.subLevelCount > 0 && showedSubLevelCount < Singleton<GamePlay>.Instance.subLevelCount)
		{
			GameGlobalData.INGAME_STATE = GameGlobalData.GAME_PLAY;
			StartCoroutine(MoveLevel(showedSubLevelCount));
			showedSubLevelCount++;
			return;
		}
		else {

			

			if(!UIManager.Instance.SkipObject.activeSelf)
			{
				UIManager.Instance.ShowSkipButton();
			}
        	GameGlobalData.recommed_retry_count = 0;
			if (!isShowSuceesSlide)
			{
				// When play has already stopped, the move counter tween tr1 is paused and its
				// object reset to scale 1.
				if (GameGlobalData.INGAME_STATE != GameGlobalData.GAME_PLAY)
				{

					if (MoveManager.Instance.tr1 != null)
					{
						MoveManager.Instance.tr1.Pause();
						MoveManager.Instance.MoveObj_5LEft.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
					}
				}
				

				isShowSuceesSlide = true;

				
				StartCoroutine("ShowLevelClearText");
				finaleTime = System.DateTime.Now;
				
			}
			else {
				

				// Special blocks left on the board are destroyed before anything else; this pass
				// then returns.
				if (isGetSpecialBlock())
				{

					return;
				}
				// isFinale is set when the finale starts, so finding it set here means the finale
				// has run, and the game ends.
				if (GameGlobalData.isFinale)
				{
					GameGlobalData.isFinale = false;
					
					TimelineManager.Instance.SetEventType(TimelineManager.EventType.GameSuccessEnd);
				}
				else {
					if (MoveManager.Instance.moveCount <= 0)
					{
						TimelineManager.Instance.SetEventType(TimelineManager.EventType.GameSuccessEnd);
						
						
					}
					else {
						if (isLevelClear)
						{

							return;
						}
						// The finale starts only with moves left, the banner gone and no specials
						// on board; the blocker is lowered first, and FinaleRoutine raises it
						// again.
						GameGlobalData.isFinale = true;
						DestroyManager.Instance.BlockBlocker.SetActive(false);

						ShowFinaleReal();
					}
				}

                
            }

		}
	}

	/// <summary>
	/// Runs after every board settle. Refill comes first, then the success path, then the opening
	/// pass; after that, pogo levels hand over to CheckPogoStick, while other levels advance bombs,
	/// open input or shuffle. Except on pogo levels, running out of moves then ends the game or
	/// requests a shuffle failure.
	/// </summary>
	public void initGames()
	{
		if (GlobalDataManager.Instance.isStartDropBlock)
		{
			GlobalDataManager.Instance.isStartDropBlock = false;
			
			// The refill flag is cleared before the check, so when no cell is empty the recursive
			// call goes to the other branch and cannot loop.
			if (isDropBlock())
			{
				
				DropManager.Instance.DropStart();
				isFirstCheck = true;
				GameGlobalData.INGAME_STATE = GameGlobalData.GAME_PLAY;

                

            }
			else {
				initGames();
				
			}
		}
		else {
			if (GoalManager.Instance.isMissionSuccess())
			{
                // On success, fish are put to sleep, the state becomes FINALE, hints stop and drop
                // tables switch to finale mode before the success routine starts.
                SleepBubbleFishBlock();
                GameGlobalData.INGAME_STATE = GameGlobalData.FINALE;
				HintManager.Instance.StopHint();

				SettingFinaleDropMode();

                

                    StartCoroutine("SuccessProcessRoutine");

                

            }
			else {
				// The opening pass starts play: a match check over the whole board, the pogo start
				// on pogo levels, and idle animations for every jack when jacks are a goal.
				if (!isFirstCheck)
				{

                    GameGlobalData.INGAME_STATE = GameGlobalData.GAME_PLAY;

					isFirstCheck = true;
					
					MatchManager.Instance.AllMatchCheck();
					if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
					{
						pogoObject.GetComponent<PogoStart_Block>().StartPogo();
					}
					if (GoalManager.Instance.hasJackCollect)
					{
						if (GameManager.Instance.JackBlockList != null)
						{
							if (GameManager.Instance.JackBlockList.Count > 0)
							{
								for (int i = 0; i < GameManager.Instance.JackBlockList.Count; i++)
								{
									GameManager.Instance.JackBlockList[i].GetComponent<PierotBlock>().ShowIDleAni();
								}
							}
						}
					}
				}
				else {
					
					if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
					{
						if (isPogoClear)
						{

						}
						else {
							// Pogo levels return here, so the out-of-moves check below is left to
							// CheckPogoStick; once the pogo has cleared, this branch does nothing.
							CheckPogoStick();
						}
						return;
					}
					else {
						// Bombs count down once a turn; one that goes off clears its cells and the
						// turn goes on from that destroy.
						if (AdvanceBombs())
						{
							return;
						}
						// When a move is still possible, the turn opens for input, queued boosters
						// are paid, bunnies move unless the turn was spent on an item, the item
						// flag is cleared and ready fish fire.
						if (SwapAbleManager.Instance.CheckRemoveAble())
						{
							
							TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
							
							CheckingBoostItems();
							
							if (!GameGlobalData.isCheckItemTurn)
							{
								
								
								CheckBunnyMove();
							}
							GameGlobalData.isCheckItemTurn = false;

                            CheckBubbleFish();

                        }
						else {
							ShuffleManager.Instance.InitShuffle();
						}
						
					}
				}

				
				// With no moves left: if ShuffleManager.isShuffle() is true, GameFailEnd is raised
				// only when the state is not already GAME_FAIL, and the state is then set to
				// GAME_FAIL; otherwise Shuffle_Fail is raised.
				if (MoveManager.Instance.moveCount <= 0)
				{
					
					if (ShuffleManager.Instance.isShuffle())
					{
						if (GameGlobalData.INGAME_STATE != GameGlobalData.GAME_FAIL)
						{
							TimelineManager.Instance.SetEventType(TimelineManager.EventType.GameFailEnd);
						}
						GameGlobalData.INGAME_STATE = GameGlobalData.GAME_FAIL;
						
					}
					else {
						TimelineManager.Instance.SetEventType(TimelineManager.EventType.Shuffle_Fail);
						
					}
                    
                }

				
			}
		}
	}
	/// <summary>
	/// Advances every bomb one stage (Bomb_Block re-arms itself at Swap_End and Making_End) and
	/// tells whether one reached Destroy. The turn start before the first move counts no stage.
	/// </summary>
	bool AdvanceBombs()
	{
		bool isExploded = false;
		// Walking a copy of the board values lets BlockDataList change while bombs advance, which
		// enumerating the dictionary directly would not allow.
		foreach (HexaObject block in new List<HexaObject>(GlobalDataManager.Instance.BlockDataList.Values))
		{
			Bomb_Block bomb = block != null ? block.GetComponent<Bomb_Block>() : null;
			if (bomb != null && bomb.addTrigger && GameGlobalData.NUMBER_OF_MOVES_USED > 0)
			{
				bomb.AddState();
				// The |= keeps the result true once any bomb has gone off, while every other armed
				// bomb still advances this turn.
				isExploded |= bomb.currentState == Bomb_Block.State.Destroy;
			}
		}
		return isExploded;
	}

	/// <summary>
	/// Collects every special block on the board. If there is at least one, the hint list is reset
	/// and all of them are destroyed together; the return value tells SuccessProcess whether a
	/// destroy was started.
	/// </summary>
	public bool isGetSpecialBlock()
	{

		bool isSpecialSet = false;

		List<HexaObject> matchList = new List<HexaObject>();

		for(int y = 0 ; y < CreateManager.Instance.maxPositionY+1; y++)
		{
			for(int x = 0 ; x < 5; x++)
			{
				HexaObject tempObj = CreateManager.Instance.SelectBlockData(x,y);
				if (tempObj != null )
				{
					if(tempObj.hexaObjectAttribute.isSpecialBlock)
					{
						isSpecialSet = true;
						matchList.Add(tempObj);
					}
				}
			}
		}
		
		if (isSpecialSet)
		{
			HintManager.Instance.ResetHintList();

			DestroyManager.Instance.DestoryBlocks_re(matchList);
		}

		return isSpecialSet;
	}

	/// <summary>
	/// Picks one colour at random among the colours on the board (None excluded, each colour
	/// counted once whatever its number of blocks) and collects every removable block of that
	/// colour for the rainbow effect. When no block has a colour, it returns without touching the
	/// UFO block.
	/// </summary>
	public void EffectUFO(HexaObject UFOBlock, List<HexaObject> blockList = null)
	{

		List<HexaObjectDefine.ColorType> matchedColorList = new List<HexaObjectDefine.ColorType>();
		for (int y = 0; y < CreateManager.Instance.maxPositionY + 1; y++)
		{
			for (int x = 0; x < 5; x++)
			{
				HexaObject tempObj = CreateManager.Instance.SelectBlockData(x, y);
				if (tempObj != null && tempObj.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None && (matchedColorList.IndexOf(tempObj.hexaObjectAttribute.colorType) == -1))
				{
					matchedColorList.Add(tempObj.hexaObjectAttribute.colorType);
				}
			}
		}

		if (matchedColorList.Count == 0)
		{
			
			return;
		}
		
		
		
		HexaObjectDefine.ColorType randColor = matchedColorList[UnityEngine.Random.Range(0, matchedColorList.Count)];

		
		

		List<HexaObject> mainMatchList = new List<HexaObject>();

		for (int y = 0; y < CreateManager.Instance.maxPositionY + 1; y++)
		{
			for (int x = 0; x < 5; x++)
			{
				HexaObject tempObj = CreateManager.Instance.SelectBlockData(x, y);
				if (tempObj != null && tempObj.hexaObjectAttribute.isRemoveAble && tempObj.hexaObjectAttribute.colorType == randColor && mainMatchList.IndexOf(tempObj) == -1)
				{
					mainMatchList.Add(tempObj);
				}
			}
		}
		// Blocks added to blockList are how the caller gets the matched cells; the coroutine only
		// marks and animates them.
		if (blockList != null) {
			for (int i = 0; i < mainMatchList.Count; i++) {
				blockList.Add (mainMatchList [i]);
			}
		}
		StartCoroutine(ShowRainbowEffect(UFOBlock, mainMatchList));
		

	}

	float rainBowDelay = 0f;

	/// <summary>
	/// Hides the rainbow block and sends one line effect to each matched block, 0.03 s apart; each
	/// block is marked and starts its wild animation 0.35 s after its line leaves. The rainbow
	/// block joins DestroyManager._deleteList, and the effects are cleared at the end.
	/// </summary>
	IEnumerator ShowRainbowEffect(HexaObject rainbowBlock, List<HexaObject> mainMatchList)
	{
		List<Transform> lineFXs = new List<Transform>();
		rainbowBlock.SetDeleteBlock();
		DestroyManager.Instance.BlockBlocker.SetActive(true);

		Transform actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_WILD_ACTION_A);
		actionAFX.localPosition = ObjectUtils.Instance.GetPosCollectFX(rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);

		actionAFX.Rotate(new Vector3(270,0,0));

		rainbowBlock.SetActive(false);
		// For 10 matches: 0.03 × 10 + 1.2 = 1.5 s.
		rainBowDelay = (0.03f * mainMatchList.Count)+1.2f;
		AudioManager.PlayEffect(SoundCommon.WILD_RAISER);
		for (int i = 0; i < mainMatchList.Count; i++)
		{
			Transform tempLineFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_WILD_LINE);
			tempLineFX.localPosition = ObjectUtils.Instance.GetPosFX(rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);

			tempLineFX.DOLocalMove(ObjectUtils.Instance.GetPosFX(mainMatchList[i].hexaObjectAttribute.x, mainMatchList[i].hexaObjectAttribute.y), 0.35f);

			HexaObject tmpBlock = mainMatchList[i];

			Observable.Timer(TimeSpan.FromSeconds(0.35f)).Subscribe(_ =>
			{
				tmpBlock.SetDeleteBlock();
				
				tmpBlock.StartWildAni(true);
				
			});
			lineFXs.Add(tempLineFX);
			
			yield return new WaitForSeconds(0.03f);
		}

		
		DestroyManager.Instance._deleteList.Add(rainbowBlock);
		// Further wait after the loop: 0.03 s per match plus 0.5 s, so 0.8 s for 10 matches; with
		// the 0.3 s loop and the 0.3 s tail, the coroutine lasts about 1.4 s.
		yield return new WaitForSeconds((mainMatchList.Count * 0.03f) + 0.5f);

		Transform wildBoomFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_WILD_BOOM);
		wildBoomFX.localPosition = ObjectUtils.Instance.GetPosFX(rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);
		// The burst is placed at z -748 so it draws in front of the board.
		wildBoomFX.localPosition = new Vector3(wildBoomFX.localPosition.x,wildBoomFX.localPosition.y,-748);

		for(int i = 0; i < lineFXs.Count; i++)
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(lineFXs[i]))
			{
				PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(lineFXs[i]);
			}
		}
		if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionAFX))
		{
			PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionAFX);
		}
		AudioManager.StopEffect(SoundCommon.WILD_RAISER);

		yield return new WaitForSeconds(0.3f);
		AudioManager.PlayEffect(SoundCommon.WILD_DISAPPEAR);

		if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(wildBoomFX))
		{
			PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(wildBoomFX);
		}

	}
	
	

	/// <summary>
	/// True when any cell that has a tile holds no block, which is the signal for initGames to
	/// start a drop; the scan order does not affect the result.
	/// </summary>
	public bool isDropBlock()
	{
		bool isDrop = false;
		for (int y = CreateManager.Instance.maxPositionY; y >= 0; --y)
		{
			for (int x = 0; x < 5; x++)
			{
				
				TileObject tempTile = CreateManager.Instance.SelectTileData(x,y);
				if(tempTile != null)
				{
					HexaObject tempBlock = CreateManager.Instance.SelectBlockData(x, y);
					if (tempBlock == null)
					{
						isDrop = true;
					}
				}
			}
		}
		return isDrop;
	}

	/// <summary>
	/// Builds a level: tiles are set up when tile data is given, then blocks when block data is
	/// given, then pogo tiles, pockets, drop rates, random-box rates, starting colours and fences,
	/// and finally the tutorial check. Passing null for either data list keeps the board that is
	/// already there.
	/// </summary>
	public void GameStart(List<BlockDataObject> resultBlockDataList = null, List<TileDataObject> resultTileDataList = null, string dropRateData = null, string randomBlockRate = null, string fenceStr = null)
	{

		// The starting move count is recorded so that booster move additions can be added to it
		// later.
		givenMoveCount = MoveManager.Instance.moveCount;

		if (JackBlockList == null)
		{
			JackBlockList = new List<HexaObject>();
		}
		else {
			JackBlockList.Clear();
		}

		if (GameGlobalData.dropAbleColor == null)
		{
			GameGlobalData.dropAbleColor = new List<List<int>>();
		}
		else {
			GameGlobalData.dropAbleColor.Clear();
		}
		if (GameGlobalData.randomColorList == null)
		{
			GameGlobalData.randomColorList = new List<HexaObjectDefine.ColorType>();
		}
		else {
			GameGlobalData.randomColorList.Clear();
		}
		

		if (resultTileDataList != null)
		{
			if (GlobalDataManager.Instance.TileDataList != null)
			{
				GlobalDataManager.Instance.TileDataList.Clear();
			}
			else {
				GlobalDataManager.Instance.TileDataList = new Dictionary<string, TileObject>();
			}
			// Warp start data belongs to the old tiles and is cleared together with them.
			GlobalDataManager.Instance.StartWarp.Clear();
			
			CreateManager.Instance.SetBackgroundTiles(resultTileDataList);
			
			CreateManager.Instance.SetBlockDropStatPositions(resultTileDataList);
		}

		if (resultBlockDataList != null)
		{
			if (GlobalDataManager.Instance.BlockDataList != null)
			{
				GlobalDataManager.Instance.BlockDataList.Clear();
			}
			else {
				GlobalDataManager.Instance.BlockDataList = new Dictionary<string, HexaObject>();
			}
			
			CreateManager.Instance.SetBlocks(resultBlockDataList);

			

		}

		if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
		{
			SettingPogoTile();
		}
		

		// The drop rates fill randomColorList, which SettingDoNotMatch needs in order to colour
		// colourless blocks, so their order must stay as it is.
		poketIndex = 0;
		SettingMode();
		SettingDropRate(dropRateData);
		SettingRandomRate(randomBlockRate);
		SettingDoNotMatch();
        // Fences are applied after the tiles exist, because SettingFendeDataDetail writes to
        // TileObject fence arrays.
        SettingFenceData(fenceStr);
        SettingFendeDataDetail();
		
		
		TutorialManager.Instance.firstCheckTutorial(GameGlobalData.NowPlayLevel);
		
	}

    /// <summary>
    /// Splits the fence string on ':' into sectors and each sector on '&amp;' into entries:
    /// "1_0_1_1&amp;2_0_4_2:3_3_2_1" gives three entries. A null or empty string leaves the
    /// previous list in place.
    /// </summary>
    void SettingFenceData(string fenceData)
    {
        if (fenceData == null || fenceData == string.Empty)
            return;

        if (fenceDataList != null)
        {
            fenceDataList.Clear();
        }
        else {
            fenceDataList = new List<string>();
        }
        string[] splitSectorCount = fenceData.Split(SEPARATOR_BETWEEN_BLOCKTYPE_AND_DROPRATE, System.StringSplitOptions.RemoveEmptyEntries);
        
        for (int i = 0; i < splitSectorCount.Length; i++)
        {
            string[] splitCount = splitSectorCount[i].Split(SEPARATOR_FENCE_IN, System.StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < splitCount.Length; j++)
            {
                fenceDataList.Add(splitCount[j]);
            }
            
        }
        
    }

    /// <summary>
    /// Applies each "x_y_side_type" entry; entries with fewer than four parts are skipped, and
    /// int.Parse throws on non-numeric fields. Side 1 to 6 maps to fence index 0 to 5 (Top,
    /// RightTop, RightDown, Down, LeftDown, LeftTop), and type 1 or 2 picks fenceImage[0] or [1];
    /// any other type leaves the tile unchanged.
    /// </summary>
    void SettingFendeDataDetail()
    {
        if (fenceDataList == null || fenceDataList.Count == 0)
            return;

        for (int i = 0; i < fenceDataList.Count; i++)
        {
            string[] splitBlockType = fenceDataList[i].Split(SEPARATOR_BLOCKTYPE, System.StringSplitOptions.RemoveEmptyEntries);
            if (splitBlockType.Length < 4)
                continue;
            int tempX = int.Parse(splitBlockType[0]);
            int tempY = int.Parse(splitBlockType[1]);
            DataPos pos = null;
            TileObject tempTile = null;
            // If the neighbour across this edge already has the opposite fence (index 3 for Top),
            // the entry is skipped so the shared edge is drawn once. Example "2_3_1_2": unless the
            // tile above has isFence[3], tile (2,3) gets fenceType[0] 2, the second image and
            // isFence[0] true.
            if (splitBlockType[2] == "1") //TOP
            {
                
                pos = ObjectUtils.Instance.GetPositionType(tempX, tempY, ObjectUtils.PositionType.Top);
                if (pos != null)
                {
                    tempTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
                    if(tempTile != null)
                    {
                        if(tempTile.isFence[3])
                        {
                            continue;
                        }
                    }

                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[0] = 1;
                            tempTile.fenceObjs[0].SetActive(true);
                            tempTile.fenceObjs[0].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[0] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[0] = 2;
                            tempTile.fenceObjs[0].SetActive(true);
                            tempTile.fenceObjs[0].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[0] = true;
                        }
                    }
                }
                else {
                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[0] = 1;
                            tempTile.fenceObjs[0].SetActive(true);
                            tempTile.fenceObjs[0].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[0] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[0] = 2;
                            tempTile.fenceObjs[0].SetActive(true);
                            tempTile.fenceObjs[0].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[0] = true;
                        }
                    }
                }
            }
            else if (splitBlockType[2] == "2") //RT
            {

                pos = ObjectUtils.Instance.GetPositionType(tempX, tempY, ObjectUtils.PositionType.RightTop);
                if (pos != null)
                {
                    tempTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
                    if (tempTile != null)
                    {
                        if (tempTile.isFence[4])
                        {
                            continue;
                        }
                    }

                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[1] = 1;
                            tempTile.fenceObjs[1].SetActive(true);
                            tempTile.fenceObjs[1].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[1] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[1] = 2;
                            tempTile.fenceObjs[1].SetActive(true);
                            tempTile.fenceObjs[1].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[1] = true;
                        }
                    }
                }
                else {
                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[1] = 1;
                            tempTile.fenceObjs[1].SetActive(true);
                            tempTile.fenceObjs[1].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[1] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[1] = 2;
                            tempTile.fenceObjs[1].SetActive(true);
                            tempTile.fenceObjs[1].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[1] = true;
                        }
                    }
                }
            }
            else if (splitBlockType[2] == "3") //RD
            {

                pos = ObjectUtils.Instance.GetPositionType(tempX, tempY, ObjectUtils.PositionType.RightDown);
                if (pos != null)
                {
                    tempTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
                    if (tempTile != null)
                    {
                        if (tempTile.isFence[5])
                        {
                            continue;
                        }
                    }

                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[2] = 1;
                            tempTile.fenceObjs[2].SetActive(true);
                            tempTile.fenceObjs[2].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[2] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[2] = 2;
                            tempTile.fenceObjs[2].SetActive(true);
                            tempTile.fenceObjs[2].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[2] = true;
                        }
                    }
                }
                else {
                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[2] = 1;
                            tempTile.fenceObjs[2].SetActive(true);
                            tempTile.fenceObjs[2].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[2] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[2] = 2;
                            tempTile.fenceObjs[2].SetActive(true);
                            tempTile.fenceObjs[2].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[2] = true;
                        }
                    }
                }
            }
            else if (splitBlockType[2] == "4") //DOWN
            {

                pos = ObjectUtils.Instance.GetPositionType(tempX, tempY, ObjectUtils.PositionType.Down);
                if (pos != null)
                {
                    tempTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
                    if (tempTile != null)
                    {
                        if (tempTile.isFence[0])
                        {
                            continue;
                        }
                    }

                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[3] = 1;
                            tempTile.fenceObjs[3].SetActive(true);
                            tempTile.fenceObjs[3].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[3] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[3] = 2;
                            tempTile.fenceObjs[3].SetActive(true);
                            tempTile.fenceObjs[3].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[3] = true;
                        }
                    }
                }
                else {
                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[3] = 1;
                            tempTile.fenceObjs[3].SetActive(true);
                            tempTile.fenceObjs[3].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[3] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[3] = 2;
                            tempTile.fenceObjs[3].SetActive(true);
                            tempTile.fenceObjs[3].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[3] = true;
                        }
                    }
                }
            }
            else if (splitBlockType[2] == "5") //LD
            {

                pos = ObjectUtils.Instance.GetPositionType(tempX, tempY, ObjectUtils.PositionType.LeftDown);
                if (pos != null)
                {
                    tempTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
                    if (tempTile != null)
                    {
                        if (tempTile.isFence[1])
                        {
                            continue;
                        }
                    }

                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[4] = 1;
                            tempTile.fenceObjs[4].SetActive(true);
                            tempTile.fenceObjs[4].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[4] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[4] = 2;
                            tempTile.fenceObjs[4].SetActive(true);
                            tempTile.fenceObjs[4].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[4] = true;
                        }
                    }
                }
                else {
                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[4] = 1;
                            tempTile.fenceObjs[4].SetActive(true);
                            tempTile.fenceObjs[4].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[4] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[4] = 2;
                            tempTile.fenceObjs[4].SetActive(true);
                            tempTile.fenceObjs[4].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[4] = true;
                        }
                    }
                }
            }
            else if (splitBlockType[2] == "6") //LT
            {

                pos = ObjectUtils.Instance.GetPositionType(tempX, tempY, ObjectUtils.PositionType.LeftTop);
                if (pos != null)
                {
                    tempTile = CreateManager.Instance.SelectTileData(pos.x, pos.y);
                    if (tempTile != null)
                    {
                        if (tempTile.isFence[2])
                        {
                            continue;
                        }
                    }

                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[5] = 1;
                            tempTile.fenceObjs[5].SetActive(true);
                            tempTile.fenceObjs[5].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[5] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[5] = 2;
                            tempTile.fenceObjs[5].SetActive(true);
                            tempTile.fenceObjs[5].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[5] = true;
                        }
                    }
                }
                else {
                    tempTile = CreateManager.Instance.SelectTileData(tempX, tempY);
                    if (tempTile != null)
                    {
                        if (int.Parse(splitBlockType[3]) == 1)
                        {
                            tempTile.fenceType[5] = 1;
                            tempTile.fenceObjs[5].SetActive(true);
                            tempTile.fenceObjs[5].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[0];
                            tempTile.isFence[5] = true;
                        }
                        else if (int.Parse(splitBlockType[3]) == 2)
                        {
                            tempTile.fenceType[5] = 2;
                            tempTile.fenceObjs[5].SetActive(true);
                            tempTile.fenceObjs[5].GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.fenceImage[1];
                            tempTile.isFence[5] = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses "sector_sector_sector", where each sector holds '^' separated "type:count" entries.
    /// Sector 0 adds block-type entries, sector 1 adds Blank entries whose type is
    /// "obstacle-modeIndex", and sector 2 adds obstacle layers; each entry is repeated count times,
    /// and entries with count 0 or no count are skipped. A null or empty string falls back to
    /// randombox_default_string.
    /// </summary>
    void SettingRandomRate(string rateString)
	{
		if(rateString == null || rateString == string.Empty)
		{
			rateString = GameGlobalData.randombox_default_string;
		}
		// When the default is empty as well, parsing stops and the previous lists stay as they
		// were.
		if (rateString == null || rateString == string.Empty)
		{
			
			rateString = GameGlobalData.randombox_default_string;
			return;
		}
		
		
		if (randomBlockList != null)
		{
			randomBlockList.Clear();
		}
		else
		{
			randomBlockList = new List<RandomObject>();
		}

		if (randomLayerList != null)
		{
			randomLayerList.Clear();
		}
		else {
			randomLayerList = new List<HexaObjectDefine.ObstacleLayerType>();
		}

		///
		/// SETTING RANDOM BOX DATA
		/// 
		string[] splitSectorCount = rateString.Split(SEPARATOR_BLOCKTYPE,System.StringSplitOptions.RemoveEmptyEntries);
		// Example "1:3^2:2_5-1:4_7:10": three entries of block type 1 and two of type 2, four
		// Blank entries with obstacle 5 and modeIndex 1, and ten layer-7 entries, which the
		// padding below brings to 100 with 90 None.
		for (int i = 0; i < splitSectorCount.Length; i++)
		{
			string[] splitCount = splitSectorCount[i].Split(SEPARATOR_BLOCKTYPE_IN, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string splitDataString in splitCount)
			{
				string[] splitBlockType = splitDataString.Split(SEPARATOR_BETWEEN_BLOCKTYPE_AND_DROPRATE, System.StringSplitOptions.RemoveEmptyEntries);
				if (i == 0)
				{
					if (splitBlockType.Length > 1 && int.Parse(splitBlockType[1]) > 0)
					{
						for (int j = 0; j < int.Parse(splitBlockType[1]); j++)
						{
							RandomObject tempRandomObject = new RandomObject();
							tempRandomObject.blockType = (HexaObjectDefine.BlockType)int.Parse(splitBlockType[0]);
							randomBlockList.Add(tempRandomObject);
						}
					}
					
				}
				else if (i == 1)
				{

					if (splitBlockType.Length > 1 && int.Parse(splitBlockType[1]) > 0)
					{
						// The obstacle field must contain '-' with a modeIndex after it, or
						// splitObstacle[1] throws.
						string[] splitObstacle = splitBlockType[0].Split(SEPARATOR_OBSTACLETYPE_IN, System.StringSplitOptions.RemoveEmptyEntries);
						for (int j = 0; j < int.Parse(splitBlockType[1]); j++)
						{
							RandomObject tempRandomObject = new RandomObject();
							tempRandomObject.blockType = HexaObjectDefine.BlockType.Blank;
							tempRandomObject.obstacleType = (HexaObjectDefine.ObstacleType)int.Parse(splitObstacle[0]);
							tempRandomObject.modeIndex = int.Parse(splitObstacle[1]);

							randomBlockList.Add(tempRandomObject);
						}
					}

				}
				else if (i == 2)
				{
					if (splitBlockType.Length > 1 && int.Parse(splitBlockType[1]) > 0)
					{
						for (int j = 0; j < int.Parse(splitBlockType[1]); j++)
						{
							
							HexaObjectDefine.ObstacleLayerType tempLayer = (HexaObjectDefine.ObstacleLayerType)int.Parse(splitBlockType[0]);

							randomLayerList.Add(tempLayer);
						}
					}
				}			
			}
		}

		// The layer list is padded with None to 100 entries so that, as a pick table, the layer
		// counts read as percentages.
		if (randomLayerList != null && randomLayerList.Count < 100)
		{
			for (int k = randomLayerList.Count; k < 100; k++)
			{
				HexaObjectDefine.ObstacleLayerType tempLayer = HexaObjectDefine.ObstacleLayerType.None;

				randomLayerList.Add(tempLayer);
			}
		}
		
	}

	/// <summary>
	/// Empties the tile dictionary, or creates one if none exists, before the next map is built.
	/// </summary>
	public void SetNextMapInit()
	{
		if (GlobalDataManager.Instance.TileDataList != null)
		{
			GlobalDataManager.Instance.TileDataList.Clear();
		}
		else {
			GlobalDataManager.Instance.TileDataList = new Dictionary<string, TileObject>();
		}
	}

	/// <summary>
	/// In-place Fisher–Yates shuffle of a colour list, with the same scheme as shuffleNormal.
	/// </summary>
	void shuffleList(List<HexaObjectDefine.ColorType> _list)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			HexaObjectDefine.ColorType temp = _list[i];
			int randomIndex = UnityEngine.Random.Range(i, _list.Count);
			_list[i] = _list[randomIndex];
			_list[randomIndex] = temp;
		}
	}

	
	/// <summary>
	/// Gives each colourless block (colorType 0) a random colour from randomColorList and draws
	/// again until ObjectUtils.isStreak_1 reports no streak at that cell. The loop ends only when
	/// such a colour is found, and randomColorList must not be empty when a colourless block
	/// exists, or indexing throws.
	/// </summary>
	void SettingDoNotMatch()
	{
		
		for (int i = 0; i < 5; i++)
		{
			
			for (int j = 0; j <CreateManager.Instance.maxPositionY+1; j++)
			{
				HexaObject tempObject = CreateManager.Instance.SelectBlockData(i, j);

				if (tempObject != null)
				{
					
					if (tempObject.hexaObjectAttribute.colorType == 0)
					{
						bool reset = true;
						while (reset)
						{
							HexaObjectDefine.ColorType rand = GameGlobalData.randomColorList[UnityEngine.Random.Range(0,GameGlobalData.randomColorList.Count)];

							tempObject.hexaObjectAttribute.colorType = rand;

							tempObject.ChangeColor(rand);
                            
							reset =	ObjectUtils.Instance.isStreak_1(i, j);
						}
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Rebuilds dropPointList from the drop string and turns each point into a weighted pick table:
	/// an entry with dropRate 30 is added 30 times. Colours are appended to dropAbleColor per point
	/// and added once each to randomColorList. Callers must have cleared dropAbleColor, since new
	/// point lists are appended at the end.
	/// </summary>
	void SettingDropRate(string dropRateData)
	{
		if (dropPointList != null)
		{
			dropPointList.Clear();
			dropPointList = null;
		}
			
		
		
			dropPointList = DataParsingManager.Instance.ParseDropBlockString(dropRateData);
			
			if (GetRandomBlockList == null)
			{
				GetRandomBlockList = new List<List<DropObjectType>>();
			}
			else
			{
				GetRandomBlockList.Clear();
			}

			for (int i = 0; i < dropPointList.Count; i++)
			{
				GameGlobalData.dropAbleColor.Add(new List<int>());
				GetRandomBlockList.Add(new List<DropObjectType>());
				for (int j = 0; j < dropPointList[i].Count; j++)
				{
					for (int k = 0; k < dropPointList[i][j].dropRate; k++)
					{
						// TopSpin_1 is rewritten to TopSpin with modeIndex 1 on the first copy;
						// later copies of the same entry then read TopSpin and are added
						// unchanged.
						if(dropPointList[i][j].dropObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin_1)
						{
							dropPointList[i][j].dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
							dropPointList[i][j].dropObjectType.modeIndex = 1;
						}
						// Example: a point with Red at rate 30 and Blue at rate 20 gives 50 pick
						// entries and 50 colour ints, and adds Red and Blue to randomColorList
						// once each.
						GetRandomBlockList[i].Add(dropPointList[i][j].dropObjectType);
						if (dropPointList[i][j].dropObjectType.colorType != HexaObjectDefine.ColorType.None)
						{
							GameGlobalData.dropAbleColor[i].Add((int)dropPointList[i][j].dropObjectType.colorType);
							if (GameGlobalData.randomColorList.IndexOf(dropPointList[i][j].dropObjectType.colorType) == -1 && dropPointList[i][j].dropObjectType.colorType != 0)
							{
								GameGlobalData.randomColorList.Add(dropPointList[i][j].dropObjectType.colorType);
							}
						}
					}
				}
			}
		
		
	}

    /// <summary>
    /// Adds one colour not yet dropping: the first of Red, Orange, Yellow, Green, Blue, Purple,
    /// Pink missing from randomColorList. Twenty Normal entries of it go into every drop point and
    /// pick table. With Red, Blue and Green present, Orange is added. Once seven colours are
    /// present, nothing changes.
    /// </summary>
    public void AddDropColoList()
    {
        
        if (GameGlobalData.randomColorList.Count == 7)
            return;

        List<HexaObjectDefine.ColorType> tempColorList = new List<HexaObjectDefine.ColorType>();
        tempColorList.Add(HexaObjectDefine.ColorType.Red);
        tempColorList.Add(HexaObjectDefine.ColorType.Orange);
        tempColorList.Add(HexaObjectDefine.ColorType.Yellow);
        tempColorList.Add(HexaObjectDefine.ColorType.Green);
        tempColorList.Add(HexaObjectDefine.ColorType.Blue);
        tempColorList.Add(HexaObjectDefine.ColorType.Purple);
        tempColorList.Add(HexaObjectDefine.ColorType.Pink);


        for (int i = 0; i < GameGlobalData.randomColorList.Count; i++)
        {
            tempColorList.Remove(GameGlobalData.randomColorList[i]);
        }
        GameGlobalData.randomColorList.Add(tempColorList[0]);

        

        for (int i = 0; i < dropPointList.Count; i++)
        {
            for(int j = 0; j < 20; j++)
            {
                DropRateObject tempDropObject = new DropRateObject();
                tempDropObject.dropObjectType = new DropObjectType();
                tempDropObject.dropObjectType.blockType = HexaObjectDefine.BlockType.Normal;
                tempDropObject.dropObjectType.colorType = tempColorList[0];
                tempDropObject.dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;
                dropPointList[i].Add(tempDropObject);
                GetRandomBlockList[i].Add(tempDropObject.dropObjectType);
            }
        }
        
        

    }

    /// <summary>
    /// Finale drop tables: each point keeps only its distinct obstacle entries and gets one Normal
    /// block of each of the seven colours. A table with 40 Red and 10 copies of one TopSpin entry
    /// becomes that TopSpin plus 7 colours, 8 entries in total.
    /// </summary>
    private void SettingFinaleDropMode()
    {
        int i = 0;
        int j = 0;

        List<HexaObjectDefine.ColorType> tempColorList = new List<HexaObjectDefine.ColorType>();
        tempColorList.Add(HexaObjectDefine.ColorType.Red);
        tempColorList.Add(HexaObjectDefine.ColorType.Orange);
        tempColorList.Add(HexaObjectDefine.ColorType.Yellow);
        tempColorList.Add(HexaObjectDefine.ColorType.Green);
        tempColorList.Add(HexaObjectDefine.ColorType.Blue);
        tempColorList.Add(HexaObjectDefine.ColorType.Purple);
        tempColorList.Add(HexaObjectDefine.ColorType.Pink);
        if (GetRandomBlockList.Count > 0)
        {
            for (i = 0; i < GetRandomBlockList.Count; i++)
            {
                CheckObastacleDrop(GetRandomBlockList[i]);
                for (j = 0; j < tempColorList.Count; j++)
                {
                    DropObjectType temp = new DropObjectType();
                    temp.blockType = HexaObjectDefine.BlockType.Normal;
                    temp.colorType = tempColorList[j];
                    temp.obstacleType = HexaObjectDefine.ObstacleType.None;
                    GetRandomBlockList[i].Add(temp);
                }
            }
        }
    }

    /// <summary>
    /// Entries that Contains sees as equal collapse into one, so the dropRate copies
    /// SettingDropRate made of an obstacle entry become a single entry, and plain blocks without an
    /// obstacle are dropped.
    /// </summary>
    private void CheckObastacleDrop(List<DropObjectType> dropDatas)
    {
        List<DropObjectType> tempDrop = new List<DropObjectType>();

        for (int i = 0; i < dropDatas.Count; i++)
        {
            if (dropDatas[i].obstacleType != HexaObjectDefine.ObstacleType.None)
            {
                if (!tempDrop.Contains(dropDatas[i]))
                    tempDrop.Add(dropDatas[i]);
            }
        }

        dropDatas.Clear();
        if (tempDrop.Count > 0)
        {
            for(int i = 0; i < tempDrop.Count; i++)
            {
                dropDatas.Add(tempDrop[i]);
            }
        }
    }

    /// <summary>
    /// Rebuilds PocketList by scanning columns 0 to 4 and rows 0 to maxPositionY for PocketBall
    /// blocks, then activates the first group; callers reset poketIndex to 0 beforehand so that
    /// group is modeIndex 1.
    /// </summary>
    void SettingMode()
    {
        if (PocketList == null)
        {
            PocketList = new List<HexaObject>();
        }
        else
        {
            PocketList.Clear();
        }

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < CreateManager.Instance.maxPositionY+1; j++)
            {
                if (GlobalDataManager.Instance.BlockDataList.ContainsKey(CreateManager.Instance.XYString(i, j)) && GlobalDataManager.Instance.BlockDataList[CreateManager.Instance.XYString(i, j)] != null)
                {
                    if (GlobalDataManager.Instance.BlockDataList[CreateManager.Instance.XYString(i, j)].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                    {
                        PocketList.Add(GlobalDataManager.Instance.BlockDataList[CreateManager.Instance.XYString(i, j)]);
                    }
                }
            }
        }

        SetPoketIndex();


        
    }

    /// <summary>
    /// Moves poketIndex on by one and activates every pocket with that modeIndex; if no pocket has
    /// that index, nothing is activated.
    /// </summary>
    public void SetPoketIndex()
    {
        poketIndex++;
        for(int i = 0; i < PocketList.Count; i++)
        {
            if(PocketList[i].hexaObjectAttribute.modeIndex == poketIndex)
            {
                PocketList[i].GetComponent<Pocket_Block>().isActive = true;
                PocketList[i].GetComponent<Pocket_Block>().SetActive();
            }
        }
    }

    /// <summary>
    /// Calls InitTile on every tile of the board, skipping empty cells.
    /// </summary>
    public void InitTile()
	{
		for(int y = 0 ; y < CreateManager.Instance.maxPositionY+1; y++)
		{
			for(int x = 0 ; x < 5; x++)
			{
				TileObject tempObj = CreateManager.Instance.SelectTileData(x,y);
				if (tempObj != null )
				{	
					tempObj.InitTile();
				}
			}
		}
	}

	/// <summary>
	/// Collects the path tiles (plain Pogo_Tile and every sand variant), finds the start and end
	/// pogo blocks, and sets each path tile's image from the directions of the tiles before and
	/// after it. The tile whose tileIndex equals the path length is the last one, and it looks for
	/// the end tile instead of a next path tile.
	/// </summary>
	void SettingPogoTile()
	{
		if(PogoTileList == null)
		{
			PogoTileList = new List<TileObject>();
		}
		else {
			PogoTileList.Clear();
		}
		for(int y = 0 ; y < CreateManager.Instance.maxPositionY+1; y++)
		{
			for(int x = 0 ; x < 5; x++)
			{
				TileObject tempObj = CreateManager.Instance.SelectTileData(x,y);
				if (tempObj != null )
				{
					if(tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1
						|| tempObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1)
					{
						PogoTileList.Add(tempObj);
					}
				} 
				HexaObject tempObj2 = CreateManager.Instance.SelectBlockData(x,y);
				if(tempObj2 != null)
				{
					if(tempObj2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_Start)
					{
						pogoObject = tempObj2;
					}
				}

				if(tempObj2 != null)
				{
					if(tempObj2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_End)
					{
						pogoGoalObject = tempObj2;
					}
				}
			}
		}
		// pogoTileCount and the last-tile test both assume tileIndex runs from 1 to the number of
		// path tiles with no gaps.
		pogoTileCount = PogoTileList.Count;

		for(int i = 0; i < PogoTileList.Count; i++)
		{
			int beforIdx = -1;
            int afterIdx = -1;
			if(PogoTileList.Count == PogoTileList[i].tileObjectAttribute.tileIndex)
			{
				beforIdx = FindBeforTile(PogoTileList[i]);
				afterIdx = FindAfterTile(PogoTileList[i],true);

				SetPogoTileImage(PogoTileList[i],beforIdx,afterIdx);
			}
			else {
				beforIdx = FindBeforTile(PogoTileList[i]);
				afterIdx = FindAfterTile(PogoTileList[i]);
				SetPogoTileImage(PogoTileList[i],beforIdx,afterIdx);
			}
		}
	}

	/// <summary>
	/// Direction codes 1 to 6 are Top, RightTop, RightDown, Down, LeftDown, LeftTop, and each
	/// unordered pair picks one PogoTile sprite, so entering from 2 and leaving by 1 looks the same
	/// as the reverse. Plain Pogo_Tile gets the sprite at once, sand tiles keep it in
	/// tempPogoImage, and any pair involving 0 (no neighbour found) sets no image.
	/// </summary>
	void SetPogoTileImage(TileObject tile, int beforIdx, int AfterIdx)
	{
		tile.pogoBeforIDX = beforIdx;
		if (beforIdx == 1 && AfterIdx == 2 || beforIdx == 2 && AfterIdx == 1)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[11];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[11];
			}
		
		}
		else if (beforIdx == 1 && AfterIdx == 3 || beforIdx == 3 && AfterIdx == 1)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[3];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[3];
			}
			
		}
		else if (beforIdx == 1 && AfterIdx == 4 || beforIdx == 4 && AfterIdx == 1)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[0];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[0];
			}
			
		}
		else if (beforIdx == 1 && AfterIdx == 5 || beforIdx == 5 && AfterIdx == 1)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[5];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[5];
			}
			
		}
		else if (beforIdx == 1 && AfterIdx == 6 || beforIdx == 6 && AfterIdx == 1)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[12];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[12];
			}
			
		}
		else if (beforIdx == 2 && AfterIdx == 3 || beforIdx == 3 && AfterIdx == 2)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[9];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[9];
			}
			
		}
		else if (beforIdx == 2 && AfterIdx == 4 || beforIdx == 4 && AfterIdx == 2)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[4];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[4];
			}
			
		}
		else if (beforIdx == 2 && AfterIdx == 5 || beforIdx == 5 && AfterIdx == 2)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[2];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[2];
			}
			
		}
		else if (beforIdx == 2 && AfterIdx == 6 || beforIdx == 6 && AfterIdx == 2)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[6];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[6];
			}
			
		}
		else if (beforIdx == 3 && AfterIdx == 4 || beforIdx == 4 && AfterIdx == 3)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[14];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[14];
			}
			
		}
		else if (beforIdx == 3 && AfterIdx == 5 || beforIdx == 5 && AfterIdx == 3)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[7];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[7];
			}
			
		}
		else if (beforIdx == 3 && AfterIdx == 6 || beforIdx == 6 && AfterIdx == 3)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[1];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[1];
			}
			
		}
		else if (beforIdx == 4 && AfterIdx == 5 || beforIdx == 5 && AfterIdx == 4)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[13];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[13];
			}
			
		}
		else if (beforIdx == 4 && AfterIdx == 6 || beforIdx == 6 && AfterIdx == 4)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[8];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[8];
			}
			
		}
		else if (beforIdx == 5 && AfterIdx == 6 || beforIdx == 6 && AfterIdx == 5)
		{
			if(tile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
			{
				tile.IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTile[10];
			}
			else {
				tile.tempPogoImage = ImageManager.Instance.PogoTile[10];
			}
			
		}
	}

	/// <summary>
	/// Returns the direction code of the tile before this one, or 0 if there is none. Tile 1 looks
	/// for an adjacent Pogo_Tile_Start and sets that tile's pointer with SetPogoStartTile(code -
	/// 1); other tiles look for an adjacent pogo tile with tileIndex one lower. When several
	/// neighbours match, the last direction checked (LeftTop) wins.
	/// </summary>
	int FindBeforTile(TileObject tile)
	{
		int retValue = 0;
		DataPos UpPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.Top);
		DataPos RTPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.RightTop);
		DataPos RDPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.RightDown);
		DataPos DownPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.Down);
		DataPos LDPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
		DataPos LTPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.LeftTop);

		if(tile.tileObjectAttribute.tileIndex == 1)
		{
			TileObject beforTile = null;
			//Beforetile is pogostart tile ? check && set
			if(UpPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(UpPos.x,UpPos.y);
				if(beforTile != null)
				{
					if(beforTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
					{
						retValue = 1;
						beforTile.SetPogoStartTile(0);
					}
				}
			}
			if(RTPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(RTPos.x,RTPos.y);
				if(beforTile != null)
				{
					if(beforTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
					{
						retValue = 2;
						beforTile.SetPogoStartTile(1);
					}
				}
			}
			if(RDPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(RDPos.x,RDPos.y);
				if(beforTile != null)
				{
					if(beforTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
					{
						retValue = 3;
						beforTile.SetPogoStartTile(2);
					}
				}
			}
			if(DownPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(DownPos.x,DownPos.y);
				if(beforTile != null)
				{
					if(beforTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
					{
						retValue = 4;
						beforTile.SetPogoStartTile(3);
					}
				}
			}
			if(LDPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(LDPos.x,LDPos.y);
				if(beforTile != null)
				{
					if(beforTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
					{
						retValue = 5;
						beforTile.SetPogoStartTile(4);
					}
				}
			}
			if(LTPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(LTPos.x,LTPos.y);
				if(beforTile != null)
				{
					if(beforTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
					{
						retValue = 6;
						beforTile.SetPogoStartTile(5);
					}
				}
			}
			
		}
		else {
			TileObject beforTile = null;
			
			if(UpPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(UpPos.x,UpPos.y);
				if(beforTile != null)
				{
					if(beforTile.isPogoTile && beforTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex - 1)
					{
						retValue = 1;
						
					}
				}
				
			}
			
			if(RTPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(RTPos.x,RTPos.y);
				if(beforTile != null)
				{
					if(beforTile.isPogoTile && beforTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex - 1)
					{
						retValue = 2;
					}
				}
			}
			if(RDPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(RDPos.x,RDPos.y);
				if(beforTile != null)
				{
					if(beforTile.isPogoTile && beforTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex - 1)
					{
						retValue = 3;
					}
				}
			}
			if(DownPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(DownPos.x,DownPos.y);
				if(beforTile != null)
				{
					if(beforTile.isPogoTile && beforTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex - 1)
					{
						retValue = 4;
					}
				}
			}
			if(LDPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(LDPos.x,LDPos.y);
				if(beforTile != null)
				{
					if(beforTile.isPogoTile && beforTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex - 1)
					{
						retValue = 5;
					}
				}
			}
			if(LTPos != null)
			{
				beforTile = CreateManager.Instance.SelectTileData(LTPos.x,LTPos.y);
				if(beforTile != null)
				{
					if(beforTile.isPogoTile && beforTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex - 1)
					{
						retValue = 6;
					}
				}
			}
		}

		
		return retValue;
	}

	/// <summary>
	/// Returns the direction code of the next tile. With isEnd, it looks for the adjacent
	/// Pogo_Tile_End, records it as PogoEndTile and stores in it the direction pointing back: 1↔4,
	/// 2↔5, 3↔6, so an end tile found above gets 4. Without isEnd, it looks for the adjacent pogo
	/// tile with tileIndex one higher.
	/// </summary>
	int FindAfterTile(TileObject tile, bool isEnd = false)
	{
		int retValue = 0;
		DataPos UpPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.Top);
		DataPos RTPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.RightTop);
		DataPos RDPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.RightDown);
		DataPos DownPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.Down);
		DataPos LDPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
		DataPos LTPos = ObjectUtils.Instance.GetPositionType(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, ObjectUtils.PositionType.LeftTop);

		if(isEnd)
		{
			TileObject afterTile = null;
			
			if(UpPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(UpPos.x,UpPos.y);
				if(afterTile != null)
				{
					if(afterTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
					{
						retValue = 1;
						afterTile.pogoBeforIDX = 4;
						PogoEndTile = afterTile;
						
					}
				}
			}
			if(RTPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(RTPos.x,RTPos.y);
				if(afterTile != null)
				{
					if(afterTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
					{
						retValue = 2;
						afterTile.pogoBeforIDX = 5;
						PogoEndTile = afterTile;
						
					}
				}
			}
			if(RDPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(RDPos.x,RDPos.y);
				if(afterTile != null)
				{
					if(afterTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
					{
						retValue = 3;
						afterTile.pogoBeforIDX = 6;
						PogoEndTile = afterTile;
					}
				}
			}
			if(DownPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(DownPos.x,DownPos.y);
				if(afterTile != null)
				{
					if(afterTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
					{
						retValue = 4;
						afterTile.pogoBeforIDX = 1;
						PogoEndTile = afterTile;
						
					}
				}
			}
			if(LDPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(LDPos.x,LDPos.y);
				if(afterTile != null)
				{
					if(afterTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
					{
						retValue = 5;
						afterTile.pogoBeforIDX = 2;
						
						PogoEndTile = afterTile;
					}
				}
			}
			if(LTPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(LTPos.x,LTPos.y);
				if(afterTile != null)
				{
					if(afterTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
					{
						retValue = 6;
						afterTile.pogoBeforIDX = 3;
						
						PogoEndTile = afterTile;
					}
				}
			}
		}
		else {
			TileObject afterTile = null;
			if(UpPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(UpPos.x,UpPos.y);
				if(afterTile != null)
				{
					if(afterTile.isPogoTile && afterTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex + 1)
					{
						retValue = 1;
					}
				}
			}
			if(RTPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(RTPos.x,RTPos.y);
				if(afterTile != null)
				{
					if(afterTile.isPogoTile && afterTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex + 1)
					{
						retValue = 2;
					}
				}
			}
			if(RDPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(RDPos.x,RDPos.y);
				if(afterTile != null)
				{
					if(afterTile.isPogoTile && afterTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex + 1)
					{
						retValue = 3;
					}
				}
			}
			if(DownPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(DownPos.x,DownPos.y);
				if(afterTile != null)
				{
					if(afterTile.isPogoTile && afterTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex + 1)
					{
						retValue = 4;
					}
				}
			}
			if(LDPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(LDPos.x,LDPos.y);
				if(afterTile != null)
				{
					if(afterTile.isPogoTile && afterTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex + 1)
					{
						retValue = 5;
					}
				}
			}
			if(LTPos != null)
			{
				afterTile = CreateManager.Instance.SelectTileData(LTPos.x,LTPos.y);
				if(afterTile != null)
				{
					if(afterTile.isPogoTile && afterTile.tileObjectAttribute.tileIndex == tile.tileObjectAttribute.tileIndex + 1)
					{
						retValue = 6;
					}
				}
			}
		}
		return retValue;
	}

    /// <summary>
    /// True when (x, y) is the neighbour of block in some direction and that edge has a fence on
    /// either side: the block's tile at index i or the neighbour's at (i + 3) mod 6. A cell that is
    /// not adjacent returns false.
    /// </summary>
    bool CheckFenceBypogo(HexaObject block, int x, int y)
    {
        DataPos pos = new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        DataPos tempPos = null;
        
        TileObject tile_1 = CreateManager.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        TileObject tile_2 = null;

        tempPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        if (tempPos != null && tempPos.x == x && tempPos.y == y)
        {
            if (tile_1.isFence[0])
            {
                return true;
            }
            tile_2 = CreateManager.Instance.SelectTileData(tempPos.x, tempPos.y);
            if (tile_2.isFence[3])
            {
                return true;
            }
        }

        tempPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        if (tempPos != null && tempPos.x == x && tempPos.y == y)
        {
            if (tile_1.isFence[1])
            {
                return true;
            }
            tile_2 = CreateManager.Instance.SelectTileData(tempPos.x, tempPos.y);
            if (tile_2.isFence[4])
            {
                return true;
            }
        }

        tempPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        if (tempPos != null && tempPos.x == x && tempPos.y == y)
        {
            if (tile_1.isFence[2])
            {
                return true;
            }
            tile_2 = CreateManager.Instance.SelectTileData(tempPos.x, tempPos.y);
            if (tile_2.isFence[5])
            {
                return true;
            }
        }

        tempPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        if (tempPos != null && tempPos.x == x && tempPos.y == y)
        {
            if (tile_1.isFence[3])
            {
                return true;
            }
            tile_2 = CreateManager.Instance.SelectTileData(tempPos.x, tempPos.y);
            if (tile_2.isFence[0])
            {
                return true;
            }
        }

        tempPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        if (tempPos != null && tempPos.x == x && tempPos.y == y)
        {
            if (tile_1.isFence[4])
            {
                return true;
            }
            tile_2 = CreateManager.Instance.SelectTileData(tempPos.x, tempPos.y);
            if (tile_2.isFence[1])
            {
                return true;
            }
        }

        tempPos = ObjectUtils.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        if (tempPos != null && tempPos.x == x && tempPos.y == y)
        {
            if (tile_1.isFence[5])
            {
                return true;
            }
            tile_2 = CreateManager.Instance.SelectTileData(tempPos.x, tempPos.y);
            if (tile_2.isFence[2])
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Runs on each settled turn of a pogo level. It queues, in path order, every next plain
	/// Pogo_Tile holding a removable block with no layer or obstacle and no fence from the previous
	/// hop point, recursing one tile at a time. It then hops along the queue, or opens the turn
	/// normally when nothing can be hopped. Example: at index 1, tiles 2 and 3 qualify and tile 4
	/// has a layer, so two hops are queued and the index becomes 3.
	/// </summary>
	void CheckPogoStick()
	{
        // Reaching the last path tile with hops queued marks the pogo as cleared, and the index
        // goes past the count so this branch cannot fire again; with nothing queued it returns and
        // does nothing.
        if (pogoCurrentIdx == PogoTileList.Count)
        {
            if (pogoMoveAbleList.Count > 0)
            {
                isPogoClear = true;
                MoveAnimationPogo(true);
                pogoCurrentIdx++;
            }
            return;
        }
		bool isMatched = false;
		for(int i = 0; i < PogoTileList.Count; i++)
		{
			// Only tiles whose type is plain Pogo_Tile match, so a path tile still of a sand type
			// stops the chain at that point.
			if(PogoTileList[i].tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile && pogoCurrentIdx+1 == PogoTileList[i].tileObjectAttribute.tileIndex)
			{
				HexaObject tempBlock = CreateManager.Instance.SelectBlockData(PogoTileList[i].tileObjectAttribute.x,PogoTileList[i].tileObjectAttribute.y);
				
				if(tempBlock != null)
				{
					if(tempBlock.hexaObjectAttribute.isRemoveAble)
					{
						if(tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || tempBlock.hexaObjectAttribute.obstacleLayerType == 0)
						{
							if(tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.None)
							{
                                bool fenceCheck = false;
                                if (pogoMoveAbleList.Count > 0)
                                {
                                    // A fence is checked from the last queued block, or from the
                                    // pogo itself before any are queued, because the hops go from
                                    // one to the next.
                                    fenceCheck = CheckFenceBypogo(pogoMoveAbleList[pogoMoveAbleList.Count - 1], tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
                                }
                                else
                                {
                                    fenceCheck = CheckFenceBypogo(pogoObject, tempBlock.hexaObjectAttribute.x, tempBlock.hexaObjectAttribute.y);
                                }

                                if (fenceCheck == false)
                                {

                                    pogoMoveCount++;
                                    pogoMoveAbleList.Add(tempBlock);
                                    isMatched = true;
                                }

							}
						}
					}
				}
				
			}
			
		}
		if(isMatched)
		{
			
			pogoCurrentIdx++;

			
			CheckPogoStick();
		}
		else {

			

			if(pogoMoveAbleList.Count > 0)
			{
				
				MoveAnimationPogo(true);
			}
			else {

				// With nothing to hop, the turn opens as in initGames (ReadyInput, boosters,
				// fish), except that bunnies do not move here; then out-of-moves handling runs,
				// which initGames skips for pogo levels.
				if (SwapAbleManager.Instance.CheckRemoveAble())
				{
					
					TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
					
					CheckingBoostItems();
					GameGlobalData.isCheckItemTurn = false;

                    CheckBubbleFish();

                }
				else {
					
					ShuffleManager.Instance.InitShuffle();
				}

				
				if (MoveManager.Instance.moveCount <= 0)
				{
					
					if (ShuffleManager.Instance.isShuffle())
					{
						if (GameGlobalData.INGAME_STATE != GameGlobalData.GAME_FAIL)
						{
							TimelineManager.Instance.SetEventType(TimelineManager.EventType.GameFailEnd);
						}
						GameGlobalData.INGAME_STATE = GameGlobalData.GAME_FAIL;
						
					}
					else {
						TimelineManager.Instance.SetEventType(TimelineManager.EventType.Shuffle_Fail);
						
					}
				}
			}

		}
	}

	/// <summary>
	/// Set when a hop lands and cleared by the next ReadyInput, which then replays the road effect.
	/// </summary>
	private bool isPogoMove = false;

	/// <summary>
	/// Hops the pogo onto each queued block in turn. The first hop waits 0.083 s, travels 0.4 s and
	/// lands at 0.483 s; later hops travel at once and land after 0.4 s. Each landed block joins
	/// matchList and leaves the queue. When the queue is empty, the next call either moves the pogo
	/// to the goal, when the path is cleared, or destroys matchList together with the pogo.
	/// </summary>
	void MoveAnimationPogo(bool isFirst)
	{
		if(pogoMoveAbleList.Count > 0)
		{
			// The pogo is pushed to z -120 so it draws over the blocks while hopping.
			pogoObject.transform.localPosition = new Vector3(pogoObject.transform.localPosition.x,pogoObject.transform.localPosition.y,-120);
			if(isFirst)
			{
				pogoObject.GetComponent<PogoStart_Block>().MovePogo(1);
				Observable.Timer(TimeSpan.FromSeconds(0.083f)).Subscribe(_ =>
				{
					AudioManager.PlayEffect(SoundCommon.POGO_BOUNCE);
					pogoObject.GetComponent<PogoStart_Block>().MovePogo(2);
					pogoObject.transform.DOMove(new Vector3(pogoMoveAbleList[0].transform.position.x, pogoMoveAbleList[0].transform.position.y,pogoObject.transform.position.z), 0.4f);
				});
				Observable.Timer(TimeSpan.FromSeconds(0.483f)).Subscribe(_ =>
				{
					isPogoMove = true;
					matchList.Add(pogoMoveAbleList[0]);

					pogoMoveAbleList[0].StartWildAni(true);
					
					pogoMoveAbleList.RemoveAt(0);
					if(pogoMoveAbleList.Count > 0)
					{
						pogoObject.GetComponent<PogoStart_Block>().InitPogo();
						MoveAnimationPogo(false);
					}
					else {
						pogoObject.GetComponent<PogoStart_Block>().MovePogo(3);
					}
				});
				// The follow-up only fires when the queue is empty by then. With two hops, the
				// second block is still queued at 0.683 s, so this timer does nothing, and the
				// second hop's own 0.6 s timer (1.083 s overall) makes the final call.
				Observable.Timer(TimeSpan.FromSeconds(0.683f)).Subscribe(_ =>
				{
					if(pogoMoveAbleList.Count == 0)
					{
						pogoObject.GetComponent<PogoStart_Block>().InitPogo();
						MoveAnimationPogo(false);
					}
				});
			}
			else {
				AudioManager.PlayEffect(SoundCommon.POGO_BOUNCE);
				pogoObject.GetComponent<PogoStart_Block>().MovePogo(2);
				pogoObject.transform.DOMove(new Vector3(pogoMoveAbleList[0].transform.position.x, pogoMoveAbleList[0].transform.position.y,pogoObject.transform.position.z), 0.4f);
				Observable.Timer(TimeSpan.FromSeconds(0.4f)).Subscribe(_ =>
				{
					isPogoMove = true;
                    matchList.Add(pogoMoveAbleList[0]);
					pogoMoveAbleList[0].StartWildAni(true);
					
					pogoMoveAbleList.RemoveAt(0);
					if(pogoMoveAbleList.Count > 0)
					{
						pogoObject.GetComponent<PogoStart_Block>().InitPogo();
						MoveAnimationPogo(false);
					}
					else {
						pogoObject.GetComponent<PogoStart_Block>().MovePogo(3);
					}
				});
				Observable.Timer(TimeSpan.FromSeconds(0.6f)).Subscribe(_ =>
				{
					if(pogoMoveAbleList.Count == 0)
					{
						pogoObject.GetComponent<PogoStart_Block>().InitPogo();
						MoveAnimationPogo(false);
					}
				});
			}
		}
		else if(isPogoClear){
			// The flag is cleared before the goal hop so that the next empty-queue call takes the
			// destroy branch instead.
			isPogoClear = false;
			
			MoveLastPosition();
		}
		else {
			// The landed blocks are destroyed with the pogo passed along, and the list is emptied
			// for the next turn.
			DestroyManager.Instance.DestoryBlocks_re(matchList, null, false, pogoObject);
			matchList.Clear();

		}
		
	}

	/// <summary>
	/// Set by CheckPogoStick when the chain reaches the last path tile; MoveAnimationPogo reads it
	/// once the queue is empty.
	/// </summary>
	bool isPogoClear = false;

	/// <summary>
	/// Final hop to the goal block (0.083 s wait, 0.4 s travel). At 0.3 s the ball pool quest count
	/// goes up and the goal plays its effect. At 0.683 s the goal scores 1000 and the pogo flies
	/// 0.7 s to PogoDestinationPosition, then leaves the pool, the landed blocks are destroyed, its
	/// board entry is deleted and the pogo goal is checked.
	/// </summary>
	void MoveLastPosition()
	{
		pogoObject.transform.localPosition = new Vector3(pogoObject.transform.localPosition.x,pogoObject.transform.localPosition.y,-120);
		pogoObject.GetComponent<PogoStart_Block>().MovePogo(1);
		AudioManager.PlayEffect(SoundCommon.POGO_BOUNCE);
		Observable.Timer(TimeSpan.FromSeconds(0.083f)).Subscribe(_ =>
		{
			AudioManager.PlayEffect(SoundCommon.POGO_BOUNCE);
			pogoObject.GetComponent<PogoStart_Block>().MovePogo(2);
			pogoObject.transform.DOMove(new Vector3(pogoGoalObject.transform.position.x, pogoGoalObject.transform.position.y,pogoObject.transform.position.z), 0.4f).OnComplete(()=>{
				AudioManager.PlayEffect(SoundCommon.POGO_FINISH);
				pogoObject.GetComponent<PogoStart_Block>().MovePogo(3);
			});
			
		});

		Observable.Timer(TimeSpan.FromSeconds(0.3f)).Subscribe(_ =>
		{
			GameGlobalData.quest_ballpool_remove += 1;
			pogoGoalObject.GetComponent<PogoEnd_Block>().SuccessEffectShow();
		});
		
		Observable.Timer(TimeSpan.FromSeconds(0.683f)).Subscribe(_ =>
		{
			ScoreManager.Instance.AddScore(1000,pogoGoalObject);
			pogoObject.GetComponent<PogoStart_Block>().InitPogo();

            pogoObject.SetTutorialBlock();

            pogoObject.transform.DOMove(GameGlobalData.PogoDestinationPosition.position, 0.7f).OnComplete(
				()=>
				{
					if(PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].IsSpawned(pogoObject.transform))
					{
						PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].Despawn(pogoObject.transform);
					}
					
					DestroyManager.Instance.DestoryBlocks_re(matchList);
					CreateManager.Instance.DeleteBlockData(pogoObject, true);
					matchList.Clear();
					GoalManager.Instance.CheckPogoMode();
				}
			);
		});
		
	}

	/// <summary>
	/// Starts the road effect by name, the same way ReadyInput does after a hop.
	/// </summary>
	public void ShowPogoLoad()
	{
		StartCoroutine("ShowLoadEffect");
	}

	/// <summary>
	/// Spawns a road marker on each path tile in tileIndex order, 0.05 s apart, then one on the end
	/// tile; after 1 s the hint timer is reset and all markers return to the pool. Each marker
	/// turns by -60° × (code - 1): code 2 gives -60°, code 5 gives 120° (that is, -240°), code 6
	/// gives 60°.
	/// </summary>
	private IEnumerator ShowLoadEffect()
	{
		List<Transform> trList = new List<Transform>();
		Transform trFx = null;
		for(int i = 0; i < PogoTileList.Count; i++)
		{
			// Each index from 1 to the count must exist, or Find returns null and the position
			// lookup throws.
			TileObject tile = PogoTileList.Find(Item=>Item.GetComponent<TileObjectAttribute>().tileIndex == i+1);
			trFx = PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].Spawn("FX_BallPoolRoad");
			trFx.localPosition = ObjectUtils.Instance.GetPosFX_Tile(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y, 0);
			
			if(tile.pogoBeforIDX == 1)
			{
				trFx.Rotate(0,0,0);
			}
			else if(tile.pogoBeforIDX == 2)
			{
				trFx.Rotate(0,0,-60);
			}
			else if(tile.pogoBeforIDX == 3)
			{
				trFx.Rotate(0,0,-120);
			}
			else if(tile.pogoBeforIDX == 4)
			{
				trFx.Rotate(0,0,180);
			}
			else if(tile.pogoBeforIDX == 5)
			{
				trFx.Rotate(0,0,120);
			}
			else if(tile.pogoBeforIDX == 6)
			{
				trFx.Rotate(0,0,60);
			}

			trList.Add(trFx);
			yield return new WaitForSeconds(0.05f);
		}
		// The end tile's pointer was written by FindAfterTile, so PogoEndTile must have been found
		// during SettingPogoTile.
		Transform trFxEnd = PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].Spawn("FX_BallPoolRoad");
		trFxEnd.localPosition = ObjectUtils.Instance.GetPosFX_Tile(PogoEndTile.tileObjectAttribute.x, PogoEndTile.tileObjectAttribute.y, 0);

		if(PogoEndTile.pogoBeforIDX == 1)
		{
			trFxEnd.Rotate(0,0,0);
		}
		else if(PogoEndTile.pogoBeforIDX == 2)
		{
			trFxEnd.Rotate(0,0,-60);
		}
		else if(PogoEndTile.pogoBeforIDX == 3)
		{
			trFxEnd.Rotate(0,0,-120);
		}
		else if(PogoEndTile.pogoBeforIDX == 4)
		{
			trFxEnd.Rotate(0,0,180);
		}
		else if(PogoEndTile.pogoBeforIDX == 5)
		{
			trFxEnd.Rotate(0,0,120);
		}
		else if(PogoEndTile.pogoBeforIDX == 6)
		{
			trFxEnd.Rotate(0,0,60);
		}

		trList.Add(trFxEnd);

		yield return new WaitForSeconds(1.0f);

		resetPogoFX();

		for(int i = 0; i < trList.Count; i++)
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].IsSpawned(trList[i]))
			{
				PathologicalGames.PoolManager.Pools["PoolManager_GameBlock"].Despawn(trList[i]);
			}
		}
	}

	#region BoosterQueue

	/// <summary>
	/// Names the slots of waitingBoosters, in the same index order.
	/// </summary>
	private enum BoosterType
    {
		BOOMERANG,
		ROCKET,
		TNT,
		TURTLE,
		UF0,
		MOVE3,
		MOVE1,
		MAX,
    }

	[Header("BoosterQueue")]
	[SerializeField] private UnityEngine.Transform fxPivot;

	/// <summary>
	/// Set back to true by InitBooster and cleared at the first CheckingBoostItems call.
	/// </summary>
	private bool isFirstSpawnTime = true;
	
	/// <summary>
	/// [0]:부메랑
	/// [1]:로켓
	/// [2]:TNT
	/// [3]:거북이
	/// [4]:UFO
	/// [5]:+3
	/// [6]:+1
	/// </summary>
	private int[] waitingBoosters = new int[7];

	/// <summary>
	/// Moves the level started with; GameStart sets it, and move boosters add to it when they are
	/// paid out.
	/// </summary>
	public int givenMoveCount;

	/// <summary>
	/// Empties all seven booster slots and then runs the two start-item hooks that can queue
	/// boosters; development builds log every slot by name.
	/// </summary>
	private void InitBooster()
	{
		isFirstSpawnTime = true;

		for (int i = 0; i < 7; ++i)
				waitingBoosters[i] = 0;

		InitStartItems();
		InitOneClearBooster();

		if (Version_TP.Instance.isDevVersion)
		{
			Debug.Log(">> BOOSTER <<");
			for(int i = 0; i < 7; ++i)
				Debug.LogFormat("{0} : {1}", (BoosterType)i, waitingBoosters[i]);
		}
	}

	private void InitStartItems()
	{
	}

	private void InitOneClearBooster()
	{
	}

	/// <summary>
	/// Pays out queued move boosters: each queued MOVE3 adds 3 moves and each MOVE1 adds 1, and
	/// both slots are emptied. givenMoveCount grows by a flat 3 or 1 per kind, so two queued MOVE3
	/// add 6 moves and 3 to givenMoveCount. Other booster kinds are left in their slots.
	/// </summary>
	private void CheckingBoostItems()
	{
		if (isFirstSpawnTime)
			isFirstSpawnTime = false;

		if (IsBoosterQueued() == false)
			return;

		if (waitingBoosters[(int)BoosterType.MOVE3] > 0)
		{
			Singleton<MoveManager>.Instance.AddMoveCount(waitingBoosters[(int)BoosterType.MOVE3] * 3);

			waitingBoosters[(int)BoosterType.MOVE3] = 0;

			givenMoveCount += 3;
		}

		if (waitingBoosters[(int)BoosterType.MOVE1] > 0)
		{
			Singleton<MoveManager>.Instance.AddMoveCount(waitingBoosters[(int)BoosterType.MOVE1]);

			waitingBoosters[(int)BoosterType.MOVE1] = 0;

			givenMoveCount += 1;
		}
	}

	/// <summary>
	/// True when the seven slot counts add up to more than 0.
	/// </summary>
	private bool IsBoosterQueued()
    {
		int sum = 0;
		
		for (int i = 0; i < 7; ++i)
			sum += waitingBoosters[i];

		return sum > 0;
    }


	/// <summary>
	/// 사용할 부스터를 반환(무브 부스터는 제외함)
	/// </summary>
	private GameManager.BoosterType GetTopBoosteType()
	{
		// Priority among block boosters is UFO, then turtle, TNT, rocket and boomerang; MAX means
		// none is queued, and move boosters are never returned.
		if (waitingBoosters[(int)BoosterType.UF0] > 0)
			return BoosterType.UF0;
		
		if (waitingBoosters[(int)BoosterType.TURTLE] > 0)
			return BoosterType.TURTLE;

		if (waitingBoosters[(int)BoosterType.TNT] > 0)
			return BoosterType.TNT;

		if (waitingBoosters[(int)BoosterType.ROCKET] > 0)
			return BoosterType.ROCKET;

		if (waitingBoosters[(int)BoosterType.BOOMERANG] > 0)
			return BoosterType.BOOMERANG;

		return BoosterType.MAX;
	}

	/// <summary>
	/// Plays the booster sound, shows the creation effect at the block for 0.5 s and turns the
	/// block into a Rainbow block.
	/// </summary>
	private void ChangeWildBlock(HexaObject changeBlock)
    {
		AudioManager.PlayEffect(SoundCommon.START_BOOSTER);

		Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_WILD_CREATION);
		createFX.localPosition = ObjectUtils.Instance.GetPosFX(changeBlock.hexaObjectAttribute.x, changeBlock.hexaObjectAttribute.y);
		Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
			 {
				 PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
			 }
		});
		// ChangeBlock returns the block now in the cell, which is kept in changeBlock.
		changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Rainbow);
	}

	/// <summary>
	/// Chooses the creation effect by the block's colour, shows it for 0.5 s and turns the block
	/// into a Star block. Only the seven named colours have an effect, so the block must have one
	/// of them, or createFX stays null and setting its position throws.
	/// </summary>
	private void ChangeTrutleBlock(HexaObject changeBlock)
	{

		AudioManager.PlayEffect(SoundCommon.START_BOOSTER);
		Transform createFX = null;
		if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_RED);
		}
		else if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_ORANGE);
		}
		else if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_YELLOW);
		}
		else if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_GREEN);
		}
		else if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_BLUE);
		}
		else if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_VIOLET);
		}
		else if(changeBlock.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TURTLE_CREATION_PINK);
		}

		createFX.localPosition = ObjectUtils.Instance.GetPosFX(changeBlock.hexaObjectAttribute.x, changeBlock.hexaObjectAttribute.y);
		Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
			 {
				 PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
			 }
		});
		changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Star);
	}

	/// <summary>
	/// The block is changed to Triangle before the effect is built, because the effect copies the
	/// new block's sprite.
	/// </summary>
	private void ChangeTNTBlock(HexaObject changeBlock)
	{
		AudioManager.PlayEffect(SoundCommon.START_BOOSTER);

		changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Triangle);

		Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_TNT_CREATION);
		createFX.Find("BlockTNT").Find("tnt_b").GetComponent<SpriteRenderer>().sprite = changeBlock.GetComponent<HexaObject>().objImg.sprite;
		createFX.localPosition = ObjectUtils.Instance.GetPosFX(changeBlock.hexaObjectAttribute.x, changeBlock.hexaObjectAttribute.y);
		AudioManager.PlayEffect(SoundCommon.ROCKET_CREATIVE);
		Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
			 {
				 PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
			 }
		});
	}

	/// <summary>
	/// Changes the block to Fly, then nests the creation effect under a pooled mover at local z -4,
	/// so the mover's position places it; both go back to the pool after 0.5 s.
	/// </summary>
	private void ChangeBoomerangBlock(HexaObject changeBlock)
	{
		AudioManager.PlayEffect(SoundCommon.START_BOOSTER);

		changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Fly);

		Transform effectMover = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_EFFECT_MOVER);

		Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_BLOCK_2X2_CREATION);
		createFX.Find("Boomerang").GetComponent<SpriteRenderer>().sprite = changeBlock.GetComponent<HexaObject>().objImg.sprite;
		createFX.SetParent(effectMover, false);
		createFX.SetAsLastSibling();
		createFX.localPosition = new Vector3(0, 0, -4f);
		effectMover.localPosition = ObjectUtils.Instance.GetPosFX(changeBlock.hexaObjectAttribute.x, changeBlock.hexaObjectAttribute.y);
		Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
			{
				 PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
			}

			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(effectMover))
			{
				 PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(effectMover);
			}
		});
	}

	/// <summary>
	/// Picks one of three stripe directions with equal chance, changes the block and shows the
	/// matching rocket effect with a sprite chosen by the block's colour. The block stays hidden
	/// for 0.5 s while the effect plays, and the effect goes back to the pool after 1 s.
	/// </summary>
	private void ChangeRocketBlock(HexaObject changeBlock)
	{
		AudioManager.PlayEffect(SoundCommon.START_BOOSTER);

		// Integer Random.Range excludes its upper bound, so stripeIndex is 0, 1 or 2.
		int stripeIndex = UnityEngine.Random.Range(0, 3);

		if (stripeIndex == 0)
		{
			changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Stripe1, false, false);
		}
		else if (stripeIndex == 1)
		{
			changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Stripe2, false, false);
		}
		else
		{
			changeBlock = ObjectUtils.Instance.ChangeBlock(changeBlock, HexaObjectDefine.BlockType.Stripe3, false, false);
		}

		Transform createFX = null;

		if (stripeIndex == 0)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_ROCKET_CREATION);
			// The sprite index is 16 plus the colour's enum value, read after the change so it
			// matches the new block.
			createFX.Find("BlockRocet").Find("Rocet").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.SpecialBlock[16 + (int)changeBlock.hexaObjectAttribute.colorType];
		}
		else if (stripeIndex == 1)
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_ROCKET_CREATION_RIGHT);
			createFX.Find("BlockRocet").Find("Rocet").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.SpecialBlock[16 + (int)changeBlock.hexaObjectAttribute.colorType];
		}
		else
		{
			createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(GameUtils.Instance.PREFAB_ROCKET_CREATION_LEFT);
			createFX.Find("BlockRocet").Find("Rocet").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.SpecialBlock[16 + (int)changeBlock.hexaObjectAttribute.colorType];
		}

		createFX.localPosition = ObjectUtils.Instance.GetPosFX(changeBlock.hexaObjectAttribute.x, changeBlock.hexaObjectAttribute.y);
		changeBlock.SetActive(false);
		Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
		{
			changeBlock.SetActive(true);
		});

		Observable.Timer(TimeSpan.FromSeconds(1f)).Subscribe(_ =>
		{
			if(PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
			{
				 PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
			}
		});
	}

	#endregion
}
