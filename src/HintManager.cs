/*
 * Finds and shows a move hint for a hexagonal match board once the player has been idle for a
 * while. initHintManager is meant to run once per frame. While input is possible it adds
 * Time.deltaTime to an idle timer, and once a level-dependent delay passes, or a miss-count rule
 * fires, it calls ShowHint or ShowSpecialHint. ShowHint replays the cached nowHintList or runs
 * CheckAllHint, which tries hint types in the priority order loaded in Start and scans the board
 * in shuffled order with one Check* finder per type until one returns a HintList. The pattern
 * finders make a trial exchange in CreateManager's board data and ask MatchManager what would
 * match. They revert the exchange on every exit and share changedPositionList and
 * MatchManager.allMatched as scratch state. StopHint and ResetHintList restart the idle timer, and
 * only ResetHintList drops the cached hint, so only after it does the next ShowHint search again.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintManager : Singleton<HintManager>
{
	/// <summary>
	/// 힌트가 가능한지에 대한  bool인자
	/// </summary>
	private bool isHint = true;

	/// <summary>
	/// 교환가능 힌트 List
	/// </summary>
	private List<HintList> hintLists;

	/// <summary>
	/// 교환가능 목록중 랜덤으로 뽑은 힌트
	/// </summary>
	public HintList nowHintList;

	/// <summary>
	/// 힌트 지속시간
	/// </summary>
	private float HINT_TIME = 0f;

	/// <summary>
	/// Split characters for the comma-separated hint_order string read in ParseHintOrder.
	/// </summary>
	private readonly char[] SEPARATOR_OF_DROPBLOCKTYPE = { ',' };

	/// <summary>
	/// 강제 힌트 발생 레벨
	/// </summary>
	private int forceHintLevel = 15;
	/// <summary>
	/// 교환 가능한 힌트를 강제 발생 시킨다.
	/// </summary>
	public bool isForceHint = false;

	/// <summary>
	/// Idle delay before a regular hint. The 3 second initial value is overwritten in Start by one
	/// of two GameGlobalData values, chosen by the player's level.
	/// </summary>
	private float HintTime = 3.0f;

	/// <summary>
	/// Scratch list of the two positions exchanged by a trial swap. Each finder fills it with
	/// AddChangedPosition and empties it with ResetChangerdPosition before trying the next
	/// direction. Without that, positions from an earlier swap would be checked again against the
	/// next swap's board.
	/// </summary>
	private List<DataPos> changedPositionList = new List<DataPos>();

	/// <summary>
	/// Hint type numbers in priority order, compared against ObjectUtils.HintType values cast to
	/// int. CheckAllHint tries them front to back. The list is built in Start, so Start must have
	/// run before any search.
	/// </summary>
	private List<int> hintOrderList;

	/// <summary>
	/// Set by CheckSpecialXSpecial when it finds a pair of adjacent swappable specials. While true,
	/// initHintManager takes its special-first branch.
	/// </summary>
	private bool isForceSpecial;

	/// <summary>
	/// Inside the special-first branch this picks ShowSpecialHint when true and the regular
	/// ShowHint timing when false. Start sets it when the order begins with Special_X_Special, and
	/// ShowSpecialHint clears it when it has nothing cached.
	/// </summary>
	private bool isExistSepcialHint;

	/// <summary>
	/// True when the first entry of the loaded hint order is Special_X_Special. Start sets it and
	/// CheckHint reads it.
	/// </summary>
	public bool isFirstSpecialXSpecail;

	/// <summary>
	/// Marks that the single quick 0.2 second hint of the fastHintLevel tier has been shown; from
	/// then on that tier waits HintTime. Nothing in this class sets it back to false.
	/// </summary>
	public bool isShowFirstFastHintLevel;

	/// <summary>
	/// Protected, so code outside this class and its subclasses cannot create an instance with new.
	/// </summary>
	protected HintManager()
	{
	}

	/// <summary>
	/// Loads the per-level settings: the forced-hint level, the hint priority order and the idle
	/// delay. It must run before initHintManager triggers ShowHint, because CheckAllHint reads
	/// hintOrderList without a null check.
	/// </summary>
	private void Start()
	{
		// The nested if is the whole body of this one. With no option list, or no
		// force_missmatch_level entry in it, forceHintLevel keeps its value of 15.
		if(NetworkManager.Instance.gameOptionList != null)
		if (NetworkManager.Instance.gameOptionList.Find(Item => Item.option_id == "force_missmatch_level") != null)
		{
			// int.Parse throws a FormatException if option_value is not a whole number, so the
			// option must hold something like 20.
			forceHintLevel = int.Parse(NetworkManager.Instance.gameOptionList.Find(Item => Item.option_id == "force_missmatch_level").option_value);
		}


		// 레벨별 순서 중에 해당 하는 레벨에 맞는 순서를 찾음.
		HintInfo_Json findHintInfo = null;
		// Picks the first entry whose min_level to max_level range holds the current play level,
		// both ends inclusive. If no range holds it, an entry with both bounds 0 serves as the
		// catch-all. Example: with entries 1–10, 11–30 and 0–0, level 12 takes the second entry
		// and level 50 takes the 0–0 entry.
		if (NetworkManager.Instance.hintInfoList != null && NetworkManager.Instance.hintInfoList.Count > 0)
		{
			if (NetworkManager.Instance.hintInfoList.Find(Item => Item.max_level >= GameGlobalData.NowPlayLevel && Item.min_level <= GameGlobalData.NowPlayLevel) != null)
			{
				findHintInfo = NetworkManager.Instance.hintInfoList.Find(Item => Item.max_level >= GameGlobalData.NowPlayLevel && Item.min_level <= GameGlobalData.NowPlayLevel);
			}
			else
			{
				// If there is no 0–0 entry either, Find returns null, and the built-in order below
				// is used.
				findHintInfo = NetworkManager.Instance.hintInfoList.Find(Item => Item.max_level == 0 && Item.min_level == 0);
			}
		}

        // A list left from an earlier Start is reused and emptied. When hint info is found, the
        // parsed list replaces it outright.
        if (hintOrderList == null)
        {
            hintOrderList = new List<int>();
        }
        else
        {
            hintOrderList.Clear();
        }

        if (findHintInfo != null)
        {
            // hint_order must yield at least one number, because hintOrderList[0] is read right
            // after this.
            hintOrderList = ParseHintOrder(findHintInfo.hint_order);
        }
        else
        {
            // Fallback priority when no hint info applies: the HintType numbers 7 down to 1, tried
            // in that order.
            hintOrderList.Add(7);
            hintOrderList.Add(6);
            hintOrderList.Add(5);
            hintOrderList.Add(4);
            hintOrderList.Add(3);
            hintOrderList.Add(2);
            hintOrderList.Add(1);
        }

		// When special-plus-special swaps lead the order, the special-first branch of
		// initHintManager is armed from the start through isExistSepcialHint.
		if (hintOrderList[0] == (int)ObjectUtils.HintType.Special_X_Special)
		{
			isFirstSpecialXSpecail = true;
			isExistSepcialHint = true;
		}
		else
		{
			isFirstSpecialXSpecail = false;
		}

		// The idle delay depends on the player's own level from LocalDataManager, not on the level
		// being played. Below default_hint_level the player gets default_hint_time_ago, and at or
		// above it default_hint_time_after. Example: with default_hint_level 10, a player at level
		// 9 gets the first value and one at level 10 gets the second.
		if (Singleton<LocalDataManager>.Instance.myLevel < GameGlobalData.default_hint_level)
		{
			HintTime = GameGlobalData.default_hint_time_ago;
		}
		else
		{
			HintTime = GameGlobalData.default_hint_time_after;
		}
    }

    /// <summary>
    /// Turns a comma-separated list into integers, keeping their order. RemoveEmptyEntries drops
    /// empty pieces, so "7,6,,5" gives 7, 6, 5 and an empty string gives an empty list. Any piece
    /// that is not a whole number makes int.Parse throw.
    /// </summary>
    private List<int> ParseHintOrder(string data)
    {
        List<int> splitList = new List<int>();

        string[] aSlotTable = data.Split(SEPARATOR_OF_DROPBLOCKTYPE, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < aSlotTable.Length; i++)
        {
            splitList.Add(int.Parse(aSlotTable[i]));
        }

        return splitList;
    }

    /// <summary>
    /// Per-frame driver. It adds Time.deltaTime, so each call should stand for one frame. It
    /// decides only when to show a hint and never searches the board itself; the search happens
    /// inside ShowHint when nothing is cached.
    /// </summary>
    public void initHintManager()
	{
		
		#region 프로그램 힌트 체크
		// The global switch turns hints off completely, and while it is off the idle timer does
		// not advance.
		if (!GameGlobalData.isHint)
		{
			return;
		}
		#endregion
		// The timer advances only while the instance flag is set, the timeline waits for input, no
		// in-game item is in use, no tutorial runs and no popup is open. If any of these fails,
		// counting pauses without the timer being reset.
		if (isHint && Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value == TimelineManager.EventType.ReadyInput && !GameGlobalData.isUseInGameItem && !GameGlobalData.isTutorial && POPUP_DEFINE.POPUP_STATE == POPUP_DEFINE.PopupState.None)
		{
			HINT_TIME += Time.deltaTime;

			// Miss-count rule: for players at or below forceHintLevel, once
			// GameGlobalData.missMatchHintCount reaches GameManager.missCount, a forced hint is
			// shown at once. ShowHint zeroes HINT_TIME, so as long as HintTime is not negative
			// none of the timed checks below fires in the same frame.
			if (Singleton<LocalDataManager>.Instance.myLevel <= forceHintLevel && GameGlobalData.missMatchHintCount >= Singleton<GameManager>.Instance.missCount)
			{
				ShowHint(isForce: true);
			}

			// Special-first branch, entered after CheckSpecialXSpecial found a pair of specials.
			if (isForceSpecial)
			{
				if (isExistSepcialHint)
				{
					// Players at or below specialFastHintLevel get the special hint after 0.2 idle
					// seconds, and higher levels wait HintTime. Example at 60 frames per second:
					// deltaTime is about 0.0167, so the 0.2 threshold is passed after roughly 12
					// to 13 frames.
					if (Singleton<LocalDataManager>.Instance.myLevel <= Singleton<GameManager>.Instance.specialFastHintLevel)
					{
						if (HINT_TIME > 0.2f)
						{
							ShowSpecialHint();
						}
					}
					else if (HINT_TIME > HintTime)
					{
						ShowSpecialHint();
					}
				}
				else
				{
					// Level tiers, tested in this order. At or below allFastHintLevel, every hint
					// comes after 0.2 seconds. Otherwise, at or below fastHintLevel, only the
					// first hint comes after 0.2 seconds and later ones after HintTime. Any higher
					// level always waits HintTime. Example with allFastHintLevel 3, fastHintLevel
					// 10 and HintTime 3: level 2 always waits 0.2 s, level 7 waits 0.2 s once and
					// then 3 s, and level 20 always waits 3 s. Because allFastHintLevel is tested
					// first, a fastHintLevel below it makes the middle tier unreachable.
					if (Singleton<LocalDataManager>.Instance.myLevel <= Singleton<GameManager>.Instance.allFastHintLevel)
					{
						if (HINT_TIME > 0.2f)
						{
							ShowHint();
						}
					}
					else if (Singleton<LocalDataManager>.Instance.myLevel <= Singleton<GameManager>.Instance.fastHintLevel)
					{
						// The flag is set together with the quick hint, so this tier falls back to
						// HintTime from then on.
						if (!isShowFirstFastHintLevel)
						{
							if (HINT_TIME > 0.2f)
							{
								isShowFirstFastHintLevel = true;
								ShowHint();
							}
						}
						else if (HINT_TIME > HintTime)
						{
							ShowHint();
						}
					}
					else if (HINT_TIME > HintTime)
					{
						ShowHint();
					}
				}
			}
			else
			{
				// Regular branch, used when no special pair is forced. It applies the same level
				// tiers and thresholds as the non-special path above.
				if (Singleton<LocalDataManager>.Instance.myLevel <= Singleton<GameManager>.Instance.allFastHintLevel)
				{
					if (HINT_TIME > 0.2f)
					{
						ShowHint();
					}
				}
				else if (Singleton<LocalDataManager>.Instance.myLevel <= Singleton<GameManager>.Instance.fastHintLevel)
				{
					// Middle tier: one quick hint, then the normal delay.
					if (!isShowFirstFastHintLevel)
					{
						if (HINT_TIME > 0.2f)
						{
							isShowFirstFastHintLevel = true;
							ShowHint();
						}
					}
					else if (HINT_TIME > HintTime)
					{
						ShowHint();
					}
				}
				else if (HINT_TIME > HintTime)
				{
					ShowHint();
				}
			}
		}
	}

	/// <summary>
	/// Shows the cached hint without searching. With nothing cached, it turns the timer back on and
	/// clears isExistSepcialHint, so on later frames initHintManager takes the ShowHint path, which
	/// does search.
	/// </summary>
	private void ShowSpecialHint()
	{
		if (nowHintList != null)
		{
			HINT_TIME = 0f;
			isHint = false;
			// Passes false, so a hint shown from here never uses the forced style.
			nowHintList.ShowHintMotion(false);
			isExistSepcialHint = true;
		}
		else
		{
			isHint = true;
			isExistSepcialHint = false;

		}
	}

	/// <summary>
	/// Shows a hint and searches only when nothing is cached. isForce is true only for the
	/// miss-count rule in initHintManager, and it is handed on to ShowHintMotion.
	/// </summary>
	public void ShowHint(bool isForce = false)
	{
		isForceHint = isForce;

		// Zeroing the timer and clearing isHint stops initHintManager from counting until StopHint
		// or ResetHintList runs. This happens even when the search below finds nothing to show.
		HINT_TIME = 0f;
		isHint = false;

		if (isForce)
		{
			// A forced hint restarts the miss count from 0, so the count has to build up to
			// missCount again before the rule fires again.
			GameGlobalData.missMatchHintCount = 0;
		}

		// A cached hint is replayed without the board being checked again.
		if (nowHintList != null)
		{
			nowHintList.ShowHintMotion(isForce);
		}
		else
		{
			// hintLists is emptied before the search because CheckRemoveAbleByNormal appends to
			// it.
			if (hintLists == null)
			{
				hintLists = new List<HintList>();
			}
			else
			{
				hintLists.Clear();
			}

			// When no hint type in the order finds a move, CheckAllHint leaves nowHintList null,
			// and nothing is shown.
			CheckAllHint();

			if (nowHintList != null)
			{
				nowHintList.ShowHintMotion(isForce);
			}
		}
	}

	/// <summary>
	/// Returns the elements in uniformly random order by moving one random remaining element at a
	/// time into a new list. The input list is emptied along the way, so callers must not use it
	/// afterwards; CheckAllHint assigns the result back to the same variable. Random.Range with int
	/// arguments excludes its upper bound, so the index stays in range. Example: from 0, 1, 2,
	/// picking index 1, then 1, then 0 gives 1, 2, 0.
	/// </summary>
	private List<E> ShuffleList<E>(List<E> inputList)
	{
		List<E> randomList = new List<E>();

		int randomIndex = 0;
		while (inputList.Count > 0)
		{
			randomIndex = Random.Range(0, inputList.Count); //Choose a random object in the list
			randomList.Add(inputList[randomIndex]); //add it to the new, random list
			inputList.RemoveAt(randomIndex); //remove to avoid duplicates
		}

		return randomList; //return the new random list
	}

	/// <summary>
	/// Sets nowHintList to the first move found. Hint types are tried in hintOrderList order, so an
	/// earlier type in the list wins even when a later type has a move elsewhere on the board.
	/// Within one type the board is visited in shuffled order, so when several moves of that type
	/// exist, repeated searches can settle on different ones.
	/// </summary>
	private void CheckAllHint()
	{
		int i, j, k;
		// The first coordinate runs over 0 to 4 and the second over 0 to maxPositionY inclusive.
		// Both lists are shuffled once per search, and that order is reused for every hint type.
		List<int> arrayY = new List<int>();
		List<int> arrayX = new List<int>();

		for (i = 0; i < 5; i++)
		{
			arrayY.Add(i);
		}

		for (j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++)
		{
			arrayX.Add(j);
		}

		arrayY = ShuffleList(arrayY);

		arrayX = ShuffleList(arrayX);

        // Each branch assigns nowHintList from a finder and returns on the first non-null result.
        // A type number that matches no branch is skipped. If nothing is found, nowHintList ends
        // as null.
        for (i = 0; i < hintOrderList.Count; i++)
        {
            if (hintOrderList[i] == (int)ObjectUtils.HintType.Special_X_Special)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        // Cells with no block return null and are skipped.
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        if (block != null && (block.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.isSpecialBlock))
                        {
                            // Only specials whose obstacle layer is None or 0 are offered for
                            // pairing. The partner's layer is checked inside
                            // CheckUseSpecialXSpecial.
                            if (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block.hexaObjectAttribute.obstacleLayerType == 0)
                            {
                                nowHintList = CheckUseSpecialXSpecial(block);

                                if (nowHintList != null)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else if (hintOrderList[i] == (int)ObjectUtils.HintType.Match5)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        // Every swappable block is tried here. The finder itself rejects blocks
                        // with no color.
                        if (block != null && block.hexaObjectAttribute.isSwapAble)
                        {
                            nowHintList = CheckRemoveAbleFor5Line(block);

                            if (nowHintList != null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else if (hintOrderList[i] == (int)ObjectUtils.HintType.MatchY)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        if (block != null && block.hexaObjectAttribute.isSwapAble)
                        {
                            nowHintList = CheckRemoveAbleForYLine(block);

                            if (nowHintList != null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else if (hintOrderList[i] == (int)ObjectUtils.HintType.Match_T_X_V)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        if (block != null && block.hexaObjectAttribute.isSwapAble)
                        {
                            nowHintList = CheckRemoveAbleForTXVLine(block);

                            if (nowHintList != null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else if (hintOrderList[i] == (int)ObjectUtils.HintType.Match4)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        if (block != null && block.hexaObjectAttribute.isSwapAble)
                        {
                            nowHintList = CheckRemoveAbleFor4Line(block);

                            if (nowHintList != null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else if (hintOrderList[i] == (int)ObjectUtils.HintType.Match_2X2)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        if (block != null && block.hexaObjectAttribute.isSwapAble)
                        {
                            nowHintList = CheckRemoveAbleFor2X2Line(block);

                            if (nowHintList != null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else if (hintOrderList[i] == (int)ObjectUtils.HintType.NormalMatch)
            {
                for (j = 0; j < 5; ++j)
                {
                    for (k = 0; k < Singleton<CreateManager>.Instance.maxPositionY + 1; ++k)
                    {
                        HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(arrayY[j], arrayX[k]);

                        if (block != null && block.hexaObjectAttribute.isSwapAble)
                        {
                            // A rainbow with no obstacle layer is checked only as a rainbow swap,
                            // and continue skips the three-match check for it. A rainbow that has
                            // a layer falls through to CheckRemoveAbleByNormal like any other
                            // block.
                            if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                            {
                                if (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block.hexaObjectAttribute.obstacleLayerType == 0)
                                {
                                    nowHintList = CheckUseRainBow(block);

                                    if (nowHintList != null)
                                    {
                                        return;
                                    }

                                    continue;
                                }
                            }

                            nowHintList = CheckRemoveAbleByNormal(block);

                            if (nowHintList != null)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// Call after the board changes. It stops and drops the cached hint, so ShowHint searches again,
	/// re-enables the idle timer from zero, and resets GameManager's idle and pogo effects.
	/// </summary>
	public void ResetHintList()
	{
		isForceHint = false;
		if (nowHintList != null)
			nowHintList.StopHintMotion();
		nowHintList = null;
		isHint = true;
		HINT_TIME = 0f;
		Singleton<GameManager>.Instance.resetJackIdle();
		Singleton<GameManager>.Instance.resetPogoFX();
	}

	public void StopHint()
	{
		isForceHint = false;
		if (nowHintList != null)
		{
			// The running motion is stopped, but nowHintList is kept, so the next ShowHint replays
			// the same hint without searching. When the board has changed, ResetHintList is the
			// call that drops it.
			nowHintList.StopHintMotion();
			// BlockBlocker is switched off only when a hint was cached; otherwise it is left as it
			// is.
			Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(value: false);
		}

		// The timer restarts from zero, so the full delay has to pass again before the next hint.
		isHint = true;
		HINT_TIME = 0f;
	}

	/// <summary>
	/// Appends one position to the shared scratch list. Each trial swap adds the moving block's
	/// position first and the target's second.
	/// </summary>
	private void AddChangedPosition(int _x, int _y)
	{
		DataPos tmpPos = new DataPos();
		tmpPos.x = _x;
		tmpPos.y = _y;
		changedPositionList.Add(tmpPos);
	}

	/// <summary>
	/// Empties the scratch list. Every finder calls it after RevertBlockData on each way out of a
	/// trial swap.
	/// </summary>
	private void ResetChangerdPosition()
	{
		changedPositionList.Clear();
	}

	private void CheckHint()
	{
		int i, j;
		HexaObject block;

		for (i = 0; i < 5; ++i)
		{
			for (j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; ++j)
			{
				block = Singleton<CreateManager>.Instance.SelectBlockData(i, j);

				// 힌트 가능한 블럭이 무엇이 있는지 체크한다.
				if (block != null && block.hexaObjectAttribute.isSwapAble == true)
				{
					if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block.hexaObjectAttribute.obstacleLayerType == 0))
					{
						CheckUseRainBow(block);
					}
					else
					{
						CheckRemoveAbleByNormal(block);
					}

					if (!isFirstSpecialXSpecail)
					{
						if (block.hexaObjectAttribute.isSpecialBlock)
						{
							if (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block.hexaObjectAttribute.obstacleLayerType == 0)
							{
								HintList checkSpecialSpecial = CheckUseSpecialXSpecial(block);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Public pre-check for a pair of adjacent swappable specials. It scans in fixed row order, not
	/// shuffled. A found pair is cached in nowHintList and sets isForceSpecial, which makes
	/// initHintManager prefer its special-first branch. If no pair is found, isForceSpecial is
	/// cleared.
	/// </summary>
	public void CheckSpecialXSpecial()
	{
		// hintLists is prepared here as well, so a later CheckRemoveAbleByNormal call has a list
		// to append to.
		if (hintLists == null)
		{
			hintLists = new List<HintList>();
		}
		else
		{
			hintLists.Clear();
		}

		bool isSpcial = false;

		for (int i = 0; i < 5; ++i)
		{
			for (int j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; ++j)
			{
				HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(i, j);

				// Only unobstructed swappable specials are tried from this side, and
				// CheckUseSpecialXSpecial checks the neighbour's layer.
				if (block != null && (block.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.isSpecialBlock))
				{
					if (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block.hexaObjectAttribute.obstacleLayerType == 0)
					{
						if (CheckUseSpecialXSpecial(block) != null)
						{
							isSpcial = true;
							nowHintList = CheckUseSpecialXSpecial(block);
							break;
						}
					}
				}
			}
		}
		// isForceSpecial needs a hit in this scan as well as a cached hint. A hint left over from
		// an earlier search does not set it on its own.
		if (nowHintList != null && isSpcial != false)
		{
			isForceSpecial = true;
		}
		else
		{
			isForceSpecial = false;
		}
    }

	/// <summary>
	/// 다섯줄 매치
	/// </summary>
	private HintList CheckRemoveAbleFor5Line(HexaObject block)
	{
		// Looks for a swap that makes a five-in-line match and accepts it only when MatchManager
		// reports a Rainbow special. Like the other pattern finders, it tries only the RightTop,
		// RightDown and Down neighbours. The fence checks pair these with the neighbour's
		// LeftBottom, LeftTop and Top sides, so the other three directions are reached when the
		// scan gets to the neighbour. A block with no color returns null at once.
		if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
		{
			return null;
		}

		// NowTile is used without a null check below, so every block passed in must sit on a tile.
		TileObject NowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject tmpTile = null;

		List<HexaObject> _matchedBlocks = new List<HexaObject>();

		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		// Both sides of the shared edge must be open: this tile's RightTop fence here and the
		// neighbour's LeftBottom fence below.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			// A partner of the same color is skipped, because exchanging two blocks of one color
			// leaves the board's colors unchanged.
			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				// Trial exchange of the two positions in CreateManager's board data. Every way out
				// of this block calls RevertBlockData, so the real board is back in place when the
				// method returns.
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				// Both exchanged positions are checked, because the match can form around either
				// block. _matchedBlocks is not cleared between the two checks.
				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatch_5LineMatch_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					// allMatched is a flag on MatchManager that every check shares. It is reset
					// here, so a true value from this check does not carry into the next check.
					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Rainbow)
						{
							// The hint needs at least three matched blocks, and its color comes
							// from the first matched block.
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;

								// The board is reverted and the scratch list emptied before
								// returning, so the caller sees the board as it was.
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				// No accepted match for this direction, so the exchange is undone and the scratch
				// lists are cleared before the next direction is tried.
				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// Second direction: this tile's RightBottom edge faces the neighbour's LeftTop.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatch_5LineMatch_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Rainbow)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 아래
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Third direction: this tile's Bottom edge faces the neighbour's Top.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatch_5LineMatch_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Rainbow)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.Down;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}
		#endregion

		// None of the three exchanges produced a Rainbow five-in-line match.
		return null;
	}

	private HintList CheckRemoveAbleForYLine(HexaObject block)
	{
		// Same trial-swap search as the five-line finder, but with MatchManager.CheckMatchYType.
		// The swap is accepted only when the result is a Star special with at least three matched
		// blocks.
		if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
		{
			return null;
		}

		TileObject NowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject tmpTile = null;

		List<HexaObject> _matchedBlocks = new List<HexaObject>();

		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				// The exchange is undone by RevertBlockData on every path below, the hint return
				// included.
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchYType(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						// Only a Star special counts. Any other result moves on to the next
						// changed position, and then to the next direction.
						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Star)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchYType(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Star)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 아래
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchYType(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Star)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.Down;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}
		#endregion

		// No exchange produced a Star special.
		return null;
	}

	private HintList CheckRemoveAbleForTXVLine(HexaObject block)
	{
		// Same trial-swap search, but each changed position runs through three shape checks for X,
		// V and T. They share one _matchedBlocks list and one _specialData reference, and the swap
		// is accepted when the outcome is a Triangle special.
		if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
		{
			return null;
		}

		TileObject NowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject tmpTile = null;

		List<HexaObject> _matchedBlocks = new List<HexaObject>();

		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					// The three calls share _specialData by ref and fill the same _matchedBlocks
					// list, so the test below sees their combined result. Changing their order can
					// change which special data is seen.
					Singleton<MatchManager>.Instance.CheckMatchXType(ref _matchedBlocks, changedPositionList[i], ref _specialData);
					Singleton<MatchManager>.Instance.CheckMatchVType_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);
					Singleton<MatchManager>.Instance.CheckMatchTType(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						// Only a Triangle result becomes a hint.
						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Triangle)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchXType(ref _matchedBlocks, changedPositionList[i], ref _specialData);
					Singleton<MatchManager>.Instance.CheckMatchVType_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);
					Singleton<MatchManager>.Instance.CheckMatchTType(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Triangle)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;

								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								_matchedBlocks.Clear();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 아래
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchXType(ref _matchedBlocks, changedPositionList[i], ref _specialData);
					Singleton<MatchManager>.Instance.CheckMatchVType_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);
					Singleton<MatchManager>.Instance.CheckMatchTType(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Triangle)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.Down;

								// In this branch the local list is cleared before the revert. The
								// order makes no difference because the list is not part of the
								// board data.
								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}
		#endregion

		// No exchange produced a Triangle special.
		return null;
	}

	private HintList CheckRemoveAbleFor4Line(HexaObject block)
	{
		// Same trial-swap search using MatchManager.Check4Line_re. It accepts a result whose
		// special type is any of the three stripe types, with at least three matched blocks.
		if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
		{
			return null;
		}

		TileObject NowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject tmpTile = null;

		List<HexaObject> _matchedBlocks = new List<HexaObject>();

		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.Check4Line_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						// Stripe1, Stripe2 and Stripe3 are all accepted, so the hint does not
						// depend on which stripe the line would create.
						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe1 || _specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe2 || _specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe3)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;

								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.Check4Line_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe1 || _specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe2 || _specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe3)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;

								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 아래
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.Check4Line_re(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe1 || _specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe2 || _specialData.specialMatchType == HexaObjectDefine.BlockType.Stripe3)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.Down;

								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}
		#endregion

		// No exchange produced a stripe special.
		return null;
	}

	private HintList CheckRemoveAbleFor2X2Line(HexaObject block)
	{
		// Same trial-swap search using MatchManager.CheckMatchTwoByTwo. The accepted special type
		// is Normal, and at least three matched blocks are still required.
		if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
		{
			return null;
		}

		TileObject NowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject tmpTile = null;

		List<HexaObject> _matchedBlocks = new List<HexaObject>();

		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchTwoByTwo(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						// Here the required type is Normal, while the other shape finders each
						// require a special block type.
						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Normal)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;

								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchTwoByTwo(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Normal)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;

								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 아래
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Data_SpecialMatch _specialData = null;

					Singleton<MatchManager>.Instance.CheckMatchTwoByTwo(ref _matchedBlocks, changedPositionList[i], ref _specialData);

					if (_specialData != null && Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_specialData.specialMatchType == HexaObjectDefine.BlockType.Normal)
						{
							if (_matchedBlocks.Count >= 3)
							{
								HintList _hintList = new HintList();

								for (int j = 0; j < _matchedBlocks.Count; j++)
								{
									_hintList.setHintAbleBlock(_matchedBlocks[j]);
								}

								_hintList.moveBlock = block;
								_hintList.targetBlock = block2;
								_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
								_hintList.swipeDirection = ObjectUtils.PositionType.Down;

								_matchedBlocks.Clear();
								Singleton<CreateManager>.Instance.RevertBlockData();
								ResetChangerdPosition();

								return _hintList;
							}
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}
		#endregion

		// No exchange produced a two-by-two match.
		return null;
	}

	/// <summary>
	/// 블럭 이동 가능한 방향을 체크하고 그 방향으로 같은 3개의 칸이 존재하는지 확인한다.
	/// </summary>
	/// <param name="block">확인할 블럭</param>
	private HintList CheckRemoveAbleByNormal(HexaObject block)
	{
		// A block with no color is rejected unless its obstacle type is TopSpin or Cushion; those
		// are tried anyway. Unlike the shape finders, this one reads no special data, so any
		// result with allMatched set and at least three matched blocks becomes the hint.
		if ((block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None && block.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.TopSpin) && block.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Cushion)
		{
			return null;
		}

		TileObject NowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject tmpTile = null;

		List<HexaObject> _matchedBlocks = new List<HexaObject>();

		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			// For a TopSpin or Cushion block with no color, this color test only asks that the
			// partner has a color other than None.
			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					// CheckMatch_3LineMatch takes no special-data argument. Only allMatched and
					// the matched list are read afterwards.
					Singleton<MatchManager>.Instance.CheckMatch_3LineMatch(ref _matchedBlocks, changedPositionList[i]);

					if (Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						// Three blocks is the smallest match accepted, so a shorter result leaves
						// the search going.
						if (_matchedBlocks.Count >= 3)
						{
							HintList _hintList = new HintList();

							for (int j = 0; j < _matchedBlocks.Count; j++)
							{
								_hintList.setHintAbleBlock(_matchedBlocks[j]);
							}

							_hintList.moveBlock = block;
							_hintList.targetBlock = block2;
							_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
							_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;

							_matchedBlocks.Clear();
							Singleton<CreateManager>.Instance.RevertBlockData();
							ResetChangerdPosition();

							return _hintList;
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Singleton<MatchManager>.Instance.CheckMatch_3LineMatch(ref _matchedBlocks, changedPositionList[i]);

					if (Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_matchedBlocks.Count >= 3)
						{
							HintList _hintList = new HintList();

							for (int j = 0; j < _matchedBlocks.Count; j++)
							{
								_hintList.setHintAbleBlock(_matchedBlocks[j]);
							}

							_hintList.moveBlock = block;
							_hintList.targetBlock = block2;
							_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
							_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;

							// This direction also records the hint in hintLists, which ShowHint
							// and CheckSpecialXSpecial create before a search.
							hintLists.Add(_hintList);

							_matchedBlocks.Clear();
							Singleton<CreateManager>.Instance.RevertBlockData();
							ResetChangerdPosition();

							return _hintList;
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}

		/// 아래
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !NowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble && block.hexaObjectAttribute.colorType != block2.hexaObjectAttribute.colorType) && !tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				Singleton<CreateManager>.Instance.ConvertBlockData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				AddChangedPosition(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
				AddChangedPosition(block2.hexaObjectAttribute.x, block2.hexaObjectAttribute.y);

				for (int i = 0; i < changedPositionList.Count; i++)
				{
					Singleton<MatchManager>.Instance.CheckMatch_3LineMatch(ref _matchedBlocks, changedPositionList[i]);

					if (Singleton<MatchManager>.Instance.allMatched)
					{
						Singleton<MatchManager>.Instance.allMatched = false;

						if (_matchedBlocks.Count >= 3)
						{
							HintList _hintList = new HintList();

							for (int j = 0; j < _matchedBlocks.Count; j++)
							{
								_hintList.setHintAbleBlock(_matchedBlocks[j]);
							}

							_hintList.moveBlock = block;
							_hintList.targetBlock = block2;
							_hintList.color = _matchedBlocks[0].hexaObjectAttribute.colorType;
							_hintList.swipeDirection = ObjectUtils.PositionType.Down;

							// The hint is recorded in hintLists in the same way as in the
							// RightDown case.
							hintLists.Add(_hintList);

							_matchedBlocks.Clear();
							Singleton<CreateManager>.Instance.RevertBlockData();
							ResetChangerdPosition();

							return _hintList;
						}
					}
				}

				Singleton<CreateManager>.Instance.RevertBlockData();
				ResetChangerdPosition();

				_matchedBlocks.Clear();
			}
		}
		#endregion

		// No exchange from this block makes a three-match.
		return null;
	}

	private HintList CheckUseSpecialXSpecial(HexaObject block)
	{
		// Finds a neighbouring special to exchange with the given special, with no trial swap: the
		// pair itself is the hint. It tries RightTop, RightDown and Down in that order. The first
		// neighbour that is swappable, special, has no obstacle layer and is not fenced off on
		// either side is returned. The given block's own layer is checked by the callers, not
		// here. Both blocks are highlighted, isSpecialSpcial is set, and no color is set on the
		// hint.
		TileObject _nowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject _tmpTile = null;
		#region 시계 방향
		/// 우상단
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && block2.hexaObjectAttribute.isSpecialBlock)
			{
				// Only an uncovered partner is accepted; an obstacle layer of None or 0 counts as
				// uncovered.
				if (block2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block2.hexaObjectAttribute.obstacleLayerType == 0)
				{
					if (!_tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;
						_hintList.isSpecialSpcial = true;
						return _hintList;
					}
				}
			}
		}
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && block2.hexaObjectAttribute.isSpecialBlock)
			{
				if (block2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block2.hexaObjectAttribute.obstacleLayerType == 0)
				{
					if (!_tmpTile.isFence[(int)TileObject.Direction.LeftTop])
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;
						_hintList.isSpecialSpcial = true;
						return _hintList;
					}
				}
			}
		}
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && block2.hexaObjectAttribute.isSpecialBlock)
			{
				if (block2.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || block2.hexaObjectAttribute.obstacleLayerType == 0)
				{
					if (!_tmpTile.isFence[(int)TileObject.Direction.Top])
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);

						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.Down;
						_hintList.isSpecialSpcial = true;
						return _hintList;
					}
				}
			}
		}
		#endregion

		// No adjacent special qualifies in the three directions tried.
		return null;
	}

	private HintList CheckUseRainBow(HexaObject block)
	{
		// Pairs a rainbow block with a neighbour, again with no trial swap. All six directions are
		// tried in the order Top, RightTop, RightDown, Down, LeftDown, LeftTop, and the first
		// acceptable neighbour wins. A neighbour is acceptable when it is swappable, not fenced
		// off on either side, and either has blockType Normal or is a PocketBall obstacle whose
		// Pocket_Block component reports isActive. Unlike the pattern finders, this one checks all
		// six directions itself.
		TileObject _nowTile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		TileObject _tmpTile = null;
		#region 상
		/// 스왑
		DataPos tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);

		// This tile's Top edge must be open, and the neighbour's Bottom edge is checked below.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.Top])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && (block2.hexaObjectAttribute.isSwapAble) && !_tmpTile.isFence[(int)TileObject.Direction.Bottom])
			{
				// A Normal block is accepted whatever its color, so a rainbow next to any
				// swappable normal block gives a hint.
				if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
				{
					HintList _hintList = new HintList();
					_hintList.setHintAbleBlock(block);
					_hintList.setHintAbleBlock(block2);
					_hintList.moveBlock = block;
					_hintList.targetBlock = block2;
					_hintList.swipeDirection = ObjectUtils.PositionType.Top;
					return _hintList;
				}
				else if (block2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
				{
					// GetComponent reads the Pocket_Block on the same object. An inactive pocket
					// is passed over, and the next direction is tried.
					if (block2.GetComponent<Pocket_Block>().isActive)
                    {
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.Top;
						return _hintList;
					}
				}
			}
		}
		#endregion

		#region 우상단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);

		// RightTop here pairs with LeftBottom on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.RightTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && !_tmpTile.isFence[(int)TileObject.Direction.LeftBottom])
			{
				if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
				{
					HintList _hintList = new HintList();
					_hintList.setHintAbleBlock(block);
					_hintList.setHintAbleBlock(block2);
					_hintList.moveBlock = block;
					_hintList.targetBlock = block2;
					_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;
					return _hintList;
				}
				else if (block2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
				{
					if (block2.GetComponent<Pocket_Block>().isActive)
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.RightTop;
						return _hintList;
					}
				}
			}
		}
		#endregion

		#region 우하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

		// RightBottom here pairs with LeftTop on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.RightBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && !_tmpTile.isFence[(int)TileObject.Direction.LeftTop])
			{
				if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
				{
					HintList _hintList = new HintList();
					_hintList.setHintAbleBlock(block);
					_hintList.setHintAbleBlock(block2);
					_hintList.moveBlock = block;
					_hintList.targetBlock = block2;
					_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;
					return _hintList;
				}
				else if (block2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
				{
					if (block2.GetComponent<Pocket_Block>().isActive)
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.RightDown;
						return _hintList;
					}
				}
			}
		}
		#endregion

		#region 하
		/// 스왑
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

		// Bottom here pairs with Top on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.Bottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && !_tmpTile.isFence[(int)TileObject.Direction.Top])
			{
				if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
				{
					HintList _hintList = new HintList();
					_hintList.setHintAbleBlock(block);
					_hintList.setHintAbleBlock(block2);
					_hintList.moveBlock = block;
					_hintList.targetBlock = block2;
					_hintList.swipeDirection = ObjectUtils.PositionType.Down;
					return _hintList;
				}
				else if (block2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
				{
					if (block2.GetComponent<Pocket_Block>().isActive)
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.Down;
						return _hintList;
					}
				}
			}
		}
		#endregion

		#region 좌하단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);

		// LeftBottom here pairs with RightTop on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.LeftBottom])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && !_tmpTile.isFence[(int)TileObject.Direction.RightTop])
			{
				if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
				{
					HintList _hintList = new HintList();
					_hintList.setHintAbleBlock(block);
					_hintList.setHintAbleBlock(block2);
					_hintList.moveBlock = block;
					_hintList.targetBlock = block2;
					_hintList.swipeDirection = ObjectUtils.PositionType.LeftDown;
					return _hintList;
				}
				else if (block2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
				{
					if (block2.GetComponent<Pocket_Block>().isActive)
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.LeftDown;
						return _hintList;
					}
				}
			}
		}
		#endregion

		#region 좌상단
		tmpPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);

		// LeftTop here pairs with RightBottom on the neighbour.
		if (tmpPos != null && !_nowTile.isFence[(int)TileObject.Direction.LeftTop])
		{
			HexaObject block2 = Singleton<CreateManager>.Instance.SelectBlockData(tmpPos.x, tmpPos.y);
			_tmpTile = Singleton<CreateManager>.Instance.SelectTileData(tmpPos.x, tmpPos.y);

			if (block2 != null && block2.hexaObjectAttribute.isSwapAble && !_tmpTile.isFence[(int)TileObject.Direction.RightBottom])
			{
				if (block2.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
				{
					HintList _hintList = new HintList();
					_hintList.setHintAbleBlock(block);
					_hintList.setHintAbleBlock(block2);
					_hintList.moveBlock = block;
					_hintList.targetBlock = block2;
					_hintList.swipeDirection = ObjectUtils.PositionType.LeftTop;
					return _hintList;
				}
				else if (block2.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
				{
					if (block2.GetComponent<Pocket_Block>().isActive)
					{
						HintList _hintList = new HintList();
						_hintList.setHintAbleBlock(block);
						_hintList.setHintAbleBlock(block2);
						_hintList.moveBlock = block;
						_hintList.targetBlock = block2;
						_hintList.swipeDirection = ObjectUtils.PositionType.LeftTop;
						return _hintList;
					}
				}
			}
		}
		#endregion

		// No direction offers a Normal block or an active pocket, so this rainbow gives no hint,
		// and CheckAllHint moves on to the next cell.
		return null;
	}
}
