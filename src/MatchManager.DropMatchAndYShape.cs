/*
 * Finds matches after blocks move: each queued changed position is tested against an ordered chain
 * of shape checkers, and matched blocks collect in the shared matchList. The checkers share one
 * ref Data_SpecialMatch per position, and a checker that sees it already set leaves it alone, so
 * the first shape found takes that position. After the scan, CompareSpecialBlock thins special
 * records that overlap and the queue is cleared. If allMatched was raised, the blocks and records
 * go to DestroyManager; otherwise the timeline gets CheckMatch_End. Straight runs of four give
 * Stripe records and Y-shaped groups of five give Star records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager>
{
	/// <summary>
	/// Prunes special records whose blocks overlap. Each pair i&lt;j is compared once, and for each
	/// overlapping pair the record that CompareSpecialBlock1 returns is removed from the passed
	/// list, which is edited in place and then returned. A record can be returned for several
	/// pairs; once it is gone, later Remove calls for it do nothing. With zero or one record
	/// nothing is compared.
	/// </summary>
	private List<Data_SpecialMatch> CompareSpecialBlock(List<Data_SpecialMatch> specialTypes)
	{
		List<Data_SpecialMatch> list = new List<Data_SpecialMatch>();
		int i;
		if (specialTypes.Count > 1)
		{
			for (i = 0; i < specialTypes.Count - 1; i++)
			{
				if (i + 1 < specialTypes.Count)
				{
					for (int j = i + 1; j < specialTypes.Count; j++)
					{
						int sharedCellCount = 0;
						// A pair where either record has no source blocks is never compared, so
						// both records survive this pass.
						if (specialTypes[i].sourceBlocks != null && specialTypes[j].sourceBlocks != null)
						{
							for (int k = 0; k < specialTypes[i].sourceBlocks.Count; k++)
							{
								for (int l = 0; l < specialTypes[j].sourceBlocks.Count; l++)
								{
									// Each pair of blocks can add up to two here: once for sharing
									// grid coordinates and once for being the same object, so sharedCellCount
									// counts overlap strength, and any overlap at all means the
									// two shapes share blocks.
									if (specialTypes[i].sourceBlocks[k].hexaObjectAttribute.x == specialTypes[j].sourceBlocks[l].hexaObjectAttribute.x && specialTypes[i].sourceBlocks[k].hexaObjectAttribute.y == specialTypes[j].sourceBlocks[l].hexaObjectAttribute.y)
									{
										sharedCellCount++;
									}
									if (specialTypes[i].sourceBlocks[k] == specialTypes[j].sourceBlocks[l])
									{
										sharedCellCount++;
									}
								}
							}
							// Example: a Stripe record and a Star record that both hold the block
							// at (2,3) count at least 2 here, so one of the two is picked for
							// removal.
							if (sharedCellCount > 0)
							{
								list.Add(CompareSpecialBlock1(specialTypes[i], specialTypes[j]));
							}
						}
					}
				}
			}
		}
		// Removal waits until every pair has been checked, so the indices i and j above stay valid
		// while comparing.
		if (list.Count > 0)
		{
			for (i = 0; i < list.Count; i++)
			{
				specialTypes.Remove(list[i]);
			}
		}
		return specialTypes;
	}

	/// <summary>
	/// Returns the record to drop from an overlapping pair: the one whose type sits earlier in
	/// compareSpecial. IndexOf gives -1 for a type that is not in the list, so such a type counts
	/// as earliest and is dropped; on equal positions compare1 is dropped. Example: with compare1 a
	/// Stripe1 at index 0 and compare2 a Star at index 3, 0 &gt; 3 is false, so compare1 is
	/// returned and removed and the Star is kept.
	/// </summary>
	private Data_SpecialMatch CompareSpecialBlock1(Data_SpecialMatch compare1, Data_SpecialMatch compare2)
	{
		Data_SpecialMatch result;
		int priority1 = compareSpecial.IndexOf((int)compare1.specialMatchType);
		int priority2 = compareSpecial.IndexOf((int)compare2.specialMatchType);
		if (priority1 > priority2)
		{
			result = compare2;
		}
		else
		{
			result = compare1;
		}
		return result;
	}

	public void CheckMatchByDrop()
	{
		Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.CheckMatch_Start);
		// Both are shared fields that the previous pass left filled. DestoryBlocks_re receives the
		// matchList field itself, not a copy, so this Clear acts on that same list object.
		specialMatchList.Clear();
		matchList.Clear();
		List<Data_SpecialMatch> list = new List<Data_SpecialMatch>();
		for (int i = 0; i < changedPositionList.Count; i++)
		{
			HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(changedPositionList[i].x, changedPositionList[i].y);
			// The test passes when the cell is empty or holds a block with a colour; only a block
			// coloured None is skipped. Empty cells still go through the checkers, and
			// Check4Line_re and CheckMatchYShape do nothing for an empty cell.
			if (!(hexaObject != null) || hexaObject.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None)
			{
				// Starts null for each position. CheckMatchYType and Check4Line_re return at once
				// if an earlier call has already set it, so a shape found earlier in this chain
				// takes the position.
				Data_SpecialMatch resultType = null;
				CheckMatch_5LineMatch_re(ref matchList, changedPositionList[i], ref resultType);
				CheckMatchYType(ref matchList, changedPositionList[i], ref resultType);
				CheckMatchXType(ref matchList, changedPositionList[i], ref resultType);
				CheckMatchVType_re(ref matchList, changedPositionList[i], ref resultType);
				CheckMatchTType(ref matchList, changedPositionList[i], ref resultType);
				Check4Line_re(ref matchList, changedPositionList[i], ref resultType);
				CheckMatchTwoByTwo(ref matchList, changedPositionList[i], ref resultType);
				// A record is kept per position, so two queued cells of the same group can each
				// add one; CompareSpecialBlock below thins records that share blocks.
				if (resultType != null)
				{
					list.Add(resultType);
					// Of the found shapes, only Star and Fly records also get the plain 3-line
					// check for this position; Rainbow, Triangle and every other type skip it.
					// When no special shape was found, the 3-line check is the only further test.
					if (resultType.specialMatchType != HexaObjectDefine.BlockType.Rainbow && resultType.specialMatchType != HexaObjectDefine.BlockType.Triangle)
					{
						if (resultType.specialMatchType == HexaObjectDefine.BlockType.Star)
						{
							CheckMatch_3LineMatch(ref matchList, changedPositionList[i]);
						}
						else if (resultType.specialMatchType == HexaObjectDefine.BlockType.Fly)
						{
							CheckMatch_3LineMatch(ref matchList, changedPositionList[i]);
						}
					}
				}
				else
				{
					CheckMatch_3LineMatch(ref matchList, changedPositionList[i]);
				}
			}
		}
		if (list.Count > 1)
		{
			list = CompareSpecialBlock(list);
		}
		// The queue is emptied whether or not anything matched, so positions never carry into the
		// next pass; AllMatchCheck fills it again before calling here.
		ResetChangedPosition();
		// Check4Line_re's helpers and the Y checks raise this whenever they record blocks into
		// matchList.
		if (allMatched)
		{
			Singleton<HintManager>.Instance.ResetHintList();
			// Only a pass with no special records reaches this scoring. isPoint is cleared on
			// every matched block, and the fixed 60 points are added only when none of the matched
			// blocks is itself a special block.
			if (list.Count == 0)
			{
				bool hasSpecialBlock = false;
				for (int j = 0; j < matchList.Count; j++)
				{
					if (matchList[j].hexaObjectAttribute.isSpecialBlock)
					{
						hasSpecialBlock = true;
					}
					if (matchList[j].hexaObjectAttribute.isPoint)
					{
						matchList[j].hexaObjectAttribute.isPoint = false;
					}
				}
				if (!hasSpecialBlock)
				{
					Singleton<ScoreManager>.Instance.AddScore(60, matchList[1], false, null, false, 0);
				}
			}
			// Gets the matched blocks together with the pruned special records; allMatched is
			// lowered after the call so the next pass starts from false.
			Singleton<DestroyManager>.Instance.DestoryBlocks_re(matchList, list, true, null);
			allMatched = false;
		}
		else
		{
			// Nothing matched, so the timeline is told that the check ended without any
			// destruction.
			Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.CheckMatch_End);
		}
	}

	/// <summary>
	/// Queues every removable block on the board and runs one pass, so a whole-board scan reuses
	/// the drop path. Columns are the fixed range 0 to 4 and rows run from 0 to maxPositionY
	/// inclusive; with maxPositionY 7 that probes 5 × 8 = 40 cells. Positions that were already
	/// queued are not cleared first, so they are checked as well.
	/// </summary>
	public void AllMatchCheck()
	{
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++)
			{
				if (null != Singleton<CreateManager>.Instance.SelectBlockData(i, j) && Singleton<CreateManager>.Instance.SelectBlockData(i, j).hexaObjectAttribute.isRemoveAble)
				{
					AddChangedPosition(i, j);
				}
			}
		}
		CheckMatchByDrop();
	}

	/// <summary>
	/// Handles a swap that made no match: it plays the miss sound, marks MatchMiss_Start on the
	/// timeline, then asks MoveManager to swap the blocks back.
	/// </summary>
	public void MatchMiss()
	{
		AudioManager.PlayEffect(SoundCommon.MISS_MATCH, false);
		Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.MatchMiss_Start);
		Singleton<MoveManager>.Instance.RevertSwapBlock();
	}

	public void ResetChangedPosition()
	{
		changedPositionList.Clear();
	}

	/// <summary>
	/// Appends without checking for duplicates, so the same cell can be queued and checked twice;
	/// the Contains guards in the checkers keep matchList itself free of repeats.
	/// </summary>
	public void AddChangedPosition(int _x, int _y)
	{
		changedPositionList.Add(new DataPos
		{
			x = _x,
			y = _y
		});
	}

	/// <summary>
	/// Collects every non-null block in BlockDataList over the same 5 columns and rows 0 to
	/// maxPositionY, then destroys them all at once with no special records and false as the third
	/// argument. Cells are looked up by their XYString key, and missing keys or null entries are
	/// skipped.
	/// </summary>
	public void AllBlockRemve()
	{
		Singleton<HintManager>.Instance.ResetHintList();
		matchList.Clear();
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++)
			{
				if (Singleton<GlobalDataManager>.Instance.BlockDataList.ContainsKey(Singleton<CreateManager>.Instance.XYString(i, j)) && Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(i, j)] != null)
				{
					matchList.Add(Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(i, j)]);
				}
			}
		}
		// Because the flag is set just before the test, the destroy call below always runs here,
		// and the flag is lowered again afterwards.
		allMatched = true;
		if (allMatched)
		{
			Singleton<DestroyManager>.Instance.DestoryBlocks_re(matchList, null, false, null);
			allMatched = false;
		}
	}

	private bool Check5LineByDrop(ref List<HexaObject> mainMatchList, HexaObject block)
	{
		return false;
	}

	private void Line5Check_1(HexaObject block)
	{
	}

	/// <summary>
	/// Looks for a straight run of exactly four same-coloured blocks through pos on the three hex
	/// axes in turn. The vertical axis gives Stripe1, RightTop–LeftDown gives Stripe2, and
	/// LeftTop–RightDown gives Stripe3. Blocks coloured None or Random cannot start a run. Each
	/// axis helper returns once resultType is set, so the first axis with a run of four wins.
	/// </summary>
	public void Check4Line_re(ref List<HexaObject> mainMatchList, DataPos pos, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		HexaObject hexaObject = Singleton<CreateManager>.Instance.SelectBlockData(pos.x, pos.y);
		if (hexaObject != null)
		{
			if (hexaObject.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None || hexaObject.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Random)
			{
				return;
			}
			colStreak(ref mainMatchList, pos.x, pos.y, hexaObject, ref resultType);
			rowStreak_1(ref mainMatchList, pos.x, pos.y, hexaObject, ref resultType);
			rowStreak_2(ref mainMatchList, pos.x, pos.y, hexaObject, ref resultType);
		}
	}

	/// <summary>
	/// Walks outward from the anchor in both directions, adding blocks while they exist, are
	/// removable and share the anchor's colour. Each walk stops at the first cell that fails or
	/// when GetPositionType returns null. The anchor itself is never tested for isRemoveAble.
	/// </summary>
	private void colStreak(ref List<HexaObject> mainMatchList, int _x, int _y, HexaObject block, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		list.Add(block);
		DataPos topData = Singleton<ObjectUtils>.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.Top);
		HexaObject topObj = null;
		DataPos downData = Singleton<ObjectUtils>.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.Down);
		HexaObject downObj = null;
		while (topData != null)
		{
			topObj = Singleton<CreateManager>.Instance.SelectBlockData(topData.x, topData.y);
			if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && topObj.hexaObjectAttribute.colorType == block.hexaObjectAttribute.colorType)
			{
				list.Add(topObj);
				topData = Singleton<ObjectUtils>.Instance.GetPositionType(topData.x, topData.y, ObjectUtils.PositionType.Top);
				continue;
			}
			break;
		}
		while (downData != null)
		{
			downObj = Singleton<CreateManager>.Instance.SelectBlockData(downData.x, downData.y);
			if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && downObj.hexaObjectAttribute.colorType == block.hexaObjectAttribute.colorType)
			{
				list.Add(downObj);
				downData = Singleton<ObjectUtils>.Instance.GetPositionType(downData.x, downData.y, ObjectUtils.PositionType.Down);
				continue;
			}
			break;
		}
		// The run must be exactly four, anchor included. The anchor plus two blocks above and one
		// below gives 4 and a Stripe1; a run of three or of five gives no record here.
		if (list.Count == 4)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// Contains stops a block that another shape already matched from being listed
				// twice.
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			// sourceBlocks gets its own list, which CompareSpecialBlock later compares for
			// overlaps. posX and posY keep the anchor's cell, not the middle of the run.
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = _x;
			resultType.posY = _y;
			resultType.specialMatchColorType = block.hexaObjectAttribute.colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe1;
		}
	}

	/// <summary>
	/// Same rule as colStreak on the RightTop–LeftDown axis; a run of exactly four records Stripe2.
	/// </summary>
	private void rowStreak_1(ref List<HexaObject> mainMatchList, int _x, int _y, HexaObject block, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		list.Add(block);
		DataPos rightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.RightTop);
		HexaObject rightTopObj = null;
		DataPos leftDownData = Singleton<ObjectUtils>.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.LeftDown);
		HexaObject leftDownObj = null;
		while (rightTopData != null)
		{
			rightTopObj = Singleton<CreateManager>.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
			if (rightTopObj != null && rightTopObj.hexaObjectAttribute.isRemoveAble && rightTopObj.hexaObjectAttribute.colorType == block.hexaObjectAttribute.colorType)
			{
				list.Add(rightTopObj);
				rightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopData.x, rightTopData.y, ObjectUtils.PositionType.RightTop);
				continue;
			}
			break;
		}
		while (leftDownData != null)
		{
			leftDownObj = Singleton<CreateManager>.Instance.SelectBlockData(leftDownData.x, leftDownData.y);
			if (leftDownObj != null && leftDownObj.hexaObjectAttribute.isRemoveAble && leftDownObj.hexaObjectAttribute.colorType == block.hexaObjectAttribute.colorType)
			{
				list.Add(leftDownObj);
				leftDownData = Singleton<ObjectUtils>.Instance.GetPositionType(leftDownData.x, leftDownData.y, ObjectUtils.PositionType.LeftDown);
				continue;
			}
			break;
		}
		if (list.Count == 4)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = _x;
			resultType.posY = _y;
			resultType.specialMatchColorType = block.hexaObjectAttribute.colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe2;
		}
	}

	/// <summary>
	/// Same rule as colStreak on the LeftTop–RightDown axis; a run of exactly four records Stripe3.
	/// </summary>
	private void rowStreak_2(ref List<HexaObject> mainMatchList, int _x, int _y, HexaObject block, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		list.Add(block);
		DataPos leftTopData = Singleton<ObjectUtils>.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.LeftTop);
		HexaObject leftTopObj = null;
		DataPos rightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(_x, _y, ObjectUtils.PositionType.RightDown);
		HexaObject rightDownObj = null;
		while (leftTopData != null)
		{
			leftTopObj = Singleton<CreateManager>.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
			if (leftTopObj != null && leftTopObj.hexaObjectAttribute.isRemoveAble && leftTopObj.hexaObjectAttribute.colorType == block.hexaObjectAttribute.colorType)
			{
				list.Add(leftTopObj);
				leftTopData = Singleton<ObjectUtils>.Instance.GetPositionType(leftTopData.x, leftTopData.y, ObjectUtils.PositionType.LeftTop);
				continue;
			}
			break;
		}
		while (rightDownData != null)
		{
			rightDownObj = Singleton<CreateManager>.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
			if (rightDownObj != null && rightDownObj.hexaObjectAttribute.isRemoveAble && rightDownObj.hexaObjectAttribute.colorType == block.hexaObjectAttribute.colorType)
			{
				list.Add(rightDownObj);
				rightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(rightDownData.x, rightDownData.y, ObjectUtils.PositionType.RightDown);
				continue;
			}
			break;
		}
		if (list.Count == 4)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = _x;
			resultType.posY = _y;
			resultType.specialMatchColorType = block.hexaObjectAttribute.colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Stripe3;
		}
	}

	/// <summary>
	/// Tries each Y layout for the position in a fixed order. Every sub-check returns once
	/// resultType is set, so the first layout found gives the Star and the rest are skipped. Most
	/// layouts go through CheckMatchYShape, while 3_1 to 3_4 spell out the same test inline.
	/// </summary>
	public void CheckMatchYType(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		CheckMatchYType_1_1(ref mainMatchList, data, ref resultType);
		CheckMatchYType_1_2(ref mainMatchList, data, ref resultType);
		CheckMatchYType_1_3(ref mainMatchList, data, ref resultType);
		CheckMatchYType_1_4(ref mainMatchList, data, ref resultType);
		CheckMatchYType_1_5(ref mainMatchList, data, ref resultType);
		CheckMatchYType_1_6(ref mainMatchList, data, ref resultType);
		CheckMatchYType_2_1(ref mainMatchList, data, ref resultType);
		CheckMatchYType_2_2(ref mainMatchList, data, ref resultType);
		CheckMatchYType_2_3(ref mainMatchList, data, ref resultType);
		CheckMatchYType_3_1(ref mainMatchList, data, ref resultType);
		CheckMatchYType_3_2(ref mainMatchList, data, ref resultType);
		CheckMatchYType_3_3(ref mainMatchList, data, ref resultType);
		CheckMatchYType_3_4(ref mainMatchList, data, ref resultType);
		CheckMatchYType_3_5(ref mainMatchList, data, ref resultType);
		CheckMatchYType_3_6(ref mainMatchList, data, ref resultType);
	}

	// Star with the anchor at the centre and the long arm Down, LeftDown or LeftTop; the other
	// three long-arm directions are CheckMatchYType_1_4 to 1_6.
	private void CheckMatchYType_1_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.LeftTop }, new[] { ObjectUtils.PositionType.RightTop }, new[] { ObjectUtils.PositionType.Down }, new[] { ObjectUtils.PositionType.Downx2 });
	}

	private void CheckMatchYType_1_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// Each path here is a single step taken from the anchor, so the x2 step reaches the cell
		// two away directly rather than walking on from the LeftDown cell.
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.Top }, new[] { ObjectUtils.PositionType.RightDown }, new[] { ObjectUtils.PositionType.LeftDown }, new[] { ObjectUtils.PositionType.LeftDownx2 });
	}

	private void CheckMatchYType_1_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// When the anchor sits where LeftTopx2 has no cell, GetPositionType gives null and this
		// layout simply fails.
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.Down }, new[] { ObjectUtils.PositionType.RightTop }, new[] { ObjectUtils.PositionType.LeftTop }, new[] { ObjectUtils.PositionType.LeftTopx2 });
	}

	// Star with the anchor in the middle of the long arm (long arm Top, RightTop, RightDown from
	// the centre): the centre one step back, the arm's end one step on, the short arms beside the
	// centre.
	private void CheckMatchYType_2_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.Down }, new[] { ObjectUtils.PositionType.Top }, new[] { ObjectUtils.PositionType.RightDownDown }, new[] { ObjectUtils.PositionType.LeftDownDown });
	}

	private void CheckMatchYType_2_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// The centre is one step LeftDown and the arm end is RightTop. The short arms are reached
		// by the single compound steps LeftDownDown and LeftX2 from the anchor, not by walking
		// from the centre.
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.LeftDown }, new[] { ObjectUtils.PositionType.RightTop }, new[] { ObjectUtils.PositionType.LeftDownDown }, new[] { ObjectUtils.PositionType.LeftX2 });
	}

	private void CheckMatchYType_2_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// Mirror of 2_2 for the arm toward RightDown: the centre is LeftTop, and the short arms
		// are the compound steps LeftTopTop and LeftX2.
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.LeftTop }, new[] { ObjectUtils.PositionType.RightDown }, new[] { ObjectUtils.PositionType.LeftTopTop }, new[] { ObjectUtils.PositionType.LeftX2 });
	}

	// Same as 3_1 with the stem running toward LeftDown (branches Down and LeftTop of the far
	// block) and toward LeftTop (branches LeftDown and Top).
	private void CheckMatchYType_3_5(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.LeftDown }, new[] { ObjectUtils.PositionType.LeftDownx2 }, new[] { ObjectUtils.PositionType.LeftDownx2, ObjectUtils.PositionType.Down }, new[] { ObjectUtils.PositionType.LeftDownx2, ObjectUtils.PositionType.LeftTop });
	}

	private void CheckMatchYType_3_6(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		CheckMatchYShape(ref mainMatchList, data, ref resultType, new[] { ObjectUtils.PositionType.LeftTop }, new[] { ObjectUtils.PositionType.LeftTopx2 }, new[] { ObjectUtils.PositionType.LeftTopx2, ObjectUtils.PositionType.LeftDown }, new[] { ObjectUtils.PositionType.LeftTopx2, ObjectUtils.PositionType.Top });
	}

	/// <summary>
	/// The rule of every Y check: the anchor and the four cells reached by the given steps must be
	/// removable blocks of the anchor's colour; then the five are matched and a Star is recorded at
	/// the anchor.
	/// </summary>
	private void CheckMatchYShape(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType, params ObjectUtils.PositionType[][] paths)
	{
		if (resultType != null)
		{
			return;
		}
		HexaObject anchor = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
		// Unlike 3_1 to 3_4, a Random-coloured anchor is not rejected here; only an empty cell or
		// a None colour stops the check.
		if (anchor == null || anchor.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None)
		{
			return;
		}
		HexaObjectDefine.ColorType colorType = anchor.hexaObjectAttribute.colorType;
		List<HexaObject> list = new List<HexaObject> { anchor };
		// All four cells must pass before anything is added to mainMatchList, so a failure on any
		// path leaves it unchanged. Example with 3_5: LeftDown, LeftDownx2 and the Down cell of
		// that far block are red but its LeftTop cell is blue, so the fourth path returns and
		// nothing is recorded.
		foreach (ObjectUtils.PositionType[] path in paths)
		{
			DataPos pos = data;
			// A path is a walk of steps starting at the anchor; if a step leads off the grid, pos
			// becomes null, the walk stops and the shape fails below.
			for (int i = 0; i < path.Length && pos != null; i++)
			{
				pos = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, path[i]);
			}
			HexaObject block = pos == null ? null : Singleton<CreateManager>.Instance.SelectBlockData(pos.x, pos.y);
			if (block == null || !block.hexaObjectAttribute.isRemoveAble || block.hexaObjectAttribute.colorType != colorType)
			{
				return;
			}
			list.Add(block);
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (!mainMatchList.Contains(list[i]))
			{
				mainMatchList.Add(list[i]);
			}
		}
		// Setting resultType here makes the later checkers for this position return early.
		allMatched = true;
		resultType = new Data_SpecialMatch();
		resultType.sourceBlocks = new List<HexaObject>();
		resultType.sourceBlocks.AddRange(list);
		resultType.posX = data.x;
		resultType.posY = data.y;
		resultType.specialMatchColorType = colorType;
		resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
	}

	/// <summary>
	/// Inline Y check with the stem running Top: the anchor, Top and Topx2 must all match, then the
	/// RightTop and LeftTop neighbours of the Topx2 block. Any failure returns before mainMatchList
	/// is touched, and a None or Random anchor is rejected.
	/// </summary>
	private void CheckMatchYType_3_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		HexaObject anchor = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
		HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
		if (anchor != null)
		{
			colorType = anchor.hexaObjectAttribute.colorType;
			if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
			{
				return;
			}
			list.Add(anchor);
			DataPos topData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
			DataPos topx2Data = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
			if (topData != null && topx2Data != null)
			{
				HexaObject topObj = Singleton<CreateManager>.Instance.SelectBlockData(topData.x, topData.y);
				HexaObject topx2Obj = Singleton<CreateManager>.Instance.SelectBlockData(topx2Data.x, topx2Data.y);
				if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && colorType == topObj.hexaObjectAttribute.colorType && topx2Obj != null && topx2Obj.hexaObjectAttribute.isRemoveAble && colorType == topx2Obj.hexaObjectAttribute.colorType)
				{
					list.Add(topObj);
					list.Add(topx2Obj);
					// The branch cells are found from the x and y stored on the far block, not
					// from topx2Data.
					DataPos endRightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(topx2Obj.hexaObjectAttribute.x, topx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
					DataPos endLeftTopData = Singleton<ObjectUtils>.Instance.GetPositionType(topx2Obj.hexaObjectAttribute.x, topx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
					if (endRightTopData != null && endLeftTopData != null)
					{
						HexaObject endRightTopObj = Singleton<CreateManager>.Instance.SelectBlockData(endRightTopData.x, endRightTopData.y);
						HexaObject endLeftTopObj = Singleton<CreateManager>.Instance.SelectBlockData(endLeftTopData.x, endLeftTopData.y);
						if (endRightTopObj != null && endRightTopObj.hexaObjectAttribute.isRemoveAble && colorType == endRightTopObj.hexaObjectAttribute.colorType && endLeftTopObj != null && endLeftTopObj.hexaObjectAttribute.isRemoveAble && colorType == endLeftTopObj.hexaObjectAttribute.colorType)
						{
							list.Add(endRightTopObj);
							list.Add(endLeftTopObj);
						}
						else
						{
							list = null;
							return;
						}
					}
					else
					{
						list = null;
						return;
					}
				}
				else
				{
					list = null;
					return;
				}
			}
			else
			{
				list = null;
				return;
			}
		}
		// An empty anchor cell leaves the list empty, so this test fails and nothing is recorded;
		// when every check passes, the list holds exactly five blocks.
		if (list.Count >= 5)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = data.x;
			resultType.posY = data.y;
			resultType.specialMatchColorType = colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
		}
	}

	/// <summary>
	/// Same as 3_1 with the stem toward RightTop, branching Top and RightDown from the far block.
	/// </summary>
	private void CheckMatchYType_3_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		HexaObject anchor = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
		HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
		if (anchor != null)
		{
			colorType = anchor.hexaObjectAttribute.colorType;
			if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
			{
				return;
			}
			list.Add(anchor);
			DataPos rightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
			DataPos rightTopx2Data = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
			if (rightTopData != null && rightTopx2Data != null)
			{
				HexaObject rightTopObj = Singleton<CreateManager>.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
				HexaObject rightTopx2Obj = Singleton<CreateManager>.Instance.SelectBlockData(rightTopx2Data.x, rightTopx2Data.y);
				if (rightTopObj != null && rightTopObj.hexaObjectAttribute.isRemoveAble && colorType == rightTopObj.hexaObjectAttribute.colorType && rightTopx2Obj != null && rightTopx2Obj.hexaObjectAttribute.isRemoveAble && colorType == rightTopx2Obj.hexaObjectAttribute.colorType)
				{
					list.Add(rightTopObj);
					list.Add(rightTopx2Obj);
					DataPos endTopData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopx2Obj.hexaObjectAttribute.x, rightTopx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
					DataPos endRightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(rightTopx2Obj.hexaObjectAttribute.x, rightTopx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
					if (endTopData != null && endRightDownData != null)
					{
						HexaObject endTopObj = Singleton<CreateManager>.Instance.SelectBlockData(endTopData.x, endTopData.y);
						HexaObject endRightDownObj = Singleton<CreateManager>.Instance.SelectBlockData(endRightDownData.x, endRightDownData.y);
						if (endTopObj != null && endTopObj.hexaObjectAttribute.isRemoveAble && colorType == endTopObj.hexaObjectAttribute.colorType && endRightDownObj != null && endRightDownObj.hexaObjectAttribute.isRemoveAble && colorType == endRightDownObj.hexaObjectAttribute.colorType)
						{
							list.Add(endTopObj);
							list.Add(endRightDownObj);
						}
						else
						{
							list = null;
							return;
						}
					}
					else
					{
						list = null;
						return;
					}
				}
				else
				{
					list = null;
					return;
				}
			}
			else
			{
				list = null;
				return;
			}
		}
		if (list.Count >= 5)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = data.x;
			resultType.posY = data.y;
			resultType.specialMatchColorType = colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
		}
	}

	/// <summary>
	/// Same as 3_1 with the stem toward RightDown, branching RightTop and Down from the far block.
	/// </summary>
	private void CheckMatchYType_3_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		HexaObject anchor = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
		HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
		if (anchor != null)
		{
			colorType = anchor.hexaObjectAttribute.colorType;
			if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
			{
				return;
			}
			list.Add(anchor);
			DataPos rightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
			DataPos rightDownx2Data = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
			if (rightDownData != null && rightDownx2Data != null)
			{
				HexaObject rightDownObj = Singleton<CreateManager>.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
				HexaObject rightDownx2Obj = Singleton<CreateManager>.Instance.SelectBlockData(rightDownx2Data.x, rightDownx2Data.y);
				if (rightDownObj != null && rightDownObj.hexaObjectAttribute.isRemoveAble && colorType == rightDownObj.hexaObjectAttribute.colorType && rightDownx2Obj != null && rightDownx2Obj.hexaObjectAttribute.isRemoveAble && colorType == rightDownx2Obj.hexaObjectAttribute.colorType)
				{
					list.Add(rightDownObj);
					list.Add(rightDownx2Obj);
					DataPos endRightTopData = Singleton<ObjectUtils>.Instance.GetPositionType(rightDownx2Obj.hexaObjectAttribute.x, rightDownx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
					DataPos endDownData = Singleton<ObjectUtils>.Instance.GetPositionType(rightDownx2Obj.hexaObjectAttribute.x, rightDownx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
					if (endRightTopData != null && endDownData != null)
					{
						HexaObject endRightTopObj = Singleton<CreateManager>.Instance.SelectBlockData(endRightTopData.x, endRightTopData.y);
						HexaObject endDownObj = Singleton<CreateManager>.Instance.SelectBlockData(endDownData.x, endDownData.y);
						if (endRightTopObj != null && endRightTopObj.hexaObjectAttribute.isRemoveAble && colorType == endRightTopObj.hexaObjectAttribute.colorType && endDownObj != null && endDownObj.hexaObjectAttribute.isRemoveAble && colorType == endDownObj.hexaObjectAttribute.colorType)
						{
							list.Add(endRightTopObj);
							list.Add(endDownObj);
						}
						else
						{
							list = null;
							return;
						}
					}
					else
					{
						list = null;
						return;
					}
				}
				else
				{
					list = null;
					return;
				}
			}
			else
			{
				list = null;
				return;
			}
		}
		if (list.Count >= 5)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = data.x;
			resultType.posY = data.y;
			resultType.specialMatchColorType = colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
		}
	}

	/// <summary>
	/// Same as 3_1 with the stem toward Down, branching LeftDown and RightDown from the far block.
	/// Together with 3_5 and 3_6, the 3_x checks cover all six stem directions.
	/// </summary>
	private void CheckMatchYType_3_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		if (resultType != null)
		{
			return;
		}
		List<HexaObject> list = new List<HexaObject>();
		HexaObject anchor = Singleton<CreateManager>.Instance.SelectBlockData(data.x, data.y);
		HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;
		if (anchor != null)
		{
			colorType = anchor.hexaObjectAttribute.colorType;
			if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
			{
				return;
			}
			list.Add(anchor);
			DataPos downData = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
			DataPos downx2Data = Singleton<ObjectUtils>.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
			if (downData != null && downx2Data != null)
			{
				HexaObject downObj = Singleton<CreateManager>.Instance.SelectBlockData(downData.x, downData.y);
				HexaObject downx2Obj = Singleton<CreateManager>.Instance.SelectBlockData(downx2Data.x, downx2Data.y);
				if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && colorType == downObj.hexaObjectAttribute.colorType && downx2Obj != null && downx2Obj.hexaObjectAttribute.isRemoveAble && colorType == downx2Obj.hexaObjectAttribute.colorType)
				{
					list.Add(downObj);
					list.Add(downx2Obj);
					DataPos endLeftDownData = Singleton<ObjectUtils>.Instance.GetPositionType(downx2Obj.hexaObjectAttribute.x, downx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
					DataPos endRightDownData = Singleton<ObjectUtils>.Instance.GetPositionType(downx2Obj.hexaObjectAttribute.x, downx2Obj.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
					if (endLeftDownData != null && endRightDownData != null)
					{
						HexaObject endLeftDownObj = Singleton<CreateManager>.Instance.SelectBlockData(endLeftDownData.x, endLeftDownData.y);
						HexaObject endRightDownObj = Singleton<CreateManager>.Instance.SelectBlockData(endRightDownData.x, endRightDownData.y);
						if (endLeftDownObj != null && endLeftDownObj.hexaObjectAttribute.isRemoveAble && colorType == endLeftDownObj.hexaObjectAttribute.colorType && endRightDownObj != null && endRightDownObj.hexaObjectAttribute.isRemoveAble && colorType == endRightDownObj.hexaObjectAttribute.colorType)
						{
							list.Add(endLeftDownObj);
							list.Add(endRightDownObj);
						}
						else
						{
							list = null;
							return;
						}
					}
					else
					{
						list = null;
						return;
					}
				}
				else
				{
					list = null;
					return;
				}
			}
			else
			{
				list = null;
				return;
			}
		}
		if (list.Count >= 5)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (!mainMatchList.Contains(list[i]))
				{
					mainMatchList.Add(list[i]);
				}
			}
			allMatched = true;
			resultType = new Data_SpecialMatch();
			resultType.sourceBlocks = new List<HexaObject>();
			resultType.sourceBlocks.AddRange(list);
			resultType.posX = data.x;
			resultType.posY = data.y;
			resultType.specialMatchColorType = colorType;
			resultType.specialMatchType = HexaObjectDefine.BlockType.Star;
		}
	}
}
