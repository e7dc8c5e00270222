/*
 * Decides, after each board event, whether the blocks just swapped or dropped form a match, and
 * hands the result to DestroyManager or reports a miss. An observer set up in Awake watches
 * TimelineManager's event type and sends control to one of four checks: ordinary swaps, drops, a
 * rainbow block swapped with a plain block, or two special blocks swapped together. The checks
 * share one matchList and read the swapped cells from changedPositionList, then clear those cells
 * with ResetChangedPosition. allMatched carries the match result from the search helpers to the
 * step that follows. Successful checks count a move, award score and destroy blocks; failed ones
 * call MatchMiss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PathologicalGames;
using DG.Tweening;
using UniRx;

public partial class MatchManager : Singleton<MatchManager> 
{
	/// <summary>
	/// Shared scratch list of blocks to destroy. Each check clears it on entry, and it is passed by
	/// ref to the search and combo helpers, so only one check may be in flight at a time.
	/// </summary>
	List<HexaObject> matchList = new List<HexaObject>(); 
	/// <summary>
	/// Board cells touched by the last move. CheckSpecial reads entries 0 and 1 as the two swapped
	/// cells, and every check clears the list through ResetChangedPosition once it has read it.
	/// </summary>
	List<DataPos> changedPositionList = new List<DataPos>();
	/// <summary>
	/// Cleared at the start of CheckMatchBySwap; the special shapes found there are gathered in a
	/// local list and passed on instead.
	/// </summary>
	List<Data_SpecialMatch> specialMatchList = new List<Data_SpecialMatch>();
	/// <summary>
	/// Created empty in Awake.
	/// </summary>
	public List<int> effectSpecialList;
	/// <summary>
	/// Filled in Awake with seven block types: Fly, the three stripe types, Triangle, Rainbow
	/// and Star.
	/// </summary>
	List<int> compareSpecial = new List<int>();
	/// <summary>
	/// Seconds to wait before the rainbow destroy step runs. CheckRainBowMatch sets it to 0, and
	/// ShowRainbowEffect then sets it to 0.03 per target block plus 1.2, so 10 targets give 1.5 s.
	/// </summary>
	float rainBowDelay;
	/// <summary>
	/// Match result shared between the search helpers and the check that called them.
	/// GetBlockByRainBowSwap sets it true, and every successful branch here sets it back to false
	/// once the blocks have been handed off.
	/// </summary>
	public bool allMatched;
	/// <summary>
	/// Cleared just before the stripe-plus-stripe combo runs. When it is true as CheckSpecial's
	/// timer fires, the tile under the second swapped cell is cleared, and the flag is reset.
	/// </summary>
	bool isDoppleRocket;
	float delay;

	/// <summary>
	/// Protected so the instance is reached through Singleton&lt;MatchManager&gt;.Instance rather
	/// than built directly.
	/// </summary>
	protected MatchManager()
	{
	}
		
	/// <summary>
	/// Fills compareSpecial and subscribes to the timeline. ObserveEveryValueChanged polls the
	/// value each frame and emits only when it differs from the last one seen, so setting the same
	/// event type twice in a row triggers the handler once.
	/// </summary>
	void Awake()
	{
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Fly);
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Stripe1);
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Stripe2);
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Stripe3);
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Triangle);
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Rainbow);
		compareSpecial.Add((int)HexaObjectDefine.BlockType.Star);

		effectSpecialList = new List<int>();
		Singleton<TimelineManager>.Instance.currentEventTypeRxProp.ObserveEveryValueChanged (x => x.Value).Subscribe (x => {
			if(x == TimelineManager.EventType.Swap_End)
			{
                // Started by method name as a string, so renaming the coroutine breaks this call
                // without a compile error; the short wait lets the swap settle before matching.
                StartCoroutine("CheckMatchSwapForDelay");
			}
			else if(x == TimelineManager.EventType.Drop_End || x == TimelineManager.EventType.Sap_End)
			{
                // A drop or sap result is a fresh board state, so the count of consecutive misses
                // that drives hints starts over.
                GameGlobalData.missMatchHintCount = 0;
                StartCoroutine("CheckMatchForDelay");
			}
			else if(x == TimelineManager.EventType.MatchMiss_End)
			{
                // A failed swap is counted and input is reopened immediately; no match check runs.
                CountingMissMatch();
                Singleton<TimelineManager>.Instance.SetEventType (TimelineManager.EventType.ReadyInput);
			}
			else if(x == TimelineManager.EventType.RainBow_SwapEnd)
			{
                GameGlobalData.missMatchHintCount = 0;
                CheckRainBowMatch();
			}
			else if(x == TimelineManager.EventType.Special_SwapEnd)
			{
                GameGlobalData.missMatchHintCount = 0;
                CheckSpecial();
			}
			else if(x == TimelineManager.EventType.MakingSpecialBlock_End)
			{
				// A finished special-block creation is passed on as Destroy_End.
				Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Destroy_End);
			}
			else if(x == TimelineManager.EventType.CheckMatch_End)
			{
                // The end of a match check hands control to GameManager.initGames.
                Singleton<GameManager>.Instance.initGames();
                
			}
		});
	}



    /// <summary>
    /// Miss count
    /// </summary>
    private void CountingMissMatch()
    {
        // Both running totals always grow. Exactly one per-direction counter also grows when the
        // swipe direction is one of the six hex directions, Top through LeftTop clockwise, mapping
        // to missCount1 to missCount6. Any other direction adds to the totals only.
        GameGlobalData.missMatchHintCount++;
        GameGlobalData.missCount++;
        if (Singleton<MoveManager>.Instance.swipeDirection == ObjectUtils.PositionType.Top)
        {
            GameGlobalData.missCount1++;
        }
        else if (Singleton<MoveManager>.Instance.swipeDirection == ObjectUtils.PositionType.RightTop)
        {
            GameGlobalData.missCount2++;
        }
        else if (Singleton<MoveManager>.Instance.swipeDirection == ObjectUtils.PositionType.RightDown)
        {
            GameGlobalData.missCount3++;
        }
        else if (Singleton<MoveManager>.Instance.swipeDirection == ObjectUtils.PositionType.Down)
        {
            GameGlobalData.missCount4++;
        }
        else if (Singleton<MoveManager>.Instance.swipeDirection == ObjectUtils.PositionType.LeftDown)
        {
            GameGlobalData.missCount5++;
        }
        else if (Singleton<MoveManager>.Instance.swipeDirection == ObjectUtils.PositionType.LeftTop)
        {
            GameGlobalData.missCount6++;
        }

    }


    /// <summary>
    /// match delay
    /// </summary>
    /// <returns>The match swap for delay.</returns>
    IEnumerator CheckMatchSwapForDelay()
    {
        // Waits 0.1 s and then runs the swap check.
        yield return new WaitForSeconds(0.1f);
        CheckMatchBySwap();
    }

    /// <summary>
    /// match delay check.
    /// </summary>
    /// <returns>The match for delay.</returns>
    IEnumerator CheckMatchForDelay()
    {
        // Waits 0.1 s and then runs the drop check.
        yield return new WaitForSeconds(0.1f);
        CheckMatchByDrop();
    }

    /// <summary>
    /// swap - special
    /// </summary>
	void CheckSpecial()
	{
		// Local delay, separate from the field. Each combo branch below overwrites it, and the
		// timer at the end waits this long. The ifs are independent, so when more than one could
		// apply, the last one to run decides the delay.
		float delay = 0;
		matchList.Clear();
		// block[0] sits at changedPositionList[0] and block[1] at changedPositionList[1], the two
		// swapped cells.
		HexaObject[] block = new HexaObject[2];
		for(int i = 0; i < 2; i++) 
		{
			block[i] = Singleton<CreateManager>.Instance.SelectBlockData(changedPositionList[i].x , changedPositionList[i].y);
		}

		bool isSpecialByRainbow = false;

		// block[1]'s coordinates are moved onto the first swapped cell so the combo helpers see
		// both blocks there. The real coordinates are put back inside the timer callback, before
		// the blocks are destroyed.
		block[1].hexaObjectAttribute.x = changedPositionList[0].x;
		block[1].hexaObjectAttribute.y = changedPositionList[0].y;
		// r + r
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
		{
            delay = CheckRainBowXRainBow(block[0], block[1]);
            GameGlobalData.quest_ufo_ufo_create++;
        }
		// r + n
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly)
		{
			// StartCoroutine runs the coroutine body at once up to its first yield, so delay takes
			// whatever rainBowDelay holds at that point, not a later value.
			StartCoroutine(CheckRainBowXSpecial(block[0], block[1]));
			delay = rainBowDelay;
			isSpecialByRainbow = true;
            GameGlobalData.quest_boomerang_ufo_create++;
		}
		// r + s
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
		{
			StartCoroutine(CheckRainBowXSpecial(block[0], block[1]));
			delay = rainBowDelay;
			isSpecialByRainbow = true;
            GameGlobalData.quest_turtle_ufo_create++;
        }
		// r + t
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle)
		{
			StartCoroutine(CheckRainBowXSpecial(block[0], block[1]));
			delay = rainBowDelay;
			isSpecialByRainbow = true;
            GameGlobalData.quest_tnt_ufo_create++;
        }
		// r + str
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			StartCoroutine(CheckRainBowXSpecial(block[0], block[1]));
			delay = rainBowDelay;
			isSpecialByRainbow = true;
            GameGlobalData.quest_rocket_ufo_create++;
        }
		// n + n 
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly)
		{
			// Each combo helper fills matchList by ref and returns the seconds to wait before
			// destruction.
			delay = GetFlyXFlyBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_boomerang_boomerang_create++;
        }
		// n + str
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			// For fly-and-stripe, the stripe block is always passed first and the fly block
			// second. The final flag is true only when the stripe was block[0].
			delay = GetFlyXStripeBlock(block[1], block[0], ref matchList, false);
            GameGlobalData.quest_rocket_boomerang_create++;
        }
		// str + n
		else if(block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			delay = GetFlyXStripeBlock(block[0], block[1], ref matchList, true);
            GameGlobalData.quest_rocket_boomerang_create++;
        }
		// n + t , t + n
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle)
		{
			// The triangle goes first and the fly second, whichever cell each came from.
			delay = GetFlyXTriangleBlock(block[1], block[0], ref matchList);
            GameGlobalData.quest_boomerang_tnt_create++;
        }
		else if(block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle)
		{
			delay = GetFlyXTriangleBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_boomerang_tnt_create++;
        }
		// n + s , s + n
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
		{
			// The star goes first and the fly second, whichever cell each came from.
			delay = GetFlyXStarBlock(block[1], block[0], ref matchList);
            GameGlobalData.quest_boomerang_turtle_create++;
        }
		else if(block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
		{
			delay = GetFlyXStarBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_boomerang_turtle_create++;
        }
		// str + str // 세줄 모두 
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3 && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			// Reset so that after this call, isDoppleRocket is true only if this stripe combo set
			// it.
			isDoppleRocket = false;
			delay = GetStripeXStripeBlock(block, ref matchList);
            GameGlobalData.quest_rocket_rocket_create++;
        }
		// str + t // 세줄 모두
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			// The stripe goes first and the triangle second.
			delay = GetTriangleXStripeBlock(block[1], block[0], ref matchList);
            GameGlobalData.quest_rocket_tnt_create++;
        }
		else if(block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			delay = GetTriangleXStripeBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_rocket_tnt_create++;
        }
		// str + s
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			// The stripe goes first and the star second.
			delay = GetStarXStripeBlock(block[1], block[0], ref matchList);
            GameGlobalData.quest_rocket_turtle_create++;
        }
		else if(block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2 ||
			block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
		{
			delay = GetStarXStripeBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_rocket_turtle_create++;
        }
		// t + t
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle)
		{
			delay = GetTriangleXTriangleBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_tnt_tnt_create++;
        }
		// t + s
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
		{
			// The triangle is always passed first and the star second; this branch has the
			// triangle in block[0], the next in block[1].
			delay = GetStarXTriangleBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_tnt_turtle_create++;
        }
		else if(block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle && block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
		{
			delay = GetStarXTriangleBlock(block[1], block[0], ref matchList);
            GameGlobalData.quest_tnt_turtle_create++;
        }
		// s + s
		if(block[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star && block[1].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
		{
			delay = GetStarXStarBlock(block[0], block[1], ref matchList);
            GameGlobalData.quest_turtle_turtle_create++;
        }
		
		// Both swapped blocks are hidden at once; their fate is settled when the timer fires.
		block[0].SetActive(false);
		block[1].SetActive(false);
		// Fires once after delay seconds, so all the board changes below happen after the combo
		// animation has had that long to play.
		Observable.Timer(System.TimeSpan.FromSeconds(delay))
			.Subscribe(_ => 
			{
			if(isDoppleRocket)
			{
				TileObject tempTile;
				tempTile = Singleton<CreateManager>.Instance.SelectTileData(changedPositionList[1].x,changedPositionList[1].y);
				if(tempTile != null)
				{
					// Both swapped blocks' colors are passed for the tile under the second swapped
					// cell, and its sand is then cleared to None.
					checkDeleteColorTile_ByTile(tempTile,block[0].hexaObjectAttribute.colorType,block[1].hexaObjectAttribute.colorType);
					tempTile.SetSandTile(HexaObjectDefine.ColorType.None);
				}
				isDoppleRocket = false;
			}


			// Puts back the coordinates moved at the start of the method.
			block[1].hexaObjectAttribute.x = changedPositionList[1].x;
			block[1].hexaObjectAttribute.y = changedPositionList[1].y;
			Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(false);
			if(allMatched)
			{
				Singleton<HintManager>.Instance.ResetHintList();
				// Rainbow blocks with no obstacle layer, or a Blank one, are taken out of the list
				// and not destroyed through it; layered rainbows stay in.
				matchList.RemoveAll(item => item.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && (item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank));
				// The two swapped blocks are first removed from matchList so neither is handled
				// twice. In rainbow combos, the non-rainbow block is added back to be destroyed
				// with the rest and the rainbow is deleted at once. Otherwise both go to
				// DestroyManager's _deleteList.
				for(int i = 0; i < 2; i++)
				{
					if(matchList.Contains(block[i])) 
					{
						matchList.Remove(block[i]);
					}
					if(isSpecialByRainbow)
					{
						if(block[i].hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
						{
							matchList.Add(block[i]);
						}
						else
						{
							Singleton<DestroyManager>.Instance.DeleteImmediately(block[i]);
						}

					}
					else
					{
						Singleton<DestroyManager>.Instance._deleteList.Add (block[i]);
					}

				}

				bool isSpecial = false;
				for(int i = 0; i < matchList.Count; i++)
				{
					if(matchList[i].hexaObjectAttribute.isSpecialBlock)
					{
						isSpecial = true;
					}
				}
				if(!isSpecial)
				{
					// Score is paid only when no special block is in the list: 20 per listed block
					// plus the two swapped ones. Eight listed blocks give 20 × 10 = 200.
					Singleton<ScoreManager>.Instance.AddScore(20 * (matchList.Count + 2), block[0], false, null);
				}


				ResetChangedPosition();
				if(isSpecialByRainbow)
				{
					// Rainbow combos use the coroutine destroy path; every other combo uses the
					// direct call.
					StartCoroutine(Singleton<DestroyManager>.Instance.DestoryBlocks_reByRainBow(matchList));
				}
				else
				{
					Singleton<DestroyManager>.Instance.DestoryBlocks_re(matchList, null, false);
				}
				allMatched = false;
				// A move is used up only when the combo matched; otherwise MatchMiss runs.
				Singleton<MoveManager>.Instance.MoveCount();
				// move + 1;
			}
			else
			{
				MatchMiss();
			}
		});
	}


	/// <summary>
	/// Handles a rainbow swapped with another block. The rainbow is deleted at once and kept for
	/// the effect. A Normal block, a PocketBall or RandomBox obstacle, or a special block inside a
	/// Bubble supplies the color to collect across the board. An empty cell stops the scan of
	/// swapped cells.
	/// </summary>
	void CheckRainBowMatch()
	{
		rainBowDelay = 0;
		matchList.Clear();
		HexaObjectDefine.ColorType matchColor = HexaObjectDefine.ColorType.None;

        HexaObject showRainbow = null;
		HexaObject startBlock = null;
		for(int i = 0; i < changedPositionList.Count; i++)
		{
			HexaObject temp = Singleton<CreateManager>.Instance.SelectBlockData(changedPositionList[i].x , changedPositionList[i].y);
			if(temp == null)
			{
				break;
			}
			if(temp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
			{
				showRainbow = temp;
				Singleton<DestroyManager>.Instance.DeleteImmediately(temp);
			}
			else
			{
				matchColor = temp.hexaObjectAttribute.colorType;
				if(temp.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal 
					|| temp.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
					|| temp.hexaObjectAttribute.obstacleType== HexaObjectDefine.ObstacleType.RandomBox)
				{
					matchColor = temp.hexaObjectAttribute.colorType;
					// Collects every removable block of this color on the board and sets
					// allMatched.
					GetBlockByRainBowSwap(ref matchList, matchColor);
					startBlock = temp;
				}
				else if(temp.hexaObjectAttribute.isSpecialBlock && temp.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
				{
					matchColor = temp.hexaObjectAttribute.colorType;
					GetBlockByRainBowSwap(ref matchList, matchColor);
					startBlock = temp;
				}
			}
		}

        


		// ShowRainbowEffect sets rainBowDelay before its first yield, and StartCoroutine runs that
		// far at once, so the timer below already sees the computed wait. Twelve targets give 0.36
		// + 1.2 = 1.56 s.
		StartCoroutine(ShowRainbowEffect(showRainbow, matchList));

		ResetChangedPosition();
		// allMatched stays false when no other block supplied a color, and then nothing is
		// destroyed or counted here.
		if(allMatched)
			{
				Observable.Timer(System.TimeSpan.FromSeconds(rainBowDelay))
					.Subscribe(_ =>
						{
						bool isSpecial = false;
						for(int i = 0; i < matchList.Count; i++)
						{
							if(matchList[i].hexaObjectAttribute.isSpecialBlock)
							{
								isSpecial = true;
							}
						}
						if(!isSpecial)
						{
							// 20 per matched block with no extra for the swapped pair, paid only
							// when none is special. Nine blocks give 180.
							Singleton<ScoreManager>.Instance.AddScore(20 * matchList.Count, startBlock, false, null);
						}
							Singleton<HintManager>.Instance.ResetHintList();
							Singleton<MoveManager>.Instance.MoveCount();
							Singleton<DestroyManager>.Instance.DestoryBlocks_re(matchList);
							allMatched = false;
							
						});
			}

	}


	/// <summary>
	/// Starts the block's wild animation.
	/// </summary>
	void OnCompleteWild(HexaObject block)
	{
		block.StartWildAni (true);
	}

	/// <summary>
	/// Plays the rainbow sequence. An action effect is spawned at the rainbow, and one line per
	/// target flies from it over 0.35 s, spaced 0.03 s apart, marking each target for deletion as
	/// it lands. The sequence then waits count × 0.03 + 0.2 s, spawns a burst, removes the lines,
	/// waits 0.5 s and cleans up. It takes about 0.06 × count + 0.7 s, against rainBowDelay's 0.03
	/// × count + 1.2. With 16 or fewer targets the destroy timer fires after the effect ends; with
	/// more, it fires while the effect is still running.
	/// </summary>
	IEnumerator ShowRainbowEffect(HexaObject rainbowBlock, List<HexaObject> mainMatchList)  
	{
        List<Transform> lineFXs = new List<Transform>();
		rainbowBlock.SetDeleteBlock();
		Singleton<DestroyManager>.Instance.BlockBlocker.SetActive (true);


		Transform actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_ACTION_A);
		actionAFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);
		actionAFX.Rotate (new Vector3(270f,0,0));
		rainbowBlock.SetActive(false);

        // Must come before the first yield so callers reading rainBowDelay right after
        // StartCoroutine get this value.
        rainBowDelay = 0.03f * mainMatchList.Count + 1.2f;

        AudioManager.PlayEffect(SoundCommon.WILD_RAISER, false);
		for(int t=0;t<mainMatchList.Count;t++)
		{
			Transform lineFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_LINE);
			lineFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);
			lineFX.DOLocalMove(Singleton<ObjectUtils>.Instance.GetPosFX(mainMatchList[t].hexaObjectAttribute.x, mainMatchList[t].hexaObjectAttribute.y), 0.35f);
			// Copied into a local because the loop variable t is shared across iterations. A
			// lambda that read mainMatchList[t] would see t's value when the timer fires, not this
			// iteration's.
			HexaObject tmpBlock = mainMatchList [t];
            Observable.Timer (System.TimeSpan.FromSeconds (0.35f))
                .Subscribe (_ => {
				tmpBlock.SetDeleteBlock();
				tmpBlock.StartWildAni(true);
			});
            lineFXs.Add(lineFX);
            yield return new WaitForSeconds(0.03f);

        }
        yield return new WaitForSeconds(mainMatchList.Count * 0.03f + 0.2f);
        Transform wildBoomFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_BOOM);
		wildBoomFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);
		wildBoomFX.localPosition = new Vector3 (wildBoomFX.localPosition.x, wildBoomFX.localPosition.y, -748);
        for (int i = 0; i < lineFXs.Count; i++)
        {
            // Each pooled effect is despawned only if it is still out of the pool, so one returned
            // elsewhere is not despawned twice.
            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(lineFXs[i]))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(lineFXs[i]);
            }
        }
        
            yield return new WaitForSeconds(0.5f);
        
        

        if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionAFX))
        {
            PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionAFX);
        }

        AudioManager.StopEffect(SoundCommon.WILD_RAISER);
        AudioManager.PlayEffect(SoundCommon.WILD_DISAPPEAR, false);

        if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(wildBoomFX))
        {
            PoolManager.Pools["PoolManager_GameEffect"].Despawn(wildBoomFX);
        }


    }
	
	/// <summary>
	/// Scans columns 0 to 4 of every row from 0 through maxPositionY inclusive; maxPositionY 8
	/// means 45 cells. Every removable block of matchColor is added to mainMatchList once.
	/// allMatched is set true even when none is found.
	/// </summary>
	void GetBlockByRainBowSwap(ref List<HexaObject> mainMatchList, HexaObjectDefine.ColorType matchColor, HexaObjectDefine.BlockType blockType = HexaObjectDefine.BlockType.Normal)
	{
		List<HexaObject> colorBlockList = new List<HexaObject>();

		for(int i = 0; i < Singleton<CreateManager>.Instance.maxPositionY + 1; i++)
		{
			for(int j = 0; j < 5; j++)
			{
				if(Singleton<CreateManager>.Instance.SelectBlockData(j , i) != null )
				{
					if(Singleton<CreateManager>.Instance.SelectBlockData(j , i).hexaObjectAttribute.isRemoveAble &&
						matchColor == Singleton<CreateManager>.Instance.SelectBlockData(j , i).hexaObjectAttribute.colorType )
					{
                        colorBlockList.Add(Singleton<CreateManager>.Instance.SelectBlockData(j , i));

                    }
				}
			}
		}
		for(int i = 0; i < colorBlockList.Count; i++)
		{
			// Blocks already in the list, for example from an earlier swapped cell, are not added
			// a second time.
			if(!mainMatchList.Contains(colorBlockList[i]))
			{
				mainMatchList.Add(colorBlockList[i]);
			}
		}
		allMatched = true;
	}

	/// <summary>
	/// 스왑 시 매칭 판단
	/// </summary>
	public void CheckMatchBySwap()
	{
		// Announces the check start before any matching, and clears the lists used by this pass.
		Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.CheckMatch_Start);
		specialMatchList.Clear();
		matchList.Clear();
		// The special shapes and swapped blocks found in this pass, used below for destroying and
		// scoring.
		List<Data_SpecialMatch> specialMatchList_Change = new List<Data_SpecialMatch>();
		List<HexaObject> matchBlock_Change = new List<HexaObject>();

		for(int i = 0; i < changedPositionList.Count; i++)
		{
			bool isOverlap = false;

			// A swapped cell already taken into matchList by an earlier cell's shape is skipped,
			// so one match is not found twice.
			for(int k=0;k<matchList.Count;++k)
			{
				if(matchList[k].hexaObjectAttribute.x == changedPositionList[i].x && matchList[k].hexaObjectAttribute.y == changedPositionList[i].y)
				{
					isOverlap = true;
				}
			}
			if(isOverlap)
			{
				continue;
			}

			HexaObject hexaobject = Singleton<CreateManager>.Instance.SelectBlockData(changedPositionList[i].x, changedPositionList[i].y);
			// Only an existing block with no color is skipped; an empty cell still goes through
			// the shape checks.
			if(hexaobject != null && hexaobject.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
			{
				continue;
			}

			Data_SpecialMatch tempSpecialMatchData = null;
			// 매칭 판단 시작 
			// 5 가로세로 매칭 시 판단
			CheckMatch_5LineMatch_re(ref matchList, changedPositionList[i], ref tempSpecialMatchData);

			// Y 가운데 판단 (가로 줄 매칭일 시 세로 3줄이 확보 , 는 스페셜 블럭 : 가로 3줄 , V의 경우 세줄 매칭으로 인한 String  스페셜 블럭 생성) 
			CheckMatchYType(ref matchList, changedPositionList[i], ref tempSpecialMatchData); 

			// X 가운데 판단 V 포함
			CheckMatchXType(ref matchList, changedPositionList[i], ref tempSpecialMatchData); //x

			// Every shape check gets the same tempSpecialMatchData by ref, and whatever it holds
			// after the last of them is what gets recorded for this cell.
			CheckMatchVType_re(ref matchList, changedPositionList[i], ref tempSpecialMatchData); //v_re

			// T 타입 판단.
			CheckMatchTType(ref matchList, changedPositionList[i], ref tempSpecialMatchData); //t

			// 4줄 매칭시 판단
			CheckMatch_4LineMatch(ref matchList, changedPositionList[i], ref tempSpecialMatchData);

			CheckMatchTwoByTwo(ref matchList, changedPositionList[i], ref tempSpecialMatchData);

			if(tempSpecialMatchData != null)
			{
				specialMatchList_Change.Add(tempSpecialMatchData);
			}
			// 일반 3글 매칭 판단 
			CheckMatch_3LineMatch(ref matchList, changedPositionList[i]);

			// allMatched is not cleared inside this loop, so once one cell matches, every later
			// swapped block is also added. The scoring below keeps only those actually in
			// matchList.
			if(allMatched)
			{
				matchBlock_Change.Add(Singleton<CreateManager>.Instance.SelectBlockData(changedPositionList[i].x, changedPositionList[i].y));
			}
		}
		ResetChangedPosition();
		

		if(allMatched)
		{
			Singleton<HintManager>.Instance.ResetHintList();
			Singleton<MoveManager>.Instance.MoveCount();
			// Score is paid only for plain matches: no special shape was found and no special
			// block is in matchList. Each swapped block that ended up in matchList earns 60, so
			// both swapped blocks matching gives 120.
			if(specialMatchList_Change.Count == 0)
			{
				bool isSpecial = false;
				for(int i = 0; i < matchList.Count; i++)
				{
					if(matchList[i].hexaObjectAttribute.isSpecialBlock)
					{
						isSpecial = true;
					}
				}
				if(!isSpecial)
				{
					for(int i = 0; i < matchBlock_Change.Count; i++)
					{
						if(matchList.Contains(matchBlock_Change[i]))
						{
							Singleton<ScoreManager>.Instance.AddScore(60, matchBlock_Change[i], false, null);
						}
					}
				}
			}
			// Matched blocks and the special shapes found are handed to DestroyManager together,
			// with the flag set true for this swap path.
			Singleton<DestroyManager>.Instance.DestoryBlocks_re(matchList, specialMatchList_Change, true);
			allMatched = false;
		}
		else
		{
			// No cell matched, so the swap is treated as a miss.
			MatchMiss();
		}
	}

}
