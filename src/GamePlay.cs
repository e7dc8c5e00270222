/*
 * Runs one play of a level: on Start it resets the per-play counters kept in the static
 * GameGlobalData, loads a level, and hands the parsed board, drop queues, move count, star
 * thresholds and goals to the GameManager, MoveManager, ScoreManager and GoalManager singletons. A
 * level comes from one of two places. If GameGlobalData.mapToolData holds a JSON string,
 * accessData flattens it into gameData. Otherwise LoadMapDataToShow reads
 * NetworkManager.levelInfoList. After loading, showBackGroundAnimation either slides the board in
 * across its sub-levels or hides it and pops it back in before the start slide runs. The other
 * public methods are button handlers that force a clear or a fail, open item shop popups, reset
 * quest counters, format a sale countdown and fade a coin overlay on a frame-counted timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;
using JsonFx.Json;

/// <summary>
/// Reached through its Singleton base; the protected constructor stops other code from creating
/// instances with new.
/// </summary>
public class GamePlay : Singleton<GamePlay>
{
	public List<string> IngameItemUseList = new List<string>();

    /// <summary>
    /// Flat map from key to string, filled by accessData from the map-tool JSON and read by Start
    /// with fixed keys. The indexer throws KeyNotFoundException for any absent key it reads, such
    /// as is_drop or star_point_1; only moves_crystal is read with TryGetValue.
    /// </summary>
    private Dictionary<string, string> gameData;

    public GameObject LoadingBlocker;

    public SpriteRenderer BackImage;
	public GameObject devObject;

	public GameObject TopUIObject;

	public bool isExistSubLevel = false;
	/// <summary>
	/// When above zero, showBackGroundAnimation keeps the board visible and MoveToFirstSubLevel
	/// slides it in from x = -10 per sub-level; at zero the board is hidden and scaled in instead.
	/// </summary>
	public int subLevelCount;

	public GameObject LoadingTextAni;

	public Text questText1;
	public Text questText2;
	public Text questText3;

	public GameObject popupTestObj;

	// 타임어택 남은 세일 시간 표시
	public GameObject SaleTimeObj;
	public Text SaleTimeText;

	[Header("EarnEffect")]
	public Transform HeartPos;
	public Transform CoinPos;
	public Transform MedalPos;

    /// <summary>
    /// Overlay faded in and out by CoinAlphaInEffect and CoinAlphaOutEffect; Start hides it so it
    /// begins invisible.
    /// </summary>
    public Image imgCoinAlpha;

    public RectTransform GameUITop;
    public RectTransform GameUIBot;
    public Transform GameBgTransform;

    public RectTransform CoinUI;
    public RectTransform LifeUI;
    public RectTransform MedalUI;

	public Transform PopupTr;

	/// <summary>
	/// Set in Start to 0 or 1, because the int overload of Random.Range excludes its upper bound.
	/// </summary>
	public int ingameBGMIdx;

	/// <summary>
	/// Duration, strength and vibrato passed straight to DOShakePosition in ShakeTopUI.
	/// </summary>
	public float durationShake;
    public int strengthShake;
    public int vibratoShake;
    Vector3 localPosTopUI;
    /// <summary>
    /// Kept so that a second ShakeTopUI call while a shake is running restarts it instead of
    /// stacking a second tween on the same transform.
    /// </summary>
    DG.Tweening.Tweener tweenTopUI;

    public bool isJoyceMission1 = false;

	private bool hasShieldObstacle = false;
	private bool hasColoPaperObstacle = false;

	int selectItemId = 0;

	/// <summary>
	/// Each show flag stops a fade-in from running twice while the overlay is up; each coroutine
	/// handle lets a later out-effect call cancel the pending fade-out timer.
	/// </summary>
	private bool showHeartAlpha;
	private Coroutine coroutineHeartOut;
	private bool showCoinAlpha;
	private Coroutine coroutineCoinOut;
	private bool showMedalAlpha;
	private Coroutine coroutineMedalOut;

	protected GamePlay() {} 

	/// <summary>
	/// Fills one label per quest, in list order, as "goal : count". With two quests, questText1 and
	/// questText2 are set and questText3 is left as it was; a null list, an empty list or more than
	/// three quests changes no label.
	/// </summary>
	public void ShowQuestText()
	{
		if(Singleton<NetworkManager>.Instance.questInfoList != null)
		{
			if(Singleton<NetworkManager>.Instance.questInfoList.Count == 1)
			{
				questText1.text = Singleton<NetworkManager>.Instance.questInfoList[0].q_goal + " : " + Singleton<GameManager>.Instance.quest_cnt_1.ToString();
			}
			else if(Singleton<NetworkManager>.Instance.questInfoList.Count == 2)
			{
				questText1.text = Singleton<NetworkManager>.Instance.questInfoList[0].q_goal + " : " + Singleton<GameManager>.Instance.quest_cnt_1.ToString();
				questText2.text = Singleton<NetworkManager>.Instance.questInfoList[1].q_goal + " : " + Singleton<GameManager>.Instance.quest_cnt_2.ToString();
			}
			else if(Singleton<NetworkManager>.Instance.questInfoList.Count == 3)
			{
				questText1.text = Singleton<NetworkManager>.Instance.questInfoList[0].q_goal + " : " + Singleton<GameManager>.Instance.quest_cnt_1.ToString();
				questText2.text = Singleton<NetworkManager>.Instance.questInfoList[1].q_goal + " : " + Singleton<GameManager>.Instance.quest_cnt_2.ToString();
				questText3.text = Singleton<NetworkManager>.Instance.questInfoList[2].q_goal + " : " + Singleton<GameManager>.Instance.quest_cnt_3.ToString();
			}
				
		}
	}
		
	/// <summary>
	/// Hides the dev panel and turns the global cheat flag off together, so the flag never stays on
	/// after the panel closes.
	/// </summary>
	public void ClickOff()
	{
		devObject.SetActive(false);
		GameGlobalData.isCheat = false;
	}

	/// <summary>
	/// Stores the item index on the shop popup before queuing the in-game item shop popup.
	/// </summary>
	public void ClickTestItemShop(int idx)
	{
		PopupSingleton<ItemShopPopup>.Instance.CurrentItem = idx;
		POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_INGAMEITEMSHOP);
	}
	public void ClickTestLoading(int idx)
	{
	}

	public void ClickTestConnectionLost()
	{
		POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_CONNECTION);
	}


	public void ClickTestFunCombo()
	{
	}
	public void ClickTestItemRe()
	{
	}
	public void PopupTest()
	{
		popupTestObj.SetActive(true);
	}
	public void ClosePopupTest()
	{
		popupTestObj.SetActive(false);
	}
	public void ClickMinusMove()
	{
	}
	/// <summary>
	/// Forces a clear. It raises the score to the third star threshold, blanks goal labels, moves
	/// the state to FINALE, zeroes the goal counters and calls initGames. HintManager.StopHint is
	/// called both before and after the bubble fish blocks are put to sleep.
	/// </summary>
	public void MClear()
	{

        Singleton<ScoreManager>.Instance.currentScore = GameGlobalData.star_point_3;
        Singleton<HintManager>.Instance.StopHint();
        // Which labels are blanked depends on mode and collectList.Count. In tile mode: null
        // blanks colT1, 0 blanks colT1 and colT2_*, 1 blanks colT2_* and colT3_*, 2 blanks colT3_*
        // and colT4_*, and 3 blanks colT4_*. In collect mode, a count of n blanks the colTn
        // labels. Pogo mode always blanks colT1.
        if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE)
		{
			if(GameGlobalData.collectList == null)
			{
				Singleton<GoalManager>.Instance.colT1.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 0)
			{
				Singleton<GoalManager>.Instance.colT1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT2_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT2_2.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 1)
			{
				Singleton<GoalManager>.Instance.colT2_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT2_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_3.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 2)
			{
				Singleton<GoalManager>.Instance.colT3_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_3.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_3.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_4.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 3)
			{
				Singleton<GoalManager>.Instance.colT4_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_3.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_4.text = string.Empty;
			}
		}
		else if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT)
		{
			// Unlike the tile branch, this branch reads collectList.Count without a null check, so
			// collectList must be set, as Start does through GoalManager setup.
			if(GameGlobalData.collectList.Count == 1)
			{
				Singleton<GoalManager>.Instance.colT1.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 2)
			{
				Singleton<GoalManager>.Instance.colT2_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT2_2.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 3)
			{
				Singleton<GoalManager>.Instance.colT3_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT3_3.text = string.Empty;
			}
			else if(GameGlobalData.collectList.Count == 4)
			{
				Singleton<GoalManager>.Instance.colT4_1.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_2.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_3.text = string.Empty;
				Singleton<GoalManager>.Instance.colT4_4.text = string.Empty;
			}
		}
		else if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC)
		{
			Singleton<GoalManager>.Instance.colT1.text = string.Empty;
		}
		Singleton<GameManager>.Instance.SleepBubbleFishBlock();
		GameGlobalData.INGAME_STATE = GameGlobalData.FINALE;
        Singleton<HintManager>.Instance.StopHint();
		
		// Every colCount entry is set to 0 before initGames runs; a null array is skipped.
		if(Singleton<GoalManager>.Instance.colCount != null)
		{
			for(int i = 0; i < Singleton<GoalManager>.Instance.colCount.Length; i++)
			{
				Singleton<GoalManager>.Instance.colCount[i] = 0;
			}
		}

		Singleton<GameManager>.Instance.initGames();
	}


    /// <summary>
    /// While the previous shake tween is still alive, Restart(true) replays it from the beginning,
    /// delay included. DOTween auto-kills tweens on completion by default, so a finished shake
    /// fails IsActive and a new one is built with randomness 90, no snapping and fade-out on.
    /// </summary>
    public void ShakeTopUI()
    {
        if (tweenTopUI != null && tweenTopUI.IsActive())
        {
            tweenTopUI.Restart(true);
        }
        else
        {
            tweenTopUI = TopUIObject.transform.DOShakePosition(durationShake, strengthShake, vibratoShake, 90, false, true)
                .OnComplete(() =>
                {
                    // After the shake ends, the top UI is pinned back to anchored position (0,
                    // -640) instead of being left where the last shake offset put it.
                    TopUIObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -640f);
                });
        }
    }

	public void vibratePhone()
	{
	}
		
	/// <summary>
	/// Sets the fail state first, then raises the GameFailEnd timeline event.
	/// </summary>
	public void FailBtn()
	{
		GameGlobalData.INGAME_STATE = GameGlobalData.GAME_FAIL;
		Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.GameFailEnd);
	}
	/// <summary>
	/// Forces a chosen star result, then runs the quest check. idx 1 also sets moves to 0 and uses
	/// star_point_1. idx 2 and idx 3 use star_point_2 and star_point_3. Any other idx leaves the
	/// score as it was but still zeroes the goal counters and calls CheckQuest.
	/// </summary>
	public void ClearBtn(int idx)
	{
		if(idx == 1)
		{
            Singleton<MoveManager>.Instance.moveCount = 0;
            Singleton<ScoreManager>.Instance.currentScore = GameGlobalData.star_point_1;

        }
        else if (idx == 2)
        {
            Singleton<ScoreManager>.Instance.currentScore = GameGlobalData.star_point_2;
        }
        else if (idx == 3)
		{
            Singleton<ScoreManager>.Instance.currentScore = GameGlobalData.star_point_3;
        }
		

		if(Singleton<GoalManager>.Instance.colCount != null)
		{
			for(int i = 0; i < Singleton<GoalManager>.Instance.colCount.Length; i++)
			{
				Singleton<GoalManager>.Instance.colCount[i] = 0;
			}
		}

		Singleton<GameManager>.Instance.CheckQuest();
	}

	public void Joyce3missionTestButton()
	{
	}

	public void QuestClearBtn(int idx)
	{
	}

	/// <summary>
	/// Zeroes the quest progress tallies in GameGlobalData, clears isQuestClearLevelPlus and resets
	/// move5ItemCount, so progress from an earlier play is not counted again.
	/// </summary>
	public void InitQuestCount()
	{
		GameGlobalData.isQuestClearLevelPlus = false;

		GameGlobalData.quest_red_block_remove = 0;
		GameGlobalData.quest_orange_block_remove = 0;
		GameGlobalData.quest_yellow_block_remove = 0;
		GameGlobalData.quest_green_block_remove = 0;
		GameGlobalData.quest_blue_block_remove = 0;
		GameGlobalData.quest_purple_block_remove = 0;
		GameGlobalData.quest_rocket_create = 0;
		GameGlobalData.quest_boomerang_create = 0;
		GameGlobalData.quest_tnt_create = 0;
		GameGlobalData.quest_turtle_create = 0;
		GameGlobalData.quest_ufo_create = 0;
		GameGlobalData.quest_rocket_rocket_create = 0;
		GameGlobalData.quest_rocket_boomerang_create = 0;
		GameGlobalData.quest_rocket_tnt_create = 0;
		GameGlobalData.quest_rocket_turtle_create = 0;
		GameGlobalData.quest_rocket_ufo_create = 0;
		GameGlobalData.quest_boomerang_boomerang_create  = 0;
		GameGlobalData.quest_boomerang_tnt_create = 0;
		GameGlobalData.quest_boomerang_turtle_create = 0;
		GameGlobalData.quest_boomerang_ufo_create = 0;
		GameGlobalData.quest_tnt_tnt_create = 0;
		GameGlobalData.quest_tnt_turtle_create = 0;
		GameGlobalData.quest_tnt_ufo_create = 0;
		GameGlobalData.quest_turtle_turtle_create = 0;
		GameGlobalData.quest_turtle_ufo_create = 0;
		GameGlobalData.quest_ufo_ufo_create = 0;
		GameGlobalData.quest_topspin_remove = 0;
		GameGlobalData.quest_jack_remove = 0;
		GameGlobalData.quest_pocketball_remove = 0;
		GameGlobalData.quest_ballpool_remove = 0;
		GameGlobalData.quest_paperflight_remove = 0;
		GameGlobalData.quest_colorpaperflight_remove = 0;
		GameGlobalData.quest_tick_remove = 0;
		GameGlobalData.quest_legoblock_remove = 0;
		GameGlobalData.quest_pack_remove = 0;
		GameGlobalData.quest_bear_remove = 0;
		GameGlobalData.quest_3move_use = 0;
		GameGlobalData.quest_scissors_use = 0;
		GameGlobalData.quest_ufo_use = 0;
		GameGlobalData.quest_turtle_use = 0;
		GameGlobalData.quest_punchgun_use = 0;
		GameGlobalData.quest_sandshovel_use = 0;
		GameGlobalData.quest_crossdart_use = 0;
		GameGlobalData.quest_netgun_use = 0;
		GameGlobalData.quest_over_mypoint = 0;
		GameGlobalData.quest_over_friends_point = 0;
		GameGlobalData.quest_shiled_remove = 0;
		GameGlobalData.quest_random_remove = 0;
		GameGlobalData.quest_cristal_trophy = 0;
		GameGlobalData.quest_gold_trophy = 0;
		GameGlobalData.quest_bubble_remove = 0;
		GameGlobalData.quest_bunny_remove = 0;
		GameGlobalData.quest_jandi_remove = 0;
		GameGlobalData.quest_rocket_remove = 0;
		GameGlobalData.quest_boomerang_remove = 0;
		GameGlobalData.quest_tnt_remove = 0;
		GameGlobalData.quest_turtle_remove = 0;
		GameGlobalData.quest_ufo_remove = 0;
		GameGlobalData.quest_pink_block_remove = 0;

		GameGlobalData.move5ItemCount = 0;
	}

    /// <summary>
    /// Marks the current scene as in-game and hides the banner ad; Unity runs this before Start.
    /// </summary>
    void Awake()
    {
		GameGlobalData.CURRENT_SCENE = GameGlobalData.INGAME_SCENE;
        Dorteria.Ads.AdmobManager.HideBanner();
    }

    void SetIngameBackGroundImage()
    {
    }

    // Use this for initialization
    void Start() {

		// Clears per-play results and counters before any level data is loaded, so nothing carries
		// over from the previous play.
		GameGlobalData.NowPlayLevelSuccess = false;
		GameGlobalData.NUMBER_OF_MOVES_USED = 0;
		GameGlobalData.NUMBER_OF_SHUFFLES = 0;
        SetIngameBackGroundImage();
        // Picks the background music index; see ingameBGMIdx.
        ingameBGMIdx = UnityEngine.Random.Range(0, 2);

		GameGlobalData.startItemUseCount = 0;
        
		GameGlobalData.GameStartTime = DateTime.Now;

		// Counts every entry into this scene in the session. An interstitial ad is shown on the
		// 3rd, 6th, 9th and later multiples of three.
		GameGlobalData.sessionPlayCount++;
		if(GameGlobalData.sessionPlayCount > 2 && GameGlobalData.sessionPlayCount % 3 == 0)
		{
			Dorteria.Ads.AdmobManager.ShowInterstitial();
		}

		// The interstitial play counter advances only once the user's level reaches
		// ad_interstitial_play_unlock; it is skipped when userInfo is null.
		if(Singleton<NetworkManager>.Instance.userInfo != null)
		{
			if(Singleton<NetworkManager>.Instance.userInfo.game_level >= GameGlobalData.ad_interstitial_play_unlock)
			{
				GameGlobalData.currentInterstitialPlayCount++;
			}
		}

		// Stores the top UI's local position at scene start.
		localPosTopUI = TopUIObject.transform.localPosition;

		

		AudioManager.StopAll();

		LoadingTextAni.SetActive(false);

		imgCoinAlpha.gameObject.SetActive(false);

		LoadingBlocker.SetActive(false);

        GameGlobalData.missCount = 0;
        GameGlobalData.missCount1 = 0;
        GameGlobalData.missCount2 = 0;
        GameGlobalData.missCount3 = 0;
        GameGlobalData.missCount4 = 0;
        GameGlobalData.missCount5 = 0;
        GameGlobalData.missCount6 = 0;
        GameGlobalData.missMatchHintCount = 0;
        GameGlobalData.pocketBallCount = 0;

		GameGlobalData.INGAME_STATE = GameGlobalData.GAME_START;

        Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.GameStart);

		// A server option "miss_count" overrides GameManager.missCount. The list is searched
		// twice, and int.Parse throws if the option value is not an integer.
		if(Singleton<NetworkManager>.Instance.gameOptionList != null)
		{
			if(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "miss_count") != null)
			{
				Singleton<GameManager>.Instance.missCount = int.Parse(Singleton<NetworkManager>.Instance.gameOptionList.Find(Item => Item.option_id == "miss_count").option_value);
			}
		}

		// A non-empty map-tool JSON string takes priority over the server level list.
		if (GameGlobalData.mapToolData != string.Empty)
		{
			// A new dictionary is built here because accessData uses Add, which throws
			// ArgumentException on a key that is already present. The same key appearing twice
			// anywhere in the JSON tree also throws.
			if (gameData != null)
			{
				gameData = null;
			}

			gameData = new Dictionary<string, string>();

			JSONObject jsonObj = new JSONObject(GameGlobalData.mapToolData);
			accessData(jsonObj);

			List<BlockDataObject> blocks = Singleton<DataParsingManager>.Instance.ConvertTextToBlockDataObjectList(gameData["block_data"]);
			List<TileDataObject> tiles = Singleton<DataParsingManager>.Instance.ConvertTextToTileDataObjectList(gameData["tile_data"]);

			// Nine empty column lists are made first. Each non-null parsed cell [r][c] is appended
			// to column c, so each column's order follows r. For example, cells [0][2] and [1][2]
			// become dropAddList[2][0] and dropAddList[2][1]. Column indices must stay below 9.
			List<List<BlockDataObject>> blocksDropAdd = null;
			if (gameData["block_data_add"] != string.Empty)
			{
				Singleton<GameManager>.Instance.dropAddList = new List<List<DropObjectType>>();

				for (int r = 0; r < 9; r++)
				{
					Singleton<GameManager>.Instance.dropAddList.Add(new List<DropObjectType>());
				}

				blocksDropAdd = Singleton<DataParsingManager>.Instance.ConvertTextToExtraBlockDataObjectList(gameData["block_data_add"]);

				for (int r = 0; r < blocksDropAdd.Count; r++)
				{
					for (int c = 0; c < blocksDropAdd[r].Count; c++)
					{
						if (blocksDropAdd[r][c] != null)
						{
							DropObjectType dropType = new DropObjectType();

							dropType.blockType = (HexaObjectDefine.BlockType)blocksDropAdd[r][c].blockType;
							dropType.colorType = (HexaObjectDefine.ColorType)blocksDropAdd[r][c].colorType;
							dropType.obstacleType = (HexaObjectDefine.ObstacleType)blocksDropAdd[r][c].obstacleType;
							dropType.modeIndex = blocksDropAdd[r][c].modeIndex;

							Singleton<GameManager>.Instance.dropAddList[c].Add(dropType);
						}
					}
				}
			}


            // Only the exact string "0" turns start-dropping off; any other value turns it on.
            if (gameData["is_drop"] == "0")
            {
                Singleton<GlobalDataManager>.Instance.isStartDropBlock = false;
            }
            else
            {
                Singleton<GlobalDataManager>.Instance.isStartDropBlock = true;
            }

            // In challenge mode the move count is taken from moves_crystal. If that key is
            // missing, TryGetValue sets moveVal to null after the error log, and the int.Parse
            // below then throws ArgumentNullException.
            string moveVal = gameData["moves"];

            if (GameGlobalData.isChallenge)
            {
                if (!gameData.TryGetValue("moves_crystal", out moveVal))
                {
                    Debug.LogError(string.Format("[GamePlay] level {0}'s moves_crystal is missing!!", GameGlobalData.NowPlayLevel));
                }

                // The score text is hidden in challenge mode.
                Singleton<ScoreManager>.Instance.scoreText.gameObject.SetActive(false);
            }

            // Moves and all three star thresholds are set before InitMoveCount and
            // ScoreManager.Init are called.
            Singleton<MoveManager>.Instance.moveCount = int.Parse(moveVal);

            GameGlobalData.star_point_1 = int.Parse(gameData["star_point_1"]);
			GameGlobalData.star_point_2 = int.Parse(gameData["star_point_2"]);
			GameGlobalData.star_point_3 = int.Parse(gameData["star_point_3"]);
            Singleton<MoveManager>.Instance.InitMoveCount();
            Singleton<ScoreManager>.Instance.Init();
            // accessData stores game_mode from the numeric field with ToString. A value of 3
            // becomes "3" and parses back to 3, but a fractional value would not parse as int.
            GameGlobalData.GAME_MODE = int.Parse(gameData["game_mode"]);
            // The map-tool path passes null fence data, because accessData does not collect
            // fence_data.
            Singleton<GameManager>.Instance.GameStart(blocks, tiles, gameData["drop_rate"], gameData["random_data"], null);
            
            // GoalManager.Init must come after collectList.
			GameGlobalData.collectList = Singleton<DataParsingManager>.Instance.ConvertCollectObjectString(gameData["collect_data"]);

            Singleton<GoalManager>.Instance.Init(GameGlobalData.collectList);
		}
		else
		{
			// Server levels are numbered from 1, so level n reads levelInfoList[n - 1]. The rank
			// request runs without waiting, and its result and errors are both ignored here.
			LoadMapDataToShow();
			// The level's ranking, which the level-end trophy check reads.
			Singleton<NetworkManager>.Instance.proxy.send_game_level_rank(GameGlobalData.NowPlayLevel).Subscribe(code => {}, e => {});
		}

		GameGlobalData.isClearLevel = false;

		GameGlobalData.isLastStageLevelClear = false;

		// The background and board intro runs as a coroutine, so Start returns before the board is
		// revealed.
		StartCoroutine(showBackGroundAnimation());
    }

	/// <summary>
	/// Caches whether the loaded level has cushion obstacles and level-1 sand tiles. Each flag is
	/// cleared before it is recomputed.
	/// </summary>
	private void CheckShieldAndColorPaper()
	{
		hasShieldObstacle = false;
		hasShieldObstacle = HasShieldObstacleNowMap();

		hasColoPaperObstacle = false;
		hasColoPaperObstacle = HasColorPaperNowMap();
	}

	/// <summary>
	/// Looks for a Cushion obstacle in four places: the board grid, dropAddList, dropPointList and
	/// randomBlockList. The grid covers columns 0 to maxPositionY and rows 0 to 4, so maxPositionY
	/// 8 gives 45 cells. Each break leaves only the innermost loop, so scanning goes on, but once
	/// hasShield is true it never turns back to false.
	/// </summary>
	private bool HasShieldObstacleNowMap()
	{
		bool hasShield = false;
		for(int column = 0; column < Singleton<CreateManager>.Instance.maxPositionY + 1; column++)
		{
			for(int row = 0; row < 5; row++)
			{
				HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(row, column);
				if(block != null && block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
				{
					hasShield = true;
					break;
				}
			}
		}
		if(Singleton<GameManager>.Instance.dropAddList != null)
		{
			for(int i = 0; i < Singleton<GameManager>.Instance.dropAddList.Count; i++)
			{
				if(Singleton<GameManager>.Instance.dropAddList[i] != null)
				{
					for(int j = 0; j < Singleton<GameManager>.Instance.dropAddList[i].Count; j++)
					{
						if(Singleton<GameManager>.Instance.dropAddList[i][j] != null)
						{
							if(Singleton<GameManager>.Instance.dropAddList[i][j].obstacleType == HexaObjectDefine.ObstacleType.Cushion)
							{
								hasShield = true;
								break;
							}
						}
					}
				}
			}
		}
		if(Singleton<GameManager>.Instance.dropPointList != null)
		{
			for(int i = 0; i < Singleton<GameManager>.Instance.dropPointList.Count; i++)
			{
				if(Singleton<GameManager>.Instance.dropPointList[i] != null)
				{
					for(int j = 0; j < Singleton<GameManager>.Instance.dropPointList[i].Count; j++)
					{
						if(Singleton<GameManager>.Instance.dropPointList[i][j] != null)
						{
							if(Singleton<GameManager>.Instance.dropPointList[i][j].dropObjectType.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
							{
								hasShield = true;
								break;
							}
						}
					}
				}
			}
		}
		if(Singleton<GameManager>.Instance.randomBlockList != null)
		{
			for(int i = 0; i < Singleton<GameManager>.Instance.randomBlockList.Count; i++)
			{
				// Entries in randomBlockList are read without a null check, unlike the other two
				// lists.
				if(Singleton<GameManager>.Instance.randomBlockList[i].obstacleType == HexaObjectDefine.ObstacleType.Cushion)
				{
					hasShield = true;
					break;
				}
			}
		}

		return hasShield;
	}

	/// <summary>
	/// Scans the same row and column grid as the shield check, matching only the Lv1 sand tiles in
	/// the seven colors, both normal and pogo kinds; other levels of the same tiles do not count.
	/// </summary>
	private bool HasColorPaperNowMap()
	{
		bool hasColorPaper = false;
		for(int column = 0; column < Singleton<CreateManager>.Instance.maxPositionY + 1; column++)
		{
			for(int row = 0; row < 5; row++)
			{
				TileObject tileObj = Singleton<CreateManager>.Instance.SelectTileData(row, column);
				if(tileObj != null)
				{
					if(tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
					   tileObj.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1)
					{
						hasColorPaper = true;
						break;
					}
				}
			}
		}

		return hasColorPaper;
	}

	private void CheckShowObstacleTutorialPlayPopup()
	{
	}

	/// <summary>
	/// The sale timer object is hidden first and shown again only when sale info exists and has
	/// time left, so a null or expired sale always leaves it hidden.
	/// </summary>
	public void CheckSale()
	{
		SaleTimeObj.SetActive(false);
		if (Singleton<NetworkManager>.Instance.coinSaleInfo != null && Singleton<NetworkManager>.Instance.coinSaleInfo.remain_time > 0 )
		{
			SaleTimeObj.SetActive(true);
		}
	}

	/// <summary>
	/// The background starts at scale (1.1, 1.5) and shrinks to (0.975, 1.304) over 2 s. With
	/// sub-levels, the board stays visible and slides in. Without sub-levels, the board is hidden,
	/// the start slide runs at once, and after 2.2 s every block and tile is shown and grows from
	/// 0.01 to full size over 0.2 s.
	/// </summary>
	IEnumerator showBackGroundAnimation() {
        if (this.subLevelCount > 0){
		}else{
            Singleton<GameManager>.Instance.BlocksObject.SetActive(false);
            Singleton<GameManager>.Instance.TilesObject.SetActive(false);
        }

		BackImage.transform.localScale = new Vector3(1.1f, 1.5f, 1f);
		BackImage.transform.DOScale(new Vector3(0.975f, 1.304f, 1f), 2f);

		if(this.subLevelCount > 0){
			// Started by name as a string, so it can only be stopped with the string overload of
			// StopCoroutine.
			StartCoroutine("MoveToFirstSubLevel");
		}else{
			Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.StartSlide);
			Singleton<SlideManager>.Instance.ShowSlide_GameStart();
		}

		// Waits slightly longer than the 2 s background tween before the board is revealed.
		yield return new WaitForSeconds(2.2f);

        if (this.subLevelCount > 0)
        {

		}
        else
        {
            Singleton<GameManager>.Instance.BlocksObject.SetActive(true);
            Singleton<GameManager>.Instance.TilesObject.SetActive(true);

            foreach (KeyValuePair<string, HexaObject> kv in Singleton<GlobalDataManager>.Instance.BlockDataList) {
                kv.Value.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                kv.Value.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f);
            }

            foreach (KeyValuePair<string, TileObject> kv in Singleton<GlobalDataManager>.Instance.TileDataList) {
                kv.Value.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                kv.Value.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f);
            }
        }
	}

	/// <summary>
	/// The board is offset 10 units left per sub-level, then after 0.5 s moves back to x = 0 at 1 s
	/// per sub-level. With 3 sub-levels, it starts at x = -30, moves for 3 s, and the start slide
	/// fires 3.7 s after this coroutine begins.
	/// </summary>
	IEnumerator MoveToFirstSubLevel(){
		Singleton<CreateManager>.Instance.Blocks.localPosition = new Vector3(-10 * subLevelCount, 0, 0);
		Singleton<CreateManager>.Instance.backgroundTiles.localPosition = new Vector3(-10 * subLevelCount, 0, 0);
		yield return new WaitForSeconds(0.5f);
		AudioManager.PlayEffect(SoundCommon.MAP_MOVE, false);

		float delay = 1f * subLevelCount;

		Singleton<CreateManager>.Instance.Blocks.DOLocalMoveX(0, delay);
		Singleton<CreateManager>.Instance.backgroundTiles.DOLocalMoveX(0, delay);

		yield return new WaitForSeconds(delay + 0.2f);
		Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.StartSlide);
		Singleton<SlideManager>.Instance.ShowSlide_GameStart();
	}

	void CheckForSubLevel(){
	}

	void setSublevelPosition(){
	}

	/// <summary>
	/// Formats a count of seconds as HH:MM:SS while the hours stay below 100, and as "dD HH:MM:SS"
	/// from 100 hours up. For example, 3725 gives "01:02:05". 400000 gives 40 s, 6 min and 111 h;
	/// 111 is at least 100, so the result is "4D 15:06:40".
	/// </summary>
	public void RemainSaleTimeCal(int time)
	{
		string second;

		int _second = time % 60;
		second = _second.ToString();
		if (second.Length == 1)
		{
			second = "0" + second;
		}
		time /= 60;

		string minute;

		int _minute = time % 60;
		minute = _minute.ToString();
		if (minute.Length == 1)
		{
			minute = "0" + minute;
		}
		time /= 60;

		if (time < 100)
		{
			string hour = time.ToString();
			if (hour.Length == 1)
			{
				hour = "0" + hour;
			}
			SaleTimeText.text = hour + ":" + minute + ":" + second;
		}
		else
		{
			string hour = (time % 24).ToString();
			if (hour.Length == 1)
			{
				hour = "0" + hour;
			}
			time /= 24;
			string day = time.ToString() + "D ";
			SaleTimeText.text = day + hour + ":" + minute + ":" + second;
		}		
	}

	/// <summary>
	/// Server-side twin of the JSON branch in Start, reading the entry at NowPlayLevel - 1. Here
	/// is_drop, moves and the star points already arrive typed. It passes fence_data, has no
	/// moves_crystal swap for challenge mode, calls InitMoveCount and ScoreManager.Init after
	/// GameStart, and finishes by initializing the bottom UI and UI positions.
	/// </summary>
	void LoadMapDataToShow()
	{
		List<BlockDataObject> blocks = null;
		List<TileDataObject> tiles = null;

		List<List<BlockDataObject>> blocksDropAdd = null;

		blocks = Singleton<DataParsingManager>.Instance.ConvertTextToBlockDataObjectList(Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].block_data);
		tiles = Singleton<DataParsingManager>.Instance.ConvertTextToTileDataObjectList(Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].tile_data);


		// The drop-add grid is spread into nine column lists, the same way as in Start; see that
		// step for how rows and columns map.
		if (Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].block_data_add != string.Empty)
		{
			Singleton<GameManager>.Instance.dropAddList = new List<List<DropObjectType>>();

			for (int r = 0; r < 9; r++)
			{
				Singleton<GameManager>.Instance.dropAddList.Add(new List<DropObjectType>());
			}

			blocksDropAdd = Singleton<DataParsingManager>.Instance.ConvertTextToExtraBlockDataObjectList(Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].block_data_add);

			for (int r = 0; r < blocksDropAdd.Count; r++)
			{
				for (int c = 0; c < blocksDropAdd[r].Count; c++)
				{
					if (blocksDropAdd[r][c] != null)
					{
						DropObjectType dropType = new DropObjectType();

						dropType.blockType = (HexaObjectDefine.BlockType)blocksDropAdd[r][c].blockType;
						dropType.colorType = (HexaObjectDefine.ColorType)blocksDropAdd[r][c].colorType;
						dropType.obstacleType = (HexaObjectDefine.ObstacleType)blocksDropAdd[r][c].obstacleType;
						dropType.modeIndex = blocksDropAdd[r][c].modeIndex;

						Singleton<GameManager>.Instance.dropAddList[c].Add(dropType);
					}
				}
			}
		}

		Singleton<GlobalDataManager>.Instance.isStartDropBlock = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].is_drop;

		Singleton<MoveManager>.Instance.moveCount  = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].moves;

		GameGlobalData.star_point_1 = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].star_point_1;
		GameGlobalData.star_point_2 = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].star_point_2;
		GameGlobalData.star_point_3 = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].star_point_3;
		GameGlobalData.GAME_MODE = Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].game_mode;
		Singleton<GameManager>.Instance.GameStart(blocks, tiles, Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].drop_rate, Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].random_data, Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].fence_data);

        Singleton<MoveManager>.Instance.InitMoveCount();
        Singleton<ScoreManager>.Instance.Init();
		GameGlobalData.collectList = Singleton<DataParsingManager>.Instance.ConvertCollectObjectString(Singleton<NetworkManager>.Instance.levelInfoList[GameGlobalData.NowPlayLevel - 1].collect_data);
		Singleton<GoalManager>.Instance.Init(GameGlobalData.collectList);

        Singleton<UIManager>.Instance.BotUIInit();
        Singleton<UIManager>.Instance.InitPositions();
	}

	/// <summary>
	/// Same load as LoadMapDataToShow, but from tBoxlevelInfoList indexed by NowPlayTreasureLevel -
	/// 1. Its single star_point is copied into all three thresholds, so reaching it meets every
	/// star threshold at once.
	/// </summary>
	void LoadMapDataToShowTbox()
	{
		List<BlockDataObject> blocks = null;
		List<TileDataObject> tiles = null;
		List<List<BlockDataObject>> blocksDropAdd = null;

		blocks = Singleton<DataParsingManager>.Instance.ConvertTextToBlockDataObjectList(Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].block_data);
		tiles = Singleton<DataParsingManager>.Instance.ConvertTextToTileDataObjectList(Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].tile_data);

		if (Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].block_data_add != string.Empty)
		{
			Singleton<GameManager>.Instance.dropAddList = new List<List<DropObjectType>>();

			for (int r = 0; r < 9; r++)
			{
				Singleton<GameManager>.Instance.dropAddList.Add(new List<DropObjectType>());
			}

			blocksDropAdd = Singleton<DataParsingManager>.Instance.ConvertTextToExtraBlockDataObjectList(Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].block_data_add);

			for (int r = 0; r < blocksDropAdd.Count; r++)
			{
				for (int c = 0; c < blocksDropAdd[r].Count; c++)
				{
					if (blocksDropAdd[r][c] != null)
					{
						DropObjectType dropType = new DropObjectType();

						dropType.blockType = (HexaObjectDefine.BlockType)blocksDropAdd[r][c].blockType;
						dropType.colorType = (HexaObjectDefine.ColorType)blocksDropAdd[r][c].colorType;
						dropType.obstacleType = (HexaObjectDefine.ObstacleType)blocksDropAdd[r][c].obstacleType;
						dropType.modeIndex = blocksDropAdd[r][c].modeIndex;

						Singleton<GameManager>.Instance.dropAddList[c].Add(dropType);
					}
				}
			}
		}


        Singleton<GlobalDataManager>.Instance.isStartDropBlock = Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].is_drop;


        Singleton<MoveManager>.Instance.moveCount = Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].moves;

		GameGlobalData.star_point_1 = Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].star_point;
		GameGlobalData.star_point_2 = Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].star_point;
		GameGlobalData.star_point_3 = Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].star_point;
		GameGlobalData.GAME_MODE = Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].game_mode;
		Singleton<GameManager>.Instance.GameStart(blocks, tiles, Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].drop_rate, Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].random_data, Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].fence_data);

        Singleton<MoveManager>.Instance.InitMoveCount();
        Singleton<ScoreManager>.Instance.Init();
		GameGlobalData.collectList = Singleton<DataParsingManager>.Instance.ConvertCollectObjectString(Singleton<NetworkManager>.Instance.tBoxlevelInfoList[GameGlobalData.NowPlayTreasureLevel - 1].collect_data);
		Singleton<GoalManager>.Instance.Init(GameGlobalData.collectList);

        Singleton<UIManager>.Instance.BotUIInit();
        Singleton<UIManager>.Instance.InitPositions();
	}

	void LoadMapDataToShowChampLeague()
	{
	}

	/// <summary>
	/// Walks the parsed JSON tree depth-first. In every object it stores the 13 listed keys,
	/// reading strings from str and game_mode from the number n. It then recurses into each value,
	/// so a listed key is picked up at any depth, and arrays are walked item by item. Scalar values
	/// end the recursion.
	/// </summary>
	void accessData(JSONObject obj)
	{
		switch (obj.type)
		{
		case JSONObject.Type.OBJECT:
			
			for (int i = 0; i < obj.list.Count; i++)
			{
				string key = (string)obj.keys[i];
				JSONObject j = (JSONObject) obj.list[i];
				
				if (key == "block_data")
				{
					gameData.Add(key, j.str);
				}
				if (key == "tile_data")
				{
					gameData.Add(key, j.str);
				}
				if (key == "drop_rate")
				{
					gameData.Add(key, j.str);
				}
				if (key == "is_drop")
				{
					gameData.Add(key, j.str);
				}
				if (key == "moves")
				{
					gameData.Add(key, j.str);
				}
				if (key == "moves_crystal")
				{
					gameData.Add(key, j.str);
				}
				if (key == "game_mode")
				{
					gameData.Add(key, j.n.ToString());
				}
				if (key == "collect_data")
				{
					gameData.Add(key, j.str);
				}
				if (key == "star_point_1")
				{
					gameData.Add(key, j.str);
				}
				if (key == "star_point_2")
				{
					gameData.Add(key, j.str);
				}
				if (key == "star_point_3")
				{
					gameData.Add(key, j.str);
				}
				if (key == "block_data_add")
				{
					gameData.Add(key, j.str);
				}
				if (key == "random_data")
				{
					gameData.Add(key, j.str);
				}

				// Recursion also runs for values already stored, so a nested object under a listed
				// key is searched as well.
				accessData(j);
			}
			break;
			
		case JSONObject.Type.ARRAY:
			
			foreach (JSONObject j in obj.list)
			{
				accessData(j);
			}
			break;
		case JSONObject.Type.STRING:
			break;
		case JSONObject.Type.NUMBER:
			break;
		case JSONObject.Type.BOOL:
			break;
		case JSONObject.Type.NULL:
			break;
		}
	}

	/// <summary>
	/// Reloads the scene by name, which loads the level over from the beginning.
	/// </summary>
	public void ReStart()
	{
		SceneManager.LoadScene("GamePlay");
	}

	/// <summary>
	/// Only resets the popup state to None.
	/// </summary>
	public void Quit()
	{
		POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
	}

	public void ShuffleTest()
	{
		Singleton<ShuffleManager>.Instance.InitShuffle();
	}
	public void AllBlockRemove()
	{
		Singleton<MatchManager>.Instance.AllBlockRemve();
	}
	/// <summary>
	/// This button and the three after it each set a fixed item index (2, 3, 4 or 5) and then show
	/// the item shop popup directly, without going through the popup queue.
	/// </summary>
	public void RemoveOneBlock()
	{
		PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 2;
		PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
	}

	public void SapButton()
	{
		PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 3;
		PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
	}

	public void YoYoButton()
	{
		PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 4;
		PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
	}

	public void NetButton()
	{
		PopupSingleton<ItemShopPopup>.Instance.CurrentItem = 5;
		PopupSingleton<ItemShopPopup>.Instance.ShowPopup();
	}

	public void BuyItem(int idx)
	{
	}

    public void BackToMapTool()
    {
        SceneManager.LoadScene("Maptool");
    }

    public void GameSuccess()
    {
        
    }

    public void GameFail()
    {
        
    }

	public void TestSendHeart()
	{
	}
	public void TestRequestHeart()
	{
	}

	/// <summary>
	/// Sets showHeartAlpha on the first call; later calls return early while it stays set.
	/// </summary>
	public void HeartAlphaInEffect(float toAlpha)
	{
		if(showHeartAlpha == true)
			return;

		showHeartAlpha = true;
	}

	/// <summary>
	/// Stops a pending heart fade-out timer if one exists.
	/// </summary>
	public void HeartAlphaOutEffect()
	{
		if(coroutineHeartOut != null)
		{
			StopCoroutine(coroutineHeartOut);
		}
	}

	/// <summary>
	/// The coin overlay fades in only once. Further calls do nothing until the fade-out timer
	/// clears showCoinAlpha.
	/// </summary>
	public void CoinAlphaInEffect(float toAlpha)
	{
		if(showCoinAlpha == true)
			return;

		showCoinAlpha = true;
		AlphaInEffect(imgCoinAlpha, toAlpha);
	}
	/// <summary>
	/// Each call cancels the pending timer and starts a new one, so the fade-out happens
	/// EarnAlphaWaitTime after the last call. With a wait of 1 s, calls at 0 s and 0.6 s fade the
	/// overlay out at 1.6 s.
	/// </summary>
	public void CoinAlphaOutEffect()
	{
		if(coroutineCoinOut != null)
		{
			StopCoroutine(coroutineCoinOut);
		}

		coroutineCoinOut = StartCoroutine(timer(Singleton<LocalDataManager>.Instance.@var.EarnAlphaWaitTime, () => {
			showCoinAlpha = false;
			AlphaOutEffect(imgCoinAlpha);
		}));
	}

	/// <summary>
	/// Alpha is set to 0 before the object is activated, so the image does not flash at its old
	/// alpha. It then tweens to toAlpha over EarnAlphaInTime.
	/// </summary>
	void AlphaInEffect(Image img, float toAlpha)
	{
		var color = img.color;
		color.a = 0;
		img.color = color;

		img.gameObject.SetActive(true);

		color.a = toAlpha;
		img.DOColor(color, Singleton<LocalDataManager>.Instance.@var.EarnAlphaInTime);
	}
	
	/// <summary>
	/// Fades to alpha 0 over EarnAlphaOutTime and deactivates the object only when the tween
	/// completes.
	/// </summary>
	void AlphaOutEffect(Image img)
	{
		var color = img.color;
		color.a = 0;

		img.DOColor(color, Singleton<LocalDataManager>.Instance.@var.EarnAlphaOutTime).OnComplete(()=>{
			img.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Adds up Time.deltaTime once per frame, so it follows scaled time, and a timeScale of 0 keeps
	/// it from finishing. When time is 0 or less, OnFinish runs inside the StartCoroutine call,
	/// before the first yield.
	/// </summary>
	private IEnumerator timer(float time, Action OnFinish = null)
	{
		float elapsedTime = 0;
		while (true) 
		{
			if (elapsedTime >= time)
				break;

			yield return null;

			elapsedTime += Time.deltaTime;
		}

		if (OnFinish != null)
			OnFinish();
	}
}
