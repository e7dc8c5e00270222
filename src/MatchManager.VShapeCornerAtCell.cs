using System.Collections.Generic;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager> {

/// <summary>
/// Looks for a V of five same-coloured tiles with its corner at data: a fixed Top arm of two tiles
/// plus one second arm tried in the order RightTop, RightDown, LeftTop, LeftDown. Only the first
/// second arm that fits is recorded, so this order decides which V wins when several fit.
/// </summary>
private void CheckMatchVType_1(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// A result left by an earlier check is kept as it is. When the checks are chained, the
			// first one that finds a V decides the special piece, and the later ones do nothing.
			if (resultType != null)
				return;
			// Collects the tiles of this V: the corner, two Top tiles, then two tiles of the
			// second arm. A full match holds 1 + 2 + 2 = 5 tiles.
			List<HexaObject> list = new List<HexaObject>();
			HexaObject hexaObject = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if ((UnityEngine.Object)hexaObject != (UnityEngine.Object)null)
			{
				HexaObjectDefine.ColorType colorType = hexaObject.hexaObjectAttribute.colorType;
				// Empty and JoyStickHoldEmpty cells have a colour value that must not start a
				// match. The corner tile itself is never tested for isRemoveAble; only the four
				// arm tiles are.
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(hexaObject);
				DataPos positionType1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
				DataPos positionType2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
				// A null position means the arm would run off the board, so no V in that direction
				// is possible.
				if (positionType1 != null && positionType2 != null)
				{
					HexaObject hexaObject1 = CreateManager.Instance.SelectBlockData(positionType1.x, positionType1.y);
					HexaObject hexaObject2 = CreateManager.Instance.SelectBlockData(positionType2.x, positionType2.y);
					if ((UnityEngine.Object)hexaObject1 != (UnityEngine.Object)null && hexaObject1.hexaObjectAttribute.isRemoveAble && colorType == hexaObject1.hexaObjectAttribute.colorType && (UnityEngine.Object)hexaObject2 != (UnityEngine.Object)null && (hexaObject2.hexaObjectAttribute.isRemoveAble && colorType == hexaObject2.hexaObjectAttribute.colorType))
					{
						list.Add(hexaObject1);
						list.Add(hexaObject2);
						// Second-arm tiles are added to the list only after both pass. A failed
						// arm therefore leaves just the corner and Top tiles, and the next
						// direction can be tried on the same list.
						DataPos positionType3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
						DataPos positionType4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
						if (positionType3 != null && positionType4 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType3.x, positionType3.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType4.x, positionType4.y);
							if ((hexaObject3 != null) && (hexaObject4 != null))
							{
								if ((hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && (UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null) && hexaObject4.hexaObjectAttribute.isRemoveAble && (colorType == hexaObject4.hexaObjectAttribute.colorType))
								{
									list.Add(hexaObject3);
									list.Add(hexaObject4);
									// mainMatchList may already hold tiles from other matches.
									// Adding only missing tiles keeps each tile in it once, so a
									// tile shared by two shapes is removed only once.
									for (int index = 0; index < list.Count; ++index)
									{
										if (!mainMatchList.Contains(list[index]))
											mainMatchList.Add(list[index]);
									}
									// Set to true on a match and never cleared in these methods,
									// so the caller has to reset it before a new scan.
									this.allMatched = true;
									resultType = new Data_SpecialMatch();
									resultType.sourceBlocks = new List<HexaObject>();
									// sourceBlocks gets its own copy of the five tiles, so later
									// changes to mainMatchList do not alter what the special match
									// records.
									resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
									// The triangle special piece is placed at the corner tile, the
									// cell shared by both arms.
									resultType.posX = data.x;
									resultType.posY = data.y;
									resultType.specialMatchColorType = colorType;
									resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
									return;
								}
							}
						}
						// The same test as the RightTop arm, run only when that arm failed,
						// because each successful branch returns.
						DataPos positionType5 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
						DataPos positionType6 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
						if (positionType5 != null && positionType6 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType5.x, positionType5.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType6.x, positionType6.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						DataPos positionType7 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
						DataPos positionType8 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
						if (positionType7 != null && positionType8 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType7.x, positionType7.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType8.x, positionType8.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Last direction: a match here needs no return, because nothing follows
						// it.
						DataPos positionType9 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
						DataPos positionType10 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
						if (positionType9 != null && positionType10 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType9.x, positionType9.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType10.x, positionType10.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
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
		/// The same V search with RightTop as the fixed arm, and the second arm tried as Down,
		/// RightDown, LeftTop, then Top. Top is tried last, so a V that CheckMatchVType_1 would
		/// also find is reported here only if no other arm fits.
		/// </summary>
		private void CheckMatchVType_2(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// Keeps a V found by an earlier check, so only the first check that matches produces a
			// result.
			if (resultType != null)
				return;
			List<HexaObject> list = new List<HexaObject>();
			HexaObject hexaObject = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if ((UnityEngine.Object)hexaObject != (UnityEngine.Object)null)
			{
				HexaObjectDefine.ColorType colorType = hexaObject.hexaObjectAttribute.colorType;
				// Empty and JoyStickHoldEmpty colours never start a V. The corner is not tested
				// for isRemoveAble.
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(hexaObject);
				DataPos positionType1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
				DataPos positionType2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
				// The fixed RightTop arm must fit on the board and be two removable tiles of the
				// corner's colour before any second arm is tried.
				if (positionType1 != null && positionType2 != null)
				{
					HexaObject hexaObject1 = CreateManager.Instance.SelectBlockData(positionType1.x, positionType1.y);
					HexaObject hexaObject2 = CreateManager.Instance.SelectBlockData(positionType2.x, positionType2.y);
					if ((UnityEngine.Object)hexaObject1 != (UnityEngine.Object)null && hexaObject1.hexaObjectAttribute.isRemoveAble && colorType == hexaObject1.hexaObjectAttribute.colorType && (UnityEngine.Object)hexaObject2 != (UnityEngine.Object)null && (hexaObject2.hexaObjectAttribute.isRemoveAble && colorType == hexaObject2.hexaObjectAttribute.colorType))
					{
						list.Add(hexaObject1);
						list.Add(hexaObject2);
						// Second-arm tiles join the list only on success, so a failed direction
						// leaves the first three tiles in place for the next try.
						DataPos positionType3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
						DataPos positionType4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
						if (positionType3 != null && positionType4 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType3.x, positionType3.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType4.x, positionType4.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								// Skips tiles already in mainMatchList, so tiles shared with other
								// matches appear once.
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								// The recorded tiles are a separate list, not the shared
								// mainMatchList.
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						DataPos positionType5 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
						DataPos positionType6 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
						if (positionType5 != null && positionType6 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType5.x, positionType5.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType6.x, positionType6.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						DataPos positionType7 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
						DataPos positionType8 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
						if (positionType7 != null && positionType8 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType7.x, positionType7.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType8.x, positionType8.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Top paired with RightTop is the same V shape that CheckMatchVType_1
						// tests first, so it is tried here only as a last resort.
						DataPos positionType9 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
						DataPos positionType10 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
						if (positionType9 != null && positionType10 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType9.x, positionType9.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType10.x, positionType10.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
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
		/// The same V search with RightDown as the fixed arm, and the second arm tried as RightTop,
		/// Top, Down, then LeftDown.
		/// </summary>
		private void CheckMatchVType_3(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// A result from an earlier check wins, and this check is skipped.
			if (resultType != null)
				return;
			List<HexaObject> list = new List<HexaObject>();
			HexaObject hexaObject = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if ((UnityEngine.Object)hexaObject != (UnityEngine.Object)null)
			{
				HexaObjectDefine.ColorType colorType = hexaObject.hexaObjectAttribute.colorType;
				// Empty and JoyStickHoldEmpty colours cannot form a V. The corner's isRemoveAble
				// flag is not checked.
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(hexaObject);
				DataPos positionType1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
				DataPos positionType2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
				// Without both RightDown positions on the board, no V with this fixed arm exists,
				// and the method ends with resultType still null.
				if (positionType1 != null && positionType2 != null)
				{
					HexaObject hexaObject1 = CreateManager.Instance.SelectBlockData(positionType1.x, positionType1.y);
					HexaObject hexaObject2 = CreateManager.Instance.SelectBlockData(positionType2.x, positionType2.y);
					if ((UnityEngine.Object)hexaObject1 != (UnityEngine.Object)null && hexaObject1.hexaObjectAttribute.isRemoveAble && colorType == hexaObject1.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject2 != (UnityEngine.Object)null && hexaObject2.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject2.hexaObjectAttribute.colorType)
					{
						list.Add(hexaObject1);
						list.Add(hexaObject2);
						// The first direction tried after the fixed arm. It joins the same two
						// arms as CheckMatchVType_1's RightDown branch, so when that check runs
						// first it reports this V.
						DataPos positionType3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
						DataPos positionType4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
						if (positionType3 != null && positionType4 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType3.x, positionType3.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType4.x, positionType4.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									// Tiles are added to mainMatchList once each, even when they
									// belong to several shapes.
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Reached only when the RightTop arm failed. The list still holds just the
						// corner and the two RightDown tiles.
						DataPos positionType5 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Top);
						DataPos positionType6 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Topx2);
						if (positionType5 != null && positionType6 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType5.x, positionType5.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType6.x, positionType6.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								// The five recorded tiles are copied into a list owned by the
								// result.
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						DataPos positionType7 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
						DataPos positionType8 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
						if (positionType7 != null && positionType8 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType7.x, positionType7.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType8.x, positionType8.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Last direction tried: with no match here, resultType stays null for the
						// next check.
						DataPos positionType9 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
						DataPos positionType10 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
						if (positionType9 != null && positionType10 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType9.x, positionType9.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType10.x, positionType10.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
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
		/// The same V search with Down as the fixed arm, and the second arm tried as RightTop,
		/// RightDown, LeftTop, then LeftDown.
		/// </summary>
		private void CheckMatchVType_4(ref List<HexaObject> mainMatchList, DataPos data, ref Data_SpecialMatch resultType)
		{
			// A V already found by an earlier check is kept, and this method then does nothing.
			if (resultType != null)
				return;
			List<HexaObject> list = new List<HexaObject>();
			HexaObject hexaObject = CreateManager.Instance.SelectBlockData(data.x, data.y);
			if ((UnityEngine.Object)hexaObject != (UnityEngine.Object)null)
			{
				HexaObjectDefine.ColorType colorType = hexaObject.hexaObjectAttribute.colorType;
				// Empty and JoyStickHoldEmpty colours never form a V. Only the four arm tiles must
				// be removable.
				if (colorType == HexaObjectDefine.ColorType.None || colorType == HexaObjectDefine.ColorType.Random)
					return;
				list.Add(hexaObject);
				DataPos positionType1 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Down);
				DataPos positionType2 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.Downx2);
				// Both Down cells must exist on the board, or no V with a Down arm is possible.
				if (positionType1 != null && positionType2 != null)
				{
					HexaObject hexaObject1 = CreateManager.Instance.SelectBlockData(positionType1.x, positionType1.y);
					HexaObject hexaObject2 = CreateManager.Instance.SelectBlockData(positionType2.x, positionType2.y);
					if ((UnityEngine.Object)hexaObject1 != (UnityEngine.Object)null && hexaObject1.hexaObjectAttribute.isRemoveAble && colorType == hexaObject1.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject2 != (UnityEngine.Object)null && hexaObject2.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject2.hexaObjectAttribute.colorType)
					{
						list.Add(hexaObject1);
						list.Add(hexaObject2);
						// The second-arm candidates are added only after both pass, so the list
						// stays at three tiles between tries.
						DataPos positionType3 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTop);
						DataPos positionType4 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightTopx2);
						if (positionType3 != null && positionType4 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType3.x, positionType3.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType4.x, positionType4.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									// Avoids duplicates in mainMatchList when tiles are shared
									// with other matches.
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								// Tells the caller a match was found. It is not reset here.
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// RightDown paired with Down is also the Down branch of CheckMatchVType_3.
						// Whichever check runs first reports this V.
						DataPos positionType5 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDown);
						DataPos positionType6 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.RightDownx2);
						if (positionType5 != null && positionType6 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType5.x, positionType5.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType6.x, positionType6.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						DataPos positionType7 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTop);
						DataPos positionType8 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftTopx2);
						if (positionType7 != null && positionType8 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType7.x, positionType7.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType8.x, positionType8.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
								resultType.posX = data.x;
								resultType.posY = data.y;
								resultType.specialMatchColorType = colorType;
								resultType.specialMatchType = HexaObjectDefine.BlockType.Triangle;
								return;
							}
						}
						// Last direction: a match here needs no return, because the method ends
						// right after it.
						DataPos positionType9 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDown);
						DataPos positionType10 = ObjectUtils.Instance.GetPositionType(data.x, data.y, ObjectUtils.PositionType.LeftDownx2);
						if (positionType9 != null && positionType10 != null)
						{
							HexaObject hexaObject3 = CreateManager.Instance.SelectBlockData(positionType9.x, positionType9.y);
							HexaObject hexaObject4 = CreateManager.Instance.SelectBlockData(positionType10.x, positionType10.y);
							if ((UnityEngine.Object)hexaObject3 != (UnityEngine.Object)null && hexaObject3.hexaObjectAttribute.isRemoveAble && colorType == hexaObject3.hexaObjectAttribute.colorType && ((UnityEngine.Object)hexaObject4 != (UnityEngine.Object)null && hexaObject4.hexaObjectAttribute.isRemoveAble) && colorType == hexaObject4.hexaObjectAttribute.colorType)
							{
								list.Add(hexaObject3);
								list.Add(hexaObject4);
								for (int index = 0; index < list.Count; ++index)
								{
									if (!mainMatchList.Contains(list[index]))
										mainMatchList.Add(list[index]);
								}
								this.allMatched = true;
								resultType = new Data_SpecialMatch();
								resultType.sourceBlocks = new List<HexaObject>();
								resultType.sourceBlocks.AddRange((IEnumerable<HexaObject>)list);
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
