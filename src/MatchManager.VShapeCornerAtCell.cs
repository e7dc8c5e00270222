/*
 * Finds five-cell V-shaped matches on the hex board and records each one as a Triangle special
 * match. In each shape a corner cell starts two pairs of removable cells that share the corner's
 * colour, and the two pairs run in different directions. Each of the four methods fixes one first
 * pair (Top, RightTop, RightDown or Down), then tries a fixed list of second pairs and stops at
 * the first that fits. Cells come from CreateManager.Instance.SelectBlockData and neighbour
 * positions from ObjectUtils.Instance.GetPositionType, both keyed on the corner's x and y. The
 * methods share the ref resultType, and any non-null value makes them return at once, so when they
 * are called in sequence the first shape found wins.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager> {

/// <summary>
/// Checks the shape whose first pair is Top/Topx2 from the corner at data, then tries the second
/// pairs RightTop, RightDown, LeftTop and LeftDown in that order. On a hit it adds the five cells
/// to mainMatchList (skipping cells already there), sets allMatched and fills resultType. On any
/// miss it leaves all three untouched.
/// </summary>
private void CheckMatchVType_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// A result already found by an earlier check for this position is kept. Returning here
			// stops a later shape from overwriting it, and also stops its cells from being added
			// to mainMatchList a second time.
			if (resultType != null)
				return;
			// Collects the cells of the candidate shape in order: corner, first pair, then second
			// pair. Cells of a second pair are added only once that pair has fully matched, so a
			// failed direction leaves nothing behind in the list.
			List<HexaObject> list = new List<HexaObject>();
			// An empty corner cell (null from SelectBlockData) ends the check with no result and
			// no change to any shared state.
			HexaObject cornerObj = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if (cornerObj != null)
			{
				// The corner's colour is the colour every other cell in the shape must share. Only
				// colour is read from the corner here; its isRemoveAble flag is not checked at
				// this point.
				HexaObjectDefine.ColorType colorType = cornerObj.hexaObjectAttribute.colorType;
				// A corner coloured None or Random cannot start a shape, so the method returns
				// before any neighbour is looked up.
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(cornerObj);
				// GetPositionType returns null for a position it cannot give. Both Top positions
				// must exist before either cell is fetched, otherwise no shape with this first
				// pair can be built.
				DataPos topData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
				DataPos topx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
				if (topData != null && topx2Data != null)
				{
					HexaObject topObj = CreateManager.Instance.SelectBlockData(topData.x, topData.y);
					HexaObject topx2Obj = CreateManager.Instance.SelectBlockData(topx2Data.x, topx2Data.y);
					// Both cells of the first pair must exist, be removable and have exactly the
					// corner's colour. If either fails, no second pair is tried and the method
					// ends with no result.
					if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && colorType == topObj.hexaObjectAttribute.colorType && topx2Obj != null && (topx2Obj.hexaObjectAttribute.isRemoveAble && colorType == topx2Obj.hexaObjectAttribute.colorType))
					{
						// After this the list holds three cells (corner, Top, Topx2). Each
						// second-pair branch below adds its own two cells, giving five on a hit.
						list.Add(topObj);
						list.Add(topx2Obj);
						// The second pairs are tried in this order: RightTop, RightDown, LeftTop,
						// LeftDown. The first one that matches decides the shape and ends the
						// method, so on a board where several would fit, the order chosen here
						// decides which cells are taken.
						DataPos rightTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
						DataPos rightTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
						if (rightTopData != null && rightTopx2Data != null)
						{
							HexaObject rightTopObj = CreateManager.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
							HexaObject rightTopx2Obj = CreateManager.Instance.SelectBlockData(rightTopx2Data.x, rightTopx2Data.y);
							// The null tests are split from the attribute tests here, but the
							// result is the same as in the other branches: any missing cell skips
							// this direction and control moves on to RightDown.
							if ((rightTopObj != null) && (rightTopx2Obj != null))
							{
								if ((rightTopObj.hexaObjectAttribute.isRemoveAble && colorType == rightTopObj.hexaObjectAttribute.colorType && rightTopx2Obj != null) && rightTopx2Obj.hexaObjectAttribute.isRemoveAble && (colorType == rightTopx2Obj.hexaObjectAttribute.colorType))
								{
									// List reaches five entries, forming a V made of the Top pair
									// and the RightTop pair, joined at the corner.
									list.Add(rightTopObj);
									list.Add(rightTopx2Obj);
									// Merges the shape into the shared match list without
									// duplicates. For example, if mainMatchList already holds the
									// Top cell from an earlier line match, only the other four
									// cells are appended and the list grows by 4 instead of 5.
									for (int index = 0; index < list.Count; ++index)
									{
										if (!mainMatchList.Contains(list[index]))
											mainMatchList.Add(list[index]);
									}
									// Flags on the manager that a match was found. The flag is
									// only set to true here, never cleared, so it stays true for
									// whatever reads it afterwards.
									this.allMatched = true;
									// A fresh result object is built for each hit. sourceBlocks
									// gets its own list, filled with a copy of the five
									// references, so later changes to the local list cannot affect
									// it.
									resultType = new Data_SpecialMatch();
									resultType.sourceBlocks = new List<HexaObject>();
									resultType.sourceBlocks.AddRange(list);
									// The special match is anchored at the corner cell (data.x,
									// data.y), not at either arm, so that is where the resulting
									// block is keyed.
									resultType.posX = data.x;
									resultType.posY = data.y;
									resultType.specialMatchColorType = colorType;
									// Every V shape in this file records the same block type,
									// Triangle, whatever directions its two pairs take.
									resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
									// The return stops the remaining second-pair directions from
									// being tried, so they cannot add cells to the list or replace
									// the result.
									return;
								}
							}
						}
						// Reached when the RightTop pair is missing or does not match. The list
						// still holds just the three cells of the corner and first pair, because
						// the RightTop cells were never added.
						DataPos rightDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
						DataPos rightDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
						if (rightDownData != null && rightDownx2Data != null)
						{
							HexaObject rightDownObj = CreateManager.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
							HexaObject rightDownx2Obj = CreateManager.Instance.SelectBlockData(rightDownx2Data.x, rightDownx2Data.y);
							if (rightDownObj != null && rightDownObj.hexaObjectAttribute.isRemoveAble && colorType == rightDownObj.hexaObjectAttribute.colorType && (rightDownx2Obj != null && rightDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == rightDownx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(rightDownObj);
								list.Add(rightDownx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Third choice of second pair. It runs only after RightTop and RightDown
						// have both failed or been missing.
						DataPos leftTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
						DataPos leftTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
						if (leftTopData != null && leftTopx2Data != null)
						{
							HexaObject leftTopObj = CreateManager.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
							HexaObject leftTopx2Obj = CreateManager.Instance.SelectBlockData(leftTopx2Data.x, leftTopx2Data.y);
							if (leftTopObj != null && leftTopObj.hexaObjectAttribute.isRemoveAble && colorType == leftTopObj.hexaObjectAttribute.colorType && (leftTopx2Obj != null && leftTopx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == leftTopx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(leftTopObj);
								list.Add(leftTopx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Last choice of second pair for this method. If LeftDown also fails, the
						// method ends with resultType still null and mainMatchList unchanged.
						DataPos leftDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
						DataPos leftDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
						if (leftDownData != null && leftDownx2Data != null)
						{
							HexaObject leftDownObj = CreateManager.Instance.SelectBlockData(leftDownData.x, leftDownData.y);
							HexaObject leftDownx2Obj = CreateManager.Instance.SelectBlockData(leftDownx2Data.x, leftDownx2Data.y);
							if (leftDownObj != null && leftDownObj.hexaObjectAttribute.isRemoveAble && colorType == leftDownObj.hexaObjectAttribute.colorType && (leftDownx2Obj != null && leftDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == leftDownx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(leftDownObj);
								list.Add(leftDownx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								// No return follows this block because it is the final step of the
								// method, and control leaves it anyway once the result is filled.
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as the Top-based check, but the first pair is RightTop/RightTopx2. The
		/// second pairs are tried in the order Down, RightDown, LeftTop, Top. LeftDown is never
		/// tried as a second pair in this method.
		/// </summary>
		private void CheckMatchVType_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// Keeps any result already set by an earlier shape check, so only the first shape
			// found for this corner is recorded.
			if (resultType != null)
				return;
			List<HexaObject> list = new List<HexaObject>();
			HexaObject cornerObj = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if (cornerObj != null)
			{
				HexaObjectDefine.ColorType colorType = cornerObj.hexaObjectAttribute.colorType;
				// None and Random corners end the check before any neighbour lookup, exactly as in
				// the other three methods.
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(cornerObj);
				// Both RightTop positions must be available. If either is null, the whole method
				// finishes with no result.
				DataPos rightTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
				DataPos rightTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
				if (rightTopData != null && rightTopx2Data != null)
				{
					HexaObject rightTopObj = CreateManager.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
					HexaObject rightTopx2Obj = CreateManager.Instance.SelectBlockData(rightTopx2Data.x, rightTopx2Data.y);
					// The first pair must be present, removable and the same colour as the corner
					// before any second direction is looked at.
					if (rightTopObj != null && rightTopObj.hexaObjectAttribute.isRemoveAble && colorType == rightTopObj.hexaObjectAttribute.colorType && rightTopx2Obj != null && (rightTopx2Obj.hexaObjectAttribute.isRemoveAble && colorType == rightTopx2Obj.hexaObjectAttribute.colorType))
					{
						list.Add(rightTopObj);
						list.Add(rightTopx2Obj);
						// Down is tried first here, unlike the Top-based check, which starts its
						// second pairs with RightTop. A corner that fits both RightTop+Down and
						// RightTop+Top is recorded as RightTop+Down.
						DataPos downData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
						DataPos downx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
						if (downData != null && downx2Data != null)
						{
							HexaObject downObj = CreateManager.Instance.SelectBlockData(downData.x, downData.y);
							HexaObject downx2Obj = CreateManager.Instance.SelectBlockData(downx2Data.x, downx2Data.y);
							// Same test as for the first pair: both cells non-null and removable,
							// with exactly the corner's colour.
							if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && colorType == downObj.hexaObjectAttribute.colorType && (downx2Obj != null && downx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == downx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(downObj);
								list.Add(downx2Obj);
								// Appends the five cells of the shape, skipping any cell that
								// mainMatchList already contains, so each cell appears there once.
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								// From here the result is built as in every other hit: allMatched
								// is set, the cells are copied into sourceBlocks, the corner
								// position and colour are stored, and the type is Triangle.
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Second choice, tried only when the Down pair was unavailable or did not
						// match. The list still holds three cells at this point.
						DataPos rightDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
						DataPos rightDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
						if (rightDownData != null && rightDownx2Data != null)
						{
							HexaObject rightDownObj = CreateManager.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
							HexaObject rightDownx2Obj = CreateManager.Instance.SelectBlockData(rightDownx2Data.x, rightDownx2Data.y);
							if (rightDownObj != null && rightDownObj.hexaObjectAttribute.isRemoveAble && colorType == rightDownObj.hexaObjectAttribute.colorType && (rightDownx2Obj != null && rightDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == rightDownx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(rightDownObj);
								list.Add(rightDownx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Third choice of second pair. It is reached only after Down and RightDown
						// have both been ruled out.
						DataPos leftTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
						DataPos leftTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
						if (leftTopData != null && leftTopx2Data != null)
						{
							HexaObject leftTopObj = CreateManager.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
							HexaObject leftTopx2Obj = CreateManager.Instance.SelectBlockData(leftTopx2Data.x, leftTopx2Data.y);
							if (leftTopObj != null && leftTopObj.hexaObjectAttribute.isRemoveAble && colorType == leftTopObj.hexaObjectAttribute.colorType && (leftTopx2Obj != null && leftTopx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == leftTopx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(leftTopObj);
								list.Add(leftTopx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Top is the final second pair tried here. A miss leaves resultType null,
						// so a later shape check can still claim this corner.
						DataPos topData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
						DataPos topx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
						if (topData != null && topx2Data != null)
						{
							HexaObject topObj = CreateManager.Instance.SelectBlockData(topData.x, topData.y);
							HexaObject topx2Obj = CreateManager.Instance.SelectBlockData(topx2Data.x, topx2Data.y);
							if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && colorType == topObj.hexaObjectAttribute.colorType && (topx2Obj != null && topx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == topx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(topObj);
								list.Add(topx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								// Last branch of this method, so no return is needed after the
								// result is filled.
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same scheme with first pair RightDown/RightDownx2. The second pairs are tried in the
		/// order RightTop, Top, Down, LeftDown. LeftTop is not among them.
		/// </summary>
		private void CheckMatchVType_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// Returns at once if an earlier check already produced a result, leaving mainMatchList
			// and allMatched as they are.
			if (resultType != null)
				return;
			List<HexaObject> list = new List<HexaObject>();
			HexaObject cornerObj = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if (cornerObj != null)
			{
				HexaObjectDefine.ColorType colorType = cornerObj.hexaObjectAttribute.colorType;
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(cornerObj);
				// Both RightDown positions must be available from GetPositionType, otherwise the
				// method ends with no result.
				DataPos rightDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
				DataPos rightDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
				if (rightDownData != null && rightDownx2Data != null)
				{
					HexaObject rightDownObj = CreateManager.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
					HexaObject rightDownx2Obj = CreateManager.Instance.SelectBlockData(rightDownx2Data.x, rightDownx2Data.y);
					// The first pair must be present, removable and match the corner's colour
					// exactly. Failing this skips all second pairs.
					if (rightDownObj != null && rightDownObj.hexaObjectAttribute.isRemoveAble && colorType == rightDownObj.hexaObjectAttribute.colorType && (rightDownx2Obj != null && rightDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == rightDownx2Obj.hexaObjectAttribute.colorType)
					{
						list.Add(rightDownObj);
						list.Add(rightDownx2Obj);
						// RightTop is tried first, so a corner whose RightDown and RightTop pairs
						// both match forms the shape from those two pairs, joined at the corner.
						DataPos rightTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
						DataPos rightTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
						if (rightTopData != null && rightTopx2Data != null)
						{
							HexaObject rightTopObj = CreateManager.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
							HexaObject rightTopx2Obj = CreateManager.Instance.SelectBlockData(rightTopx2Data.x, rightTopx2Data.y);
							if (rightTopObj != null && rightTopObj.hexaObjectAttribute.isRemoveAble && colorType == rightTopObj.hexaObjectAttribute.colorType && (rightTopx2Obj != null && rightTopx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == rightTopx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(rightTopObj);
								list.Add(rightTopx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Top is the second choice in this method. This order differs from the
						// Down-based check, which tries RightDown second.
						DataPos topData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
						DataPos topx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
						if (topData != null && topx2Data != null)
						{
							HexaObject topObj = CreateManager.Instance.SelectBlockData(topData.x, topData.y);
							HexaObject topx2Obj = CreateManager.Instance.SelectBlockData(topx2Data.x, topx2Data.y);
							if (topObj != null && topObj.hexaObjectAttribute.isRemoveAble && colorType == topObj.hexaObjectAttribute.colorType && (topx2Obj != null && topx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == topx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(topObj);
								list.Add(topx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Third choice, Down. It is reached only if both RightTop and Top were
						// missing or failed.
						DataPos downData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
						DataPos downx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
						if (downData != null && downx2Data != null)
						{
							HexaObject downObj = CreateManager.Instance.SelectBlockData(downData.x, downData.y);
							HexaObject downx2Obj = CreateManager.Instance.SelectBlockData(downx2Data.x, downx2Data.y);
							if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && colorType == downObj.hexaObjectAttribute.colorType && (downx2Obj != null && downx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == downx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(downObj);
								list.Add(downx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// LeftDown is the last second pair tried for this first pair. A miss here
						// ends the method with resultType still null.
						DataPos leftDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
						DataPos leftDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
						if (leftDownData != null && leftDownx2Data != null)
						{
							HexaObject leftDownObj = CreateManager.Instance.SelectBlockData(leftDownData.x, leftDownData.y);
							HexaObject leftDownx2Obj = CreateManager.Instance.SelectBlockData(leftDownx2Data.x, leftDownx2Data.y);
							if (leftDownObj != null && leftDownObj.hexaObjectAttribute.isRemoveAble && colorType == leftDownObj.hexaObjectAttribute.colorType && (leftDownx2Obj != null && leftDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == leftDownx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(leftDownObj);
								list.Add(leftDownx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								// Final step of the method, so no return follows after the result
								// is filled.
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same scheme with first pair Down/Downx2. The second pairs are tried in the order
		/// RightTop, RightDown, LeftTop, LeftDown, the same order the Top-based check uses.
		/// </summary>
		private void CheckMatchVType_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// A non-null result from an earlier check ends this one at once, so the result set
			// first is the one that stays.
			if (resultType != null)
				return;
			List<HexaObject> list = new List<HexaObject>();
			HexaObject cornerObj = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if (cornerObj != null)
			{
				HexaObjectDefine.ColorType colorType = cornerObj.hexaObjectAttribute.colorType;
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(cornerObj);
				// Both Down positions are needed. If either is null, no shape with Down as first
				// pair is possible and the method ends.
				DataPos downData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
				DataPos downx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
				if (downData != null && downx2Data != null)
				{
					HexaObject downObj = CreateManager.Instance.SelectBlockData(downData.x, downData.y);
					HexaObject downx2Obj = CreateManager.Instance.SelectBlockData(downx2Data.x, downx2Data.y);
					// Worked case: corner is red, both Down cells are red and removable. The
					// method passes this test and the list becomes corner, Down, Downx2 (three
					// cells).
					if (downObj != null && downObj.hexaObjectAttribute.isRemoveAble && colorType == downObj.hexaObjectAttribute.colorType && (downx2Obj != null && downx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == downx2Obj.hexaObjectAttribute.colorType)
					{
						list.Add(downObj);
						list.Add(downx2Obj);
						// Continuing the case: if the RightTop cell is empty, this branch is
						// skipped with the list still at three, and RightDown is tried next.
						DataPos rightTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
						DataPos rightTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
						if (rightTopData != null && rightTopx2Data != null)
						{
							HexaObject rightTopObj = CreateManager.Instance.SelectBlockData(rightTopData.x, rightTopData.y);
							HexaObject rightTopx2Obj = CreateManager.Instance.SelectBlockData(rightTopx2Data.x, rightTopx2Data.y);
							if (rightTopObj != null && rightTopObj.hexaObjectAttribute.isRemoveAble && colorType == rightTopObj.hexaObjectAttribute.colorType && (rightTopx2Obj != null && rightTopx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == rightTopx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(rightTopObj);
								list.Add(rightTopx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// If both RightDown cells are red and removable, the list grows to five,
						// the cells are merged into mainMatchList and a Triangle result is
						// anchored at the corner.
						DataPos rightDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
						DataPos rightDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
						if (rightDownData != null && rightDownx2Data != null)
						{
							HexaObject rightDownObj = CreateManager.Instance.SelectBlockData(rightDownData.x, rightDownData.y);
							HexaObject rightDownx2Obj = CreateManager.Instance.SelectBlockData(rightDownx2Data.x, rightDownx2Data.y);
							if (rightDownObj != null && rightDownObj.hexaObjectAttribute.isRemoveAble && colorType == rightDownObj.hexaObjectAttribute.colorType && (rightDownx2Obj != null && rightDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == rightDownx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(rightDownObj);
								list.Add(rightDownx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Tried only after RightTop and RightDown have both been ruled out for
						// this Down pair.
						DataPos leftTopData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
						DataPos leftTopx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
						if (leftTopData != null && leftTopx2Data != null)
						{
							HexaObject leftTopObj = CreateManager.Instance.SelectBlockData(leftTopData.x, leftTopData.y);
							HexaObject leftTopx2Obj = CreateManager.Instance.SelectBlockData(leftTopx2Data.x, leftTopx2Data.y);
							if (leftTopObj != null && leftTopObj.hexaObjectAttribute.isRemoveAble && colorType == leftTopObj.hexaObjectAttribute.colorType && (leftTopx2Obj != null && leftTopx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == leftTopx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(leftTopObj);
								list.Add(leftTopx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Last second pair for this method. A miss leaves every shared value
						// unchanged, so the method ends with no result.
						DataPos leftDownData = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
						DataPos leftDownx2Data = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
						if (leftDownData != null && leftDownx2Data != null)
						{
							HexaObject leftDownObj = CreateManager.Instance.SelectBlockData(leftDownData.x, leftDownData.y);
							HexaObject leftDownx2Obj = CreateManager.Instance.SelectBlockData(leftDownx2Data.x, leftDownx2Data.y);
							if (leftDownObj != null && leftDownObj.hexaObjectAttribute.isRemoveAble && colorType == leftDownObj.hexaObjectAttribute.colorType && (leftDownx2Obj != null && leftDownx2Obj.hexaObjectAttribute.isRemoveAble) && colorType == leftDownx2Obj.hexaObjectAttribute.colorType)
							{
								list.Add(leftDownObj);
								list.Add(leftDownx2Obj);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								// Sets the shared flag and builds the Triangle result for the
								// Down+LeftDown shape. As the final step of the method, it needs
								// no return.
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange(list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
							}
						}
					}
				}
			}
		}
}
