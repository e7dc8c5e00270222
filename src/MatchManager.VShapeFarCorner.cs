/*
 * Detects five-block V-shaped special matches of one colour on the hexagonal board and records
 * each one as a Triangle special match. Each of the three checks reads the block at the given cell
 * and requires two same-coloured removable blocks in a straight run through or from that cell.
 * From a fixed end of that run, it then tries up to four direction pairs in a set order and
 * accepts the first pair whose two blocks also match. On success it merges the five blocks into
 * the caller's shared match list without duplicates, sets the class field allMatched and fills the
 * by-ref result. Every check returns at once when that result is already set, so in a sequence of
 * calls the first check to succeed decides the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using static HexaObjectDefine;
using System;
using DG.Tweening;

public partial class MatchManager : Singleton<MatchManager>
{

	/// <summary>
	/// Checks a V whose first arm passes through the given cell: its LeftTop and RightDown
	/// neighbours must match it, and the second arm of two blocks starts at the RightDown
	/// neighbour. resultType is both input and output; it stays null when no V is found, and
	/// mainMatchList changes only on success.
	/// </summary>
	private void CheckMatchVType_1_3 (ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// A result already set by an earlier check ends this one untouched, so callers can chain
		// the checks and keep the first V found.
		if (resultType != null) {
			return;
		}

		// Holds the candidate V in the order centre, first-arm blocks, second-arm blocks; it is
		// copied out only once all five blocks have passed.
		List<HexaObject> subMatchList = new List<HexaObject> ();

		HexaObject hexaBlock = CreateManager.Instance.SelectBlockData (data.x, data.y);
		// Stays None unless a block exists at the cell, and then holds the colour every other
		// block in the V must equal.
		HexaObjectDefine.ColorType checkType = HexaObjectDefine.ColorType.None;

		if (hexaBlock) {
			// For the centre only the colour is tested; isRemoveAble is required of the other four
			// blocks but not of this one.
			checkType = hexaBlock.hexaObjectAttribute.colorType;
			// None and Random cannot anchor a colour match, so the check stops here with
			// resultType still null and nothing added anywhere.
			if (checkType == HexaObjectDefine.ColorType.None || checkType == HexaObjectDefine.ColorType.Random) {
				return;
			}
			subMatchList.Add (hexaBlock);


			// Left Top
			DataPos leftTopNear = ObjectUtils.Instance.GetPositionType (data.x, data.y, ObjectUtils.PositionType.LeftTop);
			// Right Down
			DataPos rightDownNear = ObjectUtils.Instance.GetPositionType (data.x, data.y, ObjectUtils.PositionType.RightDown);

			// A null position from GetPositionType for either neighbour ends the check with no
			// match and no further positions looked up.
			if (leftTopNear != null && rightDownNear != null) {
				HexaObject leftNear = CreateManager.Instance.SelectBlockData (leftTopNear.x, leftTopNear.y);
				HexaObject rightNear = CreateManager.Instance.SelectBlockData (rightDownNear.x, rightDownNear.y);

				// Both first-arm blocks must exist, be removable and share the centre's colour; if
				// either fails, no second arm is tried and the method falls through with no
				// result.
				if (leftNear && leftNear.hexaObjectAttribute.isRemoveAble && checkType == leftNear.hexaObjectAttribute.colorType
				    && rightNear && rightNear.hexaObjectAttribute.isRemoveAble && checkType == rightNear.hexaObjectAttribute.colorType) {

					// Added only after both passed, so a failed test leaves subMatchList holding
					// just the centre block.
					subMatchList.Add (leftNear);
					subMatchList.Add (rightNear);

					// Right Opposite (Top, Topx2)
					DataPos topOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.Top);
					DataPos topx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.Topx2);
					// The second arm is measured from the RightDown neighbour, not from the
					// centre, so the centre sits in the middle of the first arm. Pairs are tried
					// in the order Top, RightTop, Down, LeftDown, and the first pair that matches
					// returns.
					if (topOppositeRight != null && topx2OppositeRight != null) {
						HexaObject topObj = CreateManager.Instance.SelectBlockData (topOppositeRight.x, topOppositeRight.y);
						HexaObject topx2Obj = CreateManager.Instance.SelectBlockData (topx2OppositeRight.x, topx2OppositeRight.y);
						// Both blocks of the pair need the same three tests as the first arm:
						// present, removable, and of the centre's colour.
						if (topObj && topObj.hexaObjectAttribute.isRemoveAble && checkType == topObj.hexaObjectAttribute.colorType
						    && topx2Obj && topx2Obj.hexaObjectAttribute.isRemoveAble && checkType == topx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (topObj);
							subMatchList.Add (topx2Obj);

							// Merges the five blocks into the shared list, skipping any already
							// there from another match; for example, if two of them were already
							// present, mainMatchList grows by three.
							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							// allMatched is state shared with the rest of MatchManager; these
							// checks only ever set it to true and never clear it.
							allMatched = true;

							// The result lists all five blocks in subMatchList order, for example
							// centre, LeftTop, RightDown, then the Top and Topx2 blocks of
							// RightDown.
							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							// The result is anchored at the checked cell, not at the corner where
							// the two arms meet.
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							// Every V found in this file is reported as Triangle, whichever of the
							// four pairs completed it.
							resultType.specialMatchType = BlockType.Triangle;
							// Returning here keeps later pairs from being tried, so a call reports
							// at most one V even when several pairs would match.
							return;
						}
					}

					// Right Opposite (RightTop, RightTopx2)
					DataPos righttTopOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.RightTop);
					DataPos righttTopx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.RightTopx2);
					// Reached only when the Top pair failed; subMatchList still holds three
					// blocks, because a failed pair adds nothing to it.
					if (righttTopOppositeRight != null && righttTopx2OppositeRight != null) {
						HexaObject righttTopObj = CreateManager.Instance.SelectBlockData (righttTopOppositeRight.x, righttTopOppositeRight.y);
						HexaObject righttTopx2Obj = CreateManager.Instance.SelectBlockData (righttTopx2OppositeRight.x, righttTopx2OppositeRight.y);
						// Same three tests as the Top pair, applied to the RightTop and RightTopx2
						// cells from the RightDown neighbour.
						if (righttTopObj && righttTopObj.hexaObjectAttribute.isRemoveAble && checkType == righttTopObj.hexaObjectAttribute.colorType
						    && righttTopx2Obj && righttTopx2Obj.hexaObjectAttribute.isRemoveAble && checkType == righttTopx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (righttTopObj);
							subMatchList.Add (righttTopx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							// Set for the same reason as in the Top branch, so that code outside
							// this file reading allMatched sees the match.
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (Down, Downx2)
					DataPos downOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.Down);
					DataPos downx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.Downx2);
					// Down pair, third in order; tried only when the Top and RightTop pairs did
					// not match.
					if (downOppositeRight != null && downx2OppositeRight != null) {
						HexaObject downObj = CreateManager.Instance.SelectBlockData (downOppositeRight.x, downOppositeRight.y);
						HexaObject downx2Obj = CreateManager.Instance.SelectBlockData (downx2OppositeRight.x, downx2OppositeRight.y);
						// Both Down-direction blocks must be present, removable and of the
						// centre's colour.
						if (downObj && downObj.hexaObjectAttribute.isRemoveAble && checkType == downObj.hexaObjectAttribute.colorType
						    && downx2Obj && downx2Obj.hexaObjectAttribute.isRemoveAble && checkType == downx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (downObj);
							subMatchList.Add (downx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (LeftDown, LeftDownx2)
					DataPos leftDownOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.LeftDown);
					DataPos leftDownx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownNear.x, rightDownNear.y, ObjectUtils.PositionType.LeftDownx2);
					// LeftDown pair, tried last; if it fails, the method ends with resultType null
					// and mainMatchList unchanged.
					if (leftDownOppositeRight != null && leftDownx2OppositeRight != null) {
						HexaObject leftDownObj = CreateManager.Instance.SelectBlockData (leftDownOppositeRight.x, leftDownOppositeRight.y);
						HexaObject leftDownx2Obj = CreateManager.Instance.SelectBlockData (leftDownx2OppositeRight.x, leftDownx2OppositeRight.y);
						if (leftDownObj && leftDownObj.hexaObjectAttribute.isRemoveAble && checkType == leftDownObj.hexaObjectAttribute.colorType
						    && leftDownx2Obj && leftDownx2Obj.hexaObjectAttribute.isRemoveAble && checkType == leftDownx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (leftDownObj);
							subMatchList.Add (leftDownx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							// This is the last success path; each of the four pairs builds the
							// same kind of result and differs only in which two blocks end
							// subMatchList.
							return;
						}
					}
				}
			}
		} else {
			// No block at the cell: the local list is dropped, and resultType stays null for the
			// next check in the chain.
			subMatchList = null;
			return;
		}
	}

	/// <summary>
	/// Checks a V whose first arm starts at the given cell and runs two steps LeftDown; the second
	/// arm starts at the far end, the LeftDownx2 cell, so the given cell is a tip of the V, not its
	/// middle.
	/// </summary>
	private void CheckMatchVType_1_2 (ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// Same early exit as the other checks: a result already set by an earlier call is kept.
		if (resultType != null) {
			return;
		}

		List<HexaObject> subMatchList = new List<HexaObject> ();

		HexaObject hexaBlock = CreateManager.Instance.SelectBlockData (data.x, data.y);
		HexaObjectDefine.ColorType checkType = HexaObjectDefine.ColorType.None;

		if (hexaBlock) {
			checkType = hexaBlock.hexaObjectAttribute.colorType;
			// None and Random cannot anchor a match, so the method returns without recording
			// anything.
			if (checkType == HexaObjectDefine.ColorType.None || checkType == HexaObjectDefine.ColorType.Random) {
				return;
			}
			subMatchList.Add (hexaBlock);


			// Left Down
			DataPos leftDownNear = ObjectUtils.Instance.GetPositionType (data.x, data.y, ObjectUtils.PositionType.LeftDown);
			// Left Down - x2
			DataPos leftDownx2Near = ObjectUtils.Instance.GetPositionType (data.x, data.y, ObjectUtils.PositionType.LeftDownx2);

			// Both the LeftDown and LeftDownx2 positions must be non-null; here rightNear holds
			// the LeftDownx2 block, the far end of the first arm.
			if (leftDownNear != null && leftDownx2Near != null) {
				HexaObject leftNear = CreateManager.Instance.SelectBlockData (leftDownNear.x, leftDownNear.y);
				HexaObject rightNear = CreateManager.Instance.SelectBlockData (leftDownx2Near.x, leftDownx2Near.y);

				// The near and far first-arm blocks must each exist, be removable and match the
				// centre's colour before any second arm is looked at.
				if (leftNear && leftNear.hexaObjectAttribute.isRemoveAble && checkType == leftNear.hexaObjectAttribute.colorType
				    && rightNear && rightNear.hexaObjectAttribute.isRemoveAble && checkType == rightNear.hexaObjectAttribute.colorType) {

					subMatchList.Add (leftNear);
					subMatchList.Add (rightNear);

					// Right Opposite (LeftTop, LeftTopx2)
					DataPos leftTopOppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.LeftTop);
					// Pairs from the LeftDownx2 cell are tried in the order LeftTop, Top, Down,
					// RightDown, and the first pair that matches returns.
					DataPos leftTopx2OppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.LeftTopx2);
					if (leftTopOppositeRight != null && leftTopx2OppositeRight != null) {
						HexaObject leftTopObj = CreateManager.Instance.SelectBlockData (leftTopOppositeRight.x, leftTopOppositeRight.y);
						HexaObject leftTopx2Obj = CreateManager.Instance.SelectBlockData (leftTopx2OppositeRight.x, leftTopx2OppositeRight.y);
						if (leftTopObj && leftTopObj.hexaObjectAttribute.isRemoveAble && checkType == leftTopObj.hexaObjectAttribute.colorType
						    && leftTopx2Obj && leftTopx2Obj.hexaObjectAttribute.isRemoveAble && checkType == leftTopx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (leftTopObj);
							subMatchList.Add (leftTopx2Obj);

							// Copies the five blocks into the shared list, skipping duplicates, so
							// a block already claimed by another match is not listed twice.
							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							// The result is anchored at the given tip cell, with the five blocks
							// listed centre first and the second-arm pair last.
							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (Top, Topx2)
					DataPos topOppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.Top);
					DataPos topx2OppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.Topx2);
					// Top pair from the LeftDownx2 cell, second in order; at this point
					// subMatchList still holds three blocks.
					if (topOppositeRight != null && topx2OppositeRight != null) {
						HexaObject topObj = CreateManager.Instance.SelectBlockData (topOppositeRight.x, topOppositeRight.y);
						HexaObject topx2Obj = CreateManager.Instance.SelectBlockData (topx2OppositeRight.x, topx2OppositeRight.y);
						if (topObj && topObj.hexaObjectAttribute.isRemoveAble && checkType == topObj.hexaObjectAttribute.colorType
						    && topx2Obj && topx2Obj.hexaObjectAttribute.isRemoveAble && checkType == topx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (topObj);
							subMatchList.Add (topx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (Down, Downx2)
					DataPos downOppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.Down);
					DataPos downx2OppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.Downx2);
					// Down pair, third in order; reached only when the LeftTop and Top pairs
					// failed.
					if (downOppositeRight != null && downx2OppositeRight != null) {
						HexaObject downObj = CreateManager.Instance.SelectBlockData (downOppositeRight.x, downOppositeRight.y);
						HexaObject downx2Obj = CreateManager.Instance.SelectBlockData (downx2OppositeRight.x, downx2OppositeRight.y);
						if (downObj && downObj.hexaObjectAttribute.isRemoveAble && checkType == downObj.hexaObjectAttribute.colorType
						    && downx2Obj && downx2Obj.hexaObjectAttribute.isRemoveAble && checkType == downx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (downObj);
							subMatchList.Add (downx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (RightDown, RightDownx2)
					DataPos rightDownOppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.RightDown);
					DataPos rightDownx2OppositeRight = ObjectUtils.Instance.GetPositionType (leftDownx2Near.x, leftDownx2Near.y, ObjectUtils.PositionType.RightDownx2);
					// RightDown pair, tried last; if it fails, the method ends with no result and
					// mainMatchList unchanged.
					if (rightDownOppositeRight != null && rightDownx2OppositeRight != null) {
						HexaObject rightDownObj = CreateManager.Instance.SelectBlockData (rightDownOppositeRight.x, rightDownOppositeRight.y);
						HexaObject rightDownx2Obj = CreateManager.Instance.SelectBlockData (rightDownx2OppositeRight.x, rightDownx2OppositeRight.y);
						if (rightDownObj && rightDownObj.hexaObjectAttribute.isRemoveAble && checkType == rightDownObj.hexaObjectAttribute.colorType
						    && rightDownx2Obj && rightDownx2Obj.hexaObjectAttribute.isRemoveAble && checkType == rightDownx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (rightDownObj);
							subMatchList.Add (rightDownx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							// Returns after the first success, so a call yields at most one
							// Triangle result.
							return;
						}
					}
				}
			}
		} else {
			// No block at the cell: nothing is recorded, and resultType stays null for the next
			// check.
			subMatchList = null;
			return;
		}
	}

	/// <summary>
	/// Checks a V whose first arm starts at the given cell and runs two steps RightDown; the second
	/// arm starts at the RightDownx2 cell, so the given cell is a tip of the V, like in the
	/// LeftDown variant but mirrored.
	/// </summary>
	private void CheckMatchVType_1_1 (ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
	{
		// Exits at once when an earlier check already produced a result.
		if (resultType != null) {
			return;
		}

		List<HexaObject> subMatchList = new List<HexaObject> ();

		HexaObject hexaBlock = CreateManager.Instance.SelectBlockData (data.x, data.y);
		HexaObjectDefine.ColorType checkType = HexaObjectDefine.ColorType.None;

		if (hexaBlock) {
			checkType = hexaBlock.hexaObjectAttribute.colorType;
			// None and Random are rejected before any neighbour is read.
			if (checkType == HexaObjectDefine.ColorType.None || checkType == HexaObjectDefine.ColorType.Random) {
				return;
			}
			subMatchList.Add (hexaBlock);


			// Right Down
			DataPos rightDownNear = ObjectUtils.Instance.GetPositionType (data.x, data.y, ObjectUtils.PositionType.RightDown);
			// Right Down - x2
			DataPos rightDownx2Near = ObjectUtils.Instance.GetPositionType (data.x, data.y, ObjectUtils.PositionType.RightDownx2);

			// Both the RightDown and RightDownx2 positions must be non-null; leftNear holds the
			// RightDown block and rightNear the RightDownx2 block.
			if (rightDownNear != null && rightDownx2Near != null) {
				HexaObject leftNear = CreateManager.Instance.SelectBlockData (rightDownNear.x, rightDownNear.y);
				HexaObject rightNear = CreateManager.Instance.SelectBlockData (rightDownx2Near.x, rightDownx2Near.y);

				// Both first-arm blocks must be present, removable and of the centre's colour;
				// otherwise no second arm is checked.
				if (leftNear && leftNear.hexaObjectAttribute.isRemoveAble && checkType == leftNear.hexaObjectAttribute.colorType
				    && rightNear && rightNear.hexaObjectAttribute.isRemoveAble && checkType == rightNear.hexaObjectAttribute.colorType) {

					subMatchList.Add (leftNear);
					subMatchList.Add (rightNear);

					// Right Opposite (RightTop, RightTopx2)
					DataPos rightTopOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.RightTop);
					// Pairs from the RightDownx2 cell are tried in the order RightTop, Top, Down,
					// LeftDown, and the first pair that matches returns.
					DataPos rightTopx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.RightTopx2);
					if (rightTopOppositeRight != null && rightTopx2OppositeRight != null) {
						HexaObject rightTopObj = CreateManager.Instance.SelectBlockData (rightTopOppositeRight.x, rightTopOppositeRight.y);
						HexaObject rightTopx2Obj = CreateManager.Instance.SelectBlockData (rightTopx2OppositeRight.x, rightTopx2OppositeRight.y);
						if (rightTopObj && rightTopObj.hexaObjectAttribute.isRemoveAble && checkType == rightTopObj.hexaObjectAttribute.colorType
						    && rightTopx2Obj && rightTopx2Obj.hexaObjectAttribute.isRemoveAble && checkType == rightTopx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (rightTopObj);
							subMatchList.Add (rightTopx2Obj);

							// Merges the five blocks into the shared list without duplicates; for
							// example, if one of them is already present, four are appended.
							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							// The result lists the centre, RightDown, RightDownx2 and the two
							// blocks of the matching pair, anchored at the given cell.
							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (Top, Topx2)
					DataPos topOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.Top);
					DataPos topx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.Topx2);
					// Top pair, second in order; a failed RightTop pair has added nothing, so
					// subMatchList still holds three blocks.
					if (topOppositeRight != null && topx2OppositeRight != null) {
						HexaObject topObj = CreateManager.Instance.SelectBlockData (topOppositeRight.x, topOppositeRight.y);
						HexaObject topx2Obj = CreateManager.Instance.SelectBlockData (topx2OppositeRight.x, topx2OppositeRight.y);
						if (topObj && topObj.hexaObjectAttribute.isRemoveAble && checkType == topObj.hexaObjectAttribute.colorType
						    && topx2Obj && topx2Obj.hexaObjectAttribute.isRemoveAble && checkType == topx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (topObj);
							subMatchList.Add (topx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (Down, Downx2)
					DataPos downOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.Down);
					DataPos downx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.Downx2);
					// Down pair, third in order; tried only when the first two pairs failed.
					if (downOppositeRight != null && downx2OppositeRight != null) {
						HexaObject downObj = CreateManager.Instance.SelectBlockData (downOppositeRight.x, downOppositeRight.y);
						HexaObject downx2Obj = CreateManager.Instance.SelectBlockData (downx2OppositeRight.x, downx2OppositeRight.y);
						if (downObj && downObj.hexaObjectAttribute.isRemoveAble && checkType == downObj.hexaObjectAttribute.colorType
						    && downx2Obj && downx2Obj.hexaObjectAttribute.isRemoveAble && checkType == downx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (downObj);
							subMatchList.Add (downx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}

					// Right Opposite (LeftDown, LeftDownx2)
					DataPos leftDownOppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.LeftDown);
					DataPos leftDownx2OppositeRight = ObjectUtils.Instance.GetPositionType (rightDownx2Near.x, rightDownx2Near.y, ObjectUtils.PositionType.LeftDownx2);
					// LeftDown pair, tried last; if it fails, the method ends with resultType null
					// and mainMatchList unchanged.
					if (leftDownOppositeRight != null && leftDownx2OppositeRight != null) {
						HexaObject leftDownObj = CreateManager.Instance.SelectBlockData (leftDownOppositeRight.x, leftDownOppositeRight.y);
						HexaObject leftDownx2Obj = CreateManager.Instance.SelectBlockData (leftDownx2OppositeRight.x, leftDownx2OppositeRight.y);
						if (leftDownObj && leftDownObj.hexaObjectAttribute.isRemoveAble && checkType == leftDownObj.hexaObjectAttribute.colorType
						    && leftDownx2Obj && leftDownx2Obj.hexaObjectAttribute.isRemoveAble && checkType == leftDownx2Obj.hexaObjectAttribute.colorType) {
							subMatchList.Add (leftDownObj);
							subMatchList.Add (leftDownx2Obj);

							for (int i = 0; i < subMatchList.Count; i++) {
								if (!mainMatchList.Contains (subMatchList [i])) {
									mainMatchList.Add (subMatchList [i]);
								}
							}
							// As in every success branch, only sets allMatched and never resets
							// it; clearing it is left to other code.
							allMatched = true;

							resultType = new Data_SpecialMatch ();
							resultType.sourceBlocks = new List<HexaObject> ();
							resultType.sourceBlocks.AddRange (subMatchList);
							resultType.posX = data.x;
							resultType.posY = data.y;
							resultType.specialMatchColorType = checkType;
							resultType.specialMatchType = BlockType.Triangle;
							return;
						}
					}
				}
			}
		} else {
			// No block at the cell: nothing is recorded, and resultType stays null.
			subMatchList = null;
			return;
		}
	}
}
