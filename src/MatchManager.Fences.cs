/*
 * Clears fence slots on the tile at a grid position and on some of its six neighbours, and queues
 * every tile it changes on DestroyManager's shared _fenceDeleteList. A numbered pattern chooses
 * which slots and which neighbours are involved. Tiles come from CreateManager.SelectTileData and
 * neighbour coordinates from ObjectUtils.GetPositionType; when either returns null, that tile is
 * skipped. A slot is cleared only when its fenceType entry equals 1, by setting the matching
 * isFence entry to false. A tile enters the list at most once, because a Contains check runs
 * before every Add, so the list order reflects which tile first had a matching slot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using PositionType = ObjectUtils.PositionType;

public partial class MatchManager : Singleton<MatchManager> {
	/// <summary>
	/// Only type values 1 to 26 have a branch, so 0, negative values or anything above 26 fall
	/// through and change nothing. Each branch names fixed slot indices in the range 0 to 5 on the
	/// tile at pos and on chosen neighbours. For each index whose fenceType is 1, it sets isFence
	/// to false and appends the tile once. fenceType is never written, so a second call with the
	/// same arguments clears the same slots again and adds nothing new to the list.
	/// </summary>
	private void CheckDeleteFenceType(DataPos pos, int type) {
		// Every branch fetches the tile at pos into beforeData before anything else, so it always
		// means the centre tile.
		TileObject beforeData = null;
		// curData is reused for several neighbours within one branch, so after a branch it refers
		// only to the last neighbour looked up.
		TileObject curData = null;
		// afterData is filled only in patterns 1, 2 and 3, where it holds the second neighbour.
		// Nothing after its block reads it.
		TileObject afterData = null;
		// dir receives neighbour coordinates. A null dir skips that neighbour's whole block, while
		// the other lookups in the same branch still run.
		DataPos dir = null;
		
		// Pattern 1 clears centre slots 0 and 3, then slot 3 on the Top neighbour and slot 0 on
		// the Down neighbour. Each centre slot i is paired with slot (i + 3) mod 6 on one
		// neighbour. For slot 0 that gives 3, and for slot 3 it gives (3 + 3) mod 6 = 0.
		if (type == 1) {
			// A null centre tile skips only the centre checks. In patterns 1 to 15, the neighbour
			// lookups sit outside this null check, so they still run.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {
				// Only a fenceType of exactly 1 counts. Any other value leaves isFence as it is,
				// even if isFence is currently true.
				if (beforeData.fenceType[0] == 1) {
					// isFence is set to false whatever its present value, so a slot that was
					// already cleared is cleared again. The tile is still queued if it is not yet
					// in the list.
					beforeData.isFence[0] = false;
					// The Contains test stops duplicates when several slots on one tile match.
					// With slots 0 and 3 both at fenceType 1, the first check appends the tile and
					// the second finds it already there. Contains scans the list, so each check
					// costs time in proportion to the list length.
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// This check is independent of the slot 0 check above, so one call can clear both
				// slots while the tile is still listed only once.
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// Looks up the Top neighbour. Only slot 3 is checked there, which is the partner of
			// centre slot 0 under the (i + 3) mod 6 pairing.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
			if (dir != null) {
				// The neighbour's coordinates go through the same SelectTileData lookup as the
				// centre, so a coordinate with no tile gives null and the block is skipped.
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {										
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}								
				}
			}
			
			// Looks up the Down neighbour, whose slot 0 is the partner of centre slot 3. Its
			// checks run whether or not the Top neighbour or the centre existed.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
			if (dir != null) {
				afterData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( afterData != null ) {					
					if (afterData.fenceType[0] == 1) {
						afterData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(afterData))
							DestroyManager.Instance._fenceDeleteList.Add(afterData);
					}				
				}
			}			
		} else if (type == 2) {
			// Pattern 2 applies the pattern 1 scheme to slot pair 1 and 4. It clears centre slots
			// 1 and 4, slot 4 on the RightTop neighbour and slot 1 on the LeftDown neighbour,
			// since (1 + 3) mod 6 = 4 and (4 + 3) mod 6 = 1.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {
				// Centre slot 1 is checked first, so if both slots 1 and 4 match, the tile is
				// appended at this check and the slot 4 check only clears the flag.
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// The RightTop neighbour gets only slot 4. If the centre tile was null, this neighbour
			// is still processed.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {										
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}								
				}
			}
			
			// The LeftDown neighbour gets only slot 1, the partner of centre slot 4.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
			if (dir != null) {
				afterData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( afterData != null ) {					
					if (afterData.fenceType[1] == 1) {
						afterData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(afterData))
							DestroyManager.Instance._fenceDeleteList.Add(afterData);
					}				
				}
			}			
		} else if (type == 3) {
			// Pattern 3 repeats the scheme on slot pair 2 and 5. It clears centre slots 2 and 5,
			// slot 5 on RightDown and slot 2 on LeftTop, since (2 + 3) mod 6 = 5 and (5 + 3) mod 6
			// = 2.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// RightDown is paired with centre slot 2, so only its slot 5 is checked.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {										
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}								
				}
			}
			
			// LeftTop is paired with centre slot 5, so only its slot 2 is checked. It is the last
			// tile this branch can append.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftTop);
			if (dir != null) {
				afterData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( afterData != null ) {					
					if (afterData.fenceType[2] == 1) {
						afterData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(afterData))
							DestroyManager.Instance._fenceDeleteList.Add(afterData);
					}				
				}
			}			
		} else if (type == 4) {
			// Pattern 4 clears centre slots 2, 3 and 4, then every slot from 0 to 5 on the Down
			// neighbour. It looks up no other neighbour.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// All six Down-neighbour checks test one tile, so that tile is appended at most once.
			// For example, fenceType 1 at slots 0 and 5 clears both flags and adds a single entry.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {										
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}					
		} else if (type == 5) {
			// Pattern 5 clears centre slots 1 to 5, leaving slot 0 untouched, then only the
			// RightTop neighbour's slots 3 and 4.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {

				// The centre checks run in ascending order from 1 to 5, so the first matching slot
				// decides when the centre tile is appended. The later matches only clear their
				// flags.
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// The RightTop lookup runs even when the centre tile is null, since it sits outside
			// the centre's null check.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 6) {
			// Pattern 6 checks centre slots in the order 1, 2, 0, 4, 5, skipping slot 3. The order
			// only affects which check appends the tile; every matching slot is cleared either
			// way.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// Slot 0 is checked third here. With only slots 0 and 5 fenced, the tile is
				// appended at this check and not at the slot 5 check.
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// The RightTop neighbour has slots 0, 3, 4 and 5 checked, so up to four of its flags
			// can be cleared in this call.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {					
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}	
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// curData is overwritten with the RightDown tile, where slots 0 and 5 are checked. If
			// RightTop and RightDown both have matches, the list gains both tiles in that order
			// after the centre tile.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}			
		} else if (type == 7) {
			// Pattern 7 touches only the centre tile's slots 0, 1 and 5. It looks up no neighbour,
			// so dir and curData stay null for the whole call.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				// With the centre tile null, this pattern has nothing else to check, so the call
				// ends with no change at all.
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}					
		} else if (type == 8) {
			// Pattern 8 clears the same centre slots as pattern 6, in the same order 1, 2, 0, 4,
			// 5, but then visits the LeftDown neighbour instead of RightTop and RightDown.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// On LeftDown only slots 0 and 1 are checked. Its other four slots keep their isFence
			// values.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 9) {
			// Pattern 9 clears centre slots 1 to 5, as pattern 5 does, then checks two left-side
			// neighbours in turn.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// The LeftDown neighbour has slots 0, 1, 2 and 3 checked. Its slots 4 and 5 are left
			// alone.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}				
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// The LeftTop neighbour has slots 2 and 3 checked. If LeftDown and LeftTop resolve to
			// the same tile object, the Contains check keeps it from being listed twice.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 10) {
			// Pattern 10 clears centre slots 2 to 5, then visits four neighbours in order:
			// LeftTop, LeftDown, Down and RightDown. That is more neighbours than any branch
			// except pattern 16.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// LeftTop has slots 2 and 4 checked.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {					
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// LeftDown has slots 1, 2, 4 and 5 checked. curData is reassigned, so the LeftTop tile
			// is no longer held after this point.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// Down has slots 0, 2, 3 and 5 checked. Each of these four neighbour blocks has its
			// own dir null check, so a missing neighbour in one direction does not stop the later
			// ones.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// RightDown comes last, with slots 3 and 5. A call that matches on every tile appends
			// five entries: the centre first, then the neighbours in lookup order.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 11) {		
			// Pattern 11 clears centre slots 0, 3, 4 and 5, leaving slots 1 and 2, then visits
			// LeftDown and Down.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// LeftDown has slots 0, 1, 3 and 4 checked. Slot 2 and slot 5 there are not examined.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// Down has slots 0 and 4 checked. The same tile object cannot be added twice, even if
			// it was already queued by the LeftDown block.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 12) {
			// Pattern 12 clears centre slots 0, 1, 4 and 5, leaving slots 2 and 3, then visits
			// LeftTop and LeftDown.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// LeftTop has slots 1, 2, 4 and 5 checked, in that order.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// LeftDown has slots 1 and 5 checked. It is looked up even when LeftTop returned null.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}				
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 13) {
			// Pattern 13 clears centre slots 0, 1, 2 and 5, leaving slots 3 and 4, then visits Top
			// and LeftTop.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}	
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// Top has slots 0, 2, 3 and 5 checked. Its slot 3 is the partner of centre slot 0
			// under (i + 3) mod 6.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[5] == 1) {
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// LeftTop has slots 0 and 2 checked. Its slot 2 is the partner of centre slot 5, since
			// (5 + 3) mod 6 = 2.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[2] == 1) {
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}	
				}
			}
		} else if (type == 14) {
			// Pattern 14 clears centre slots 0 to 3, leaving slots 4 and 5, then visits RightTop
			// and Top.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}	
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
			
			// RightTop has slots 0, 1, 3 and 4 checked. Its slot 4 pairs with centre slot 1.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightTop);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[0] == 1) {
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}	
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[4] == 1) {
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
			
			// Top has slots 1 and 3 checked. Because curData is reused, only this last tile is
			// held when the branch ends.
			dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
			if (dir != null) {
				curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
				if ( curData != null ) {
					if (curData.fenceType[1] == 1) {
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
					if (curData.fenceType[3] == 1) {
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if(type == 15 ) {
			// Pattern 15 touches only the centre tile, checking slots 4, 1, 2 and 3 in that order,
			// and looks up no neighbour. With only slot 4 fenced, the tile is appended at the
			// first check.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {				
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}	
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
			}
		} else if (type == 16) {
			// Pattern 16 clears all six sides of this tile. After each side it clears one slot on
			// one neighbour. Top gets side 3, RightTop side 4, RightDown side 5, Down side 0,
			// LeftDown side 1, and LeftTop side 2.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			// From this point on, every neighbour lookup sits inside the centre tile's null check.
			// A missing centre tile therefore means no neighbour is touched either, and patterns
			// 17 to 26 nest their lookups the same way.
			if (beforeData != null) {		
				// Centre and neighbour checks alternate here, so list order can interleave. If
				// only centre slot 1 and the Top neighbour's slot 3 are fenced, the Top tile is
				// appended before the centre tile.
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					// The && short-circuits, so fenceType is read only when curData is non-null.
					// This one condition takes the place of the separate nested null check used in
					// earlier patterns.
					if ( curData != null &&  curData.fenceType[3] == 1) {					
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// RightTop is looked up even if the centre's slot 1 was not a fence. Each
				// neighbour check depends only on that neighbour's own fenceType, never on the
				// centre's matching slot.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightTop);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null &&  curData.fenceType[4] == 1) {					
						curData.isFence[4] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.RightDown);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null &&  curData.fenceType[5] == 1) {					
						curData.isFence[5] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// Down pairs with slot 0 because (3 + 3) mod 6 wraps to 0. The same wrap gives
				// slot 1 for LeftDown and slot 2 for LeftTop.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null && curData.fenceType[0] == 1) {					
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftDown);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null && curData.fenceType[1] == 1) {					
						curData.isFence[1] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// LeftTop is the sixth and last neighbour. A full match across all seven tiles
				// leaves seven distinct entries in the list, given that each lookup yields a
				// different tile.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.LeftTop);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null && curData.fenceType[2] == 1) {					
						curData.isFence[2] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 17) {
			// Pattern 17 clears centre slots 3 and 4, then Down slots 0 and 5. A null centre tile
			// skips the Down neighbour as well.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// The Down neighbour's slot 0 pairs with centre slot 3. Its slot 5 is also
				// checked, though no centre slot in this branch pairs with it.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[0] == 1) {
							curData.isFence[0] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
						if (curData.fenceType[5] == 1) {
							curData.isFence[5] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
					}
				}
			}
		} else if (type == 18) {
			// Pattern 18 clears centre slots 1 to 5, then only slot 0 of the Down neighbour.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}					
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// The Down lookup is nested in the centre's null check, so a missing centre tile
				// leaves the Down tile unchanged.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null && curData.fenceType[0] == 1) {					
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}
			}
		} else if (type == 19) {
			// Pattern 19 clears centre slots 2, 3 and 4, then Down slots 0, 1 and 5.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}									
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// The three Down checks share one tile, so matches at slots 0 and 1 clear both
				// flags and add a single entry.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[0] == 1) {
							curData.isFence[0] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}					
						if (curData.fenceType[1] == 1) {
							curData.isFence[1] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
						if (curData.fenceType[5] == 1) {
							curData.isFence[5] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
					}
				}				
			}
		} else if (type == 20) {
			// Pattern 20 runs the same checks as pattern 18: centre slots 1 to 5 in ascending
			// order, then Down slot 0. Calls with 18 and with 20 give identical results.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}					
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// The Down neighbour is examined only at slot 0, the partner of centre slot 3.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null && curData.fenceType[0] == 1) {					
						curData.isFence[0] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);
					}
				}				
			}
		} else if (type == 21) {
			// Pattern 21 clears centre slots 2 and 3, then Down slots 0 and 1.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}									
				if (beforeData.fenceType[3] == 1) {
					beforeData.isFence[3] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}				
				// If the centre tile exists but has no matching slot, it is not queued, and the
				// Down tile is still checked and may be queued alone.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Down);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[0] == 1) {
							curData.isFence[0] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}					
						if (curData.fenceType[1] == 1) {
							curData.isFence[1] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}							
					}
				}				
			}
		} else if (type == 22) {
			// Pattern 22 clears centre slots 0 and 1, then Top slots 2 and 3.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}																
				// The Top neighbour's slot 3 pairs with centre slot 0. Slot 2 is cleared as well
				// when its fenceType is 1.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[2] == 1) {
							curData.isFence[2] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
						if (curData.fenceType[3] == 1) {
							curData.isFence[3] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
					}
				}				
			}
		} else if (type == 23) {
			// Pattern 23 clears centre slots 0, 1, 2, 4 and 5, skipping only slot 3, then Top slot
			// 3.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}	
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}									
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// Only the Top neighbour is visited, and only at slot 3.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[3] == 1) {
							curData.isFence[3] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
					}
				}				
			}
		} else if (type == 24) {
			// Pattern 24 clears centre slots 0, 1 and 5, then Top slots 3, 2 and 4 in that order.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}												
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// The Top checks run in the order 3, 2, 4, so the tile is appended at whichever of
				// those slots first has fenceType 1.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[3] == 1) {
							curData.isFence[3] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
						if (curData.fenceType[2] == 1) {
							curData.isFence[2] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}	
						if (curData.fenceType[4] == 1) {
							curData.isFence[4] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
					}
				}				
			}
		} else if (type == 25) {
			// Pattern 25 runs the same checks as pattern 23: centre slots 0, 1, 2, 4 and 5, then
			// Top slot 3. It reaches that last check through a single && condition rather than a
			// nested null test, with the same effect.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {		
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[1] == 1) {
					beforeData.isFence[1] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}	
				if (beforeData.fenceType[2] == 1) {
					beforeData.isFence[2] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}									
				if (beforeData.fenceType[4] == 1) {
					beforeData.isFence[4] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// The Top tile is queued only if its slot 3 has fenceType 1. Otherwise it is
				// neither changed nor listed.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null && curData.fenceType[3] == 1) {						
						curData.isFence[3] = false;
						if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
							DestroyManager.Instance._fenceDeleteList.Add(curData);											
					}
				}				
			}
		}else if (type == 26) {
			// Pattern 26 clears centre slots 0 and 5, then Top slots 3 and 4. It is the last
			// branch, so any higher type value reaches the end of the method untouched.
			beforeData = CreateManager.Instance.SelectTileData(pos.x, pos.y);					
			if (beforeData != null) {	
				if (beforeData.fenceType[0] == 1) {
					beforeData.isFence[0] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}											
				if (beforeData.fenceType[5] == 1) {
					beforeData.isFence[5] = false;
					if (!DestroyManager.Instance._fenceDeleteList.Contains(beforeData))
						DestroyManager.Instance._fenceDeleteList.Add(beforeData);
				}
				// Top's slot 3 pairs with centre slot 0. Slot 4 there is checked too, and a match
				// on both still adds the Top tile only once.
				dir = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, PositionType.Top);
				if (dir != null) {
					curData = CreateManager.Instance.SelectTileData(dir.x, dir.y);
					if ( curData != null ) {	
						if (curData.fenceType[3] == 1) {
							curData.isFence[3] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}
						if (curData.fenceType[4] == 1) {
							curData.isFence[4] = false;
							if (!DestroyManager.Instance._fenceDeleteList.Contains(curData))
								DestroyManager.Instance._fenceDeleteList.Add(curData);
						}	
					}
				}				
			}
		}
	}

}
