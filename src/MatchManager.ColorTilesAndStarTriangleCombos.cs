/*
 * Resolves three pairings of special blocks swapped together, each clearing a different pattern of
 * hexagonal cells around one block of the pair. Each combo method turns on the DestroyManager
 * blocker, hides both source blocks and gathers target cells through ObjectUtils, passing most of
 * them to CheckDeleteFenceType. It then sorts each cell. Non-Rainbow blocks are collected and have
 * their colour tile checked against both source colours. Rainbow blocks are collected only when
 * they carry an obstacle layer, and empty cells hand their paper tile to CheckTileByNoBlock.
 * Collected blocks are merged into the caller's mainMatchList without duplicates, allMatched is
 * set, a pooled effect is spawned and later despawned by UniRx timers, and a delay in seconds is
 * returned.
 */
using System;
using System.Collections.Generic;
using static HexaObjectDefine;
using PathologicalGames;
using UniRx;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager>
{
	/// <summary>
	/// Marks a colour tile for colour deletion when its colour equals either of the two given
	/// colours. A null tile or a tile that is not a colour tile is left alone. The two checks are
	/// separate ifs, so if both colours are the same the flag is just set twice, with the same
	/// result.
	/// </summary>
	private void checkDeleteColorTile_ByTile(TileObject tile, ColorType color1, ColorType color2)
	{
		if (tile != null && tile.isColorTile)
		{
			if (tile.colorType == color1)
			{
				tile.isDeleteColor = true;
			}
			if (tile.colorType == color2)
			{
				tile.isDeleteColor = true;
			}
		}
	}

	/// <summary>
	/// Same colour-tile check, but reached through a block, so it is skipped for blocks under an
	/// obstacle layer, blocks with obstacle type Lego, Pierrot, TopSpin or Pack, and PocketBall
	/// blocks whose Pocket_Block is inactive.
	/// </summary>
	private void checkDeleteColorTile(HexaObject block, ColorType color1, ColorType color2)
	{
		// Both the None and the Blank members are tested, so either form counts as "no
		// layer".
		if (block.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.None && block.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.Blank)
		{
			return;
		}
		if (block.hexaObjectAttribute.obstacleType == ObstacleType.Lego || block.hexaObjectAttribute.obstacleType == ObstacleType.Pierrot || block.hexaObjectAttribute.obstacleType == ObstacleType.TopSpin || block.hexaObjectAttribute.obstacleType == ObstacleType.Pack)
		{
			return;
		}
		if (block.hexaObjectAttribute.obstacleType == ObstacleType.PocketBall && !block.GetComponent<Pocket_Block>().isActive)
		{
			return;
		}
		// The tile is looked up by the block's own grid coordinates. A null result or a non-colour
		// tile leaves nothing marked.
		TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
		if (tile != null && tile.isColorTile)
		{
			if (tile.colorType == color1)
			{
				tile.isDeleteColor = true;
			}
			if (tile.colorType == color2)
			{
				tile.isDeleteColor = true;
			}
		}
	}

	/// <summary>
	/// Handles a target cell that holds no block. Only a paper tile is touched: it first gets the
	/// colour check against both blocks' colours, so that check reads the tile before SetSandTile
	/// runs, and is then passed to SetSandTile with ColorType.None and isClearTile false.
	/// </summary>
	private void CheckTileByNoBlock(TileObject tmpTile, HexaObject block1, HexaObject block2)
	{
		if (tmpTile != null && tmpTile.isPaperTile)
		{
			checkDeleteColorTile_ByTile(tmpTile, block1.hexaObjectAttribute.colorType, block2.hexaObjectAttribute.colorType);
			tmpTile.SetSandTile(ColorType.None, isClearTile: false);
		}
	}

	/// <summary>
	/// Collects every cell that GetPositionsOfDirection reports from block in six directions. It
	/// flags the blocks it finds for deletion as it goes and merges them into mainMatchList. It
	/// then plays the two-block effect and returns 2.1 seconds.
	/// </summary>
	private float GetStarXStarBlock(HexaObject block, HexaObject block1, ref List<HexaObject> mainMatchList)
	{
		List<DataPos> targetPosList = new List<DataPos>();
		List<HexaObject> blockList = new List<HexaObject>();
		Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(value: true);
		block.SetActive(false);
		block1.SetActive(false);
		// i takes the six even values 0 to 10, and the block type passed is i * 0.5 + 2, so i = 0
		// gives 2, i = 4 gives 4 and i = 10 gives 7. Every call appends to the same targetPosList.
		for (int i = 0; i <= 10; i += 2)
		{
			Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(block, (ObjectUtils.PositionType)i, ref targetPosList, (BlockType)(int)(i * 0.5f + 2f));
		}
		HexaObject aroundBlock = null;
		for (int j = 0; j < targetPosList.Count; j++)
		{
			// Every gathered cell gets the fence check with 16, whether or not a block stands on
			// it.
			CheckDeleteFenceType(targetPosList[j], 16);
			aroundBlock = Singleton<CreateManager>.Instance.SelectBlockData(targetPosList[j].x, targetPosList[j].y);
			// The Unity truth test fails for a null or destroyed object, so such cells fall
			// through to the else branch.
			if (aroundBlock && aroundBlock.hexaObjectAttribute.blockType != BlockType.Rainbow)
			{
				// A block already collected is skipped before the colour check and SetDeleteBlock,
				// so each block is handled once even if its cell was gathered more than once.
				if (blockList.Contains(aroundBlock))
				{
					continue;
				}
				blockList.Add(aroundBlock);
				if (aroundBlock)
				{
					// In this method SetDeleteBlock is called right away for each new block, while
					// the merge loop below only adds to mainMatchList.
					checkDeleteColorTile(aroundBlock, block.hexaObjectAttribute.colorType, block1.hexaObjectAttribute.colorType);
					aroundBlock.SetDeleteBlock();
				}
			}
			else
			{
				// A Rainbow block is taken only when its layer is neither Blank nor None. An
				// unlayered Rainbow is left on the board, and no colour-tile check is made for
				// Rainbow blocks.
				if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.None && !blockList.Contains(aroundBlock))
				{
					blockList.Add(aroundBlock);
					if (aroundBlock != null)
					{
						aroundBlock.SetDeleteBlock();
					}
				}
				// Only a truly empty cell reaches the paper-tile step. An unlayered Rainbow cell
				// falls into this branch but is not null, so its tile is untouched.
				if (aroundBlock == null)
				{
					TileObject tmpTile = Singleton<CreateManager>.Instance.SelectTileData(targetPosList[j].x, targetPosList[j].y);
					CheckTileByNoBlock(tmpTile, block1, block);
				}
			}
		}
		// Adds collected blocks to the caller's list, skipping any that another effect has already
		// put there.
		for (int k = 0; k < blockList.Count; k++)
		{
			if (!mainMatchList.Contains(blockList[k]))
			{
				mainMatchList.Add(blockList[k]);
			}
		}
		allMatched = true;
		// Sprites alternate between the two source blocks: both rockets take one each, turtles 1,
		// 3 and 5 use block's sprite, and turtles 2, 4 and 6 use block1's.
		Transform crt = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TURTLE_TURTLE);
		Transform rocket1 = crt.Find("rocet01");
		Transform rocket2 = crt.Find("rocet02");
		rocket1.GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
		rocket2.GetComponent<SpriteRenderer>().sprite = block1.objImg.sprite;
		Transform turtle1 = crt.Find("TurtleB01");
		Transform turtle2 = crt.Find("TurtleB02");
		Transform turtle3 = crt.Find("TurtleB03");
		Transform turtle4 = crt.Find("TurtleB04");
		Transform turtle5 = crt.Find("TurtleB05");
		Transform turtle6 = crt.Find("TurtleB06");
		turtle1.GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
		turtle2.GetComponent<SpriteRenderer>().sprite = block1.objImg.sprite;
		turtle3.GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
		turtle4.GetComponent<SpriteRenderer>().sprite = block1.objImg.sprite;
		turtle5.GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
		turtle6.GetComponent<SpriteRenderer>().sprite = block1.objImg.sprite;
		crt.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, 0f);
		AudioManager.PlayEffect(SoundCommon.TURTLEXTURTLE_ACTION, false);
		// After 2.5 seconds the effect is returned to the pool. The IsSpawned test means Despawn
		// is only called if the instance is still out of the pool.
		Observable.Timer(TimeSpan.FromSeconds(2.5)).Subscribe(delegate
		{
			if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(crt))
			{
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(crt);
			}
		});
		// The returned delay of 2.1 seconds is shorter than the 2.5-second effect lifetime set
		// above.
		return 2.1f;
	}

	/// <summary>
	/// Scans six directions from movedBlock one at a time, fencing each cell by direction. It then
	/// queues six further cells around stripeBlock that hold blocks, sorts them the same way, and
	/// merges everything into mainMatchList with SetDeleteBlock. Both the effect lifetime and the
	/// returned delay are 2.667 seconds.
	/// </summary>
	private float GetStarXTriangleBlock(HexaObject stripeBlock, HexaObject movedBlock, ref List<HexaObject> mainMatchList)
	{
		// The shared delay field is reset here and set to the returned value at the end.
		delay = 0f;
		List<DataPos> targetPosList = new List<DataPos>();
		List<HexaObject> blockList = new List<HexaObject>();
		Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(value: true);
		stripeBlock.SetActive(false);
		movedBlock.SetActive(false);
		HexaObject aroundBlock = null;
		// targetPosList is cleared at the end of each direction pass, so the inner loop only sees the cells
		// of the current direction.
		for (int i = 0; i <= 10; i += 2)
		{
			Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(movedBlock, (ObjectUtils.PositionType)i, ref targetPosList, BlockType.Normal);
			for (int j = 0; j < targetPosList.Count; j++)
			{
				// The fence value depends on the direction: i = 4 and 6 use 1, i = 2 and 8 use 2,
				// and i = 0 and 10 use 3.
				if (i == 4)
				{
					CheckDeleteFenceType(targetPosList[j], 1);
				}
				else if (i == 6)
				{
					CheckDeleteFenceType(targetPosList[j], 1);
				}
				else if (i == 2)
				{
					CheckDeleteFenceType(targetPosList[j], 2);
				}
				else if (i == 8)
				{
					CheckDeleteFenceType(targetPosList[j], 2);
				}
				else if (i == 10)
				{
					CheckDeleteFenceType(targetPosList[j], 3);
				}
				else if (i == 0)
				{
					CheckDeleteFenceType(targetPosList[j], 3);
				}
				aroundBlock = Singleton<CreateManager>.Instance.SelectBlockData(targetPosList[j].x, targetPosList[j].y);
				if (aroundBlock && aroundBlock.hexaObjectAttribute.blockType != BlockType.Rainbow)
				{
					// A duplicate block also skips the Cushion test below, so a Cushion already
					// collected does not end the scan again.
					if (blockList.Contains(aroundBlock))
					{
						continue;
					}
					// Unlike the star pair, SetDeleteBlock is not called here. It happens in the
					// final merge loop, and only for blocks not already in mainMatchList.
					checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);
					blockList.Add(aroundBlock);
					// An unlayered Cushion is collected, and then the remaining cells of this
					// direction are skipped. The break leaves only the inner loop, so the Clear
					// below still runs and the next direction starts normally. A Cushion under a
					// layer does not stop the scan.
					if (aroundBlock.hexaObjectAttribute.obstacleType == ObstacleType.Cushion && (aroundBlock.hexaObjectAttribute.obstacleLayerType == ObstacleLayerType.None || aroundBlock.hexaObjectAttribute.obstacleLayerType == ObstacleLayerType.Blank))
					{
						break;
					}
				}
				else
				{
					if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.None && !blockList.Contains(aroundBlock))
					{
						blockList.Add(aroundBlock);
						if (aroundBlock != null)
						{
							aroundBlock.SetDeleteBlock();
						}
					}
					if (aroundBlock == null)
					{
						TileObject tmpTile = Singleton<CreateManager>.Instance.SelectTileData(targetPosList[j].x, targetPosList[j].y);
						CheckTileByNoBlock(tmpTile, stripeBlock, movedBlock);
					}
				}
			}
			// Clearing here also makes targetPosList empty for reuse as the store of extra corner cells
			// below.
			targetPosList.Clear();
		}
		// These six cells are taken around stripeBlock, not movedBlock, with fence values 15 down
		// to 10. The fence check runs for each cell that exists, but only cells that currently
		// hold a block are queued, so empty cells here never reach the paper-tile step.
		DataPos targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x, stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopTop);
		if (targetPos != null)
		{
			CheckDeleteFenceType(targetPos, 15);
			if (Singleton<CreateManager>.Instance.SelectBlockData(targetPos.x, targetPos.y))
			{
				targetPosList.Add(targetPos);
			}
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x, stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftX2);
		if (targetPos != null)
		{
			CheckDeleteFenceType(targetPos, 14);
			if (Singleton<CreateManager>.Instance.SelectBlockData(targetPos.x, targetPos.y))
			{
				targetPosList.Add(targetPos);
			}
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x, stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownDown);
		if (targetPos != null)
		{
			CheckDeleteFenceType(targetPos, 13);
			if (Singleton<CreateManager>.Instance.SelectBlockData(targetPos.x, targetPos.y))
			{
				targetPosList.Add(targetPos);
			}
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x, stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownDown);
		if (targetPos != null)
		{
			CheckDeleteFenceType(targetPos, 12);
			if (Singleton<CreateManager>.Instance.SelectBlockData(targetPos.x, targetPos.y))
			{
				targetPosList.Add(targetPos);
			}
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x, stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightX2);
		if (targetPos != null)
		{
			CheckDeleteFenceType(targetPos, 11);
			if (Singleton<CreateManager>.Instance.SelectBlockData(targetPos.x, targetPos.y))
			{
				targetPosList.Add(targetPos);
			}
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x, stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopTop);
		if (targetPos != null)
		{
			CheckDeleteFenceType(targetPos, 10);
			if (Singleton<CreateManager>.Instance.SelectBlockData(targetPos.x, targetPos.y))
			{
				targetPosList.Add(targetPos);
			}
		}
		// The effect is centred on movedBlock. Rocket 1 shows movedBlock's sprite and rocket 2
		// shows stripeBlock's, while all six turtles use movedBlock's sprite.
		Transform crt = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_TURTLE_A);
		Transform rocket1 = crt.Find("rocet01");
		Transform rocket2 = crt.Find("rocet02");
		rocket1.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		rocket2.GetComponent<SpriteRenderer>().sprite = stripeBlock.objImg.sprite;
		Transform turtle1 = crt.Find("TurtleB01");
		Transform turtle2 = crt.Find("TurtleB02");
		Transform turtle3 = crt.Find("TurtleB03");
		Transform turtle4 = crt.Find("TurtleB04");
		Transform turtle5 = crt.Find("TurtleB05");
		Transform turtle6 = crt.Find("TurtleB06");
		turtle1.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		turtle2.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		turtle3.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		turtle4.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		turtle5.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		turtle6.GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		crt.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(movedBlock.hexaObjectAttribute.x, movedBlock.hexaObjectAttribute.y, 0f);
		AudioManager.PlayEffect(SoundCommon.TNTXTURTLE_ACTION, false);
		// The despawn timer matches the 2.667-second delay returned at the end.
		Observable.Timer(TimeSpan.FromSeconds(2.6670000553131104)).Subscribe(delegate
		{
			if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(crt))
			{
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(crt);
			}
		});
		// Sorts the queued corner cells the same way as the direction cells. Blocks already
		// collected during the direction scan are not checked or added again.
		for (int k = 0; k < targetPosList.Count; k++)
		{
			aroundBlock = Singleton<CreateManager>.Instance.SelectBlockData(targetPosList[k].x, targetPosList[k].y);
			if (aroundBlock && aroundBlock.hexaObjectAttribute.blockType != BlockType.Rainbow)
			{
				if (!blockList.Contains(aroundBlock))
				{
					checkDeleteColorTile(aroundBlock, stripeBlock.hexaObjectAttribute.colorType, movedBlock.hexaObjectAttribute.colorType);
					blockList.Add(aroundBlock);
				}
			}
			else
			{
				if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.None && !blockList.Contains(aroundBlock))
				{
					blockList.Add(aroundBlock);
					if (aroundBlock != null)
					{
						aroundBlock.SetDeleteBlock();
					}
				}
				if (aroundBlock == null)
				{
					TileObject tmpTile = Singleton<CreateManager>.Instance.SelectTileData(targetPosList[k].x, targetPosList[k].y);
					CheckTileByNoBlock(tmpTile, stripeBlock, movedBlock);
				}
			}
		}
		// Blocks new to mainMatchList are added and flagged here. A block that mainMatchList
		// already held is neither re-added nor flagged again by this method.
		for (int l = 0; l < blockList.Count; l++)
		{
			if (!mainMatchList.Contains(blockList[l]))
			{
				mainMatchList.Add(blockList[l]);
				if (blockList[l] != null)
				{
					blockList[l].SetDeleteBlock();
				}
			}
		}
		delay = 2.667f;
		allMatched = true;
		return delay;
	}

	/// <summary>
	/// Clears a fixed pattern of up to 22 cells around block: six adjacent cells, six further cells
	/// and ten more distant ones. It flags and merges the blocks it finds, and runs a two-stage
	/// effect. block1 is used only for its colour in the colour-tile check.
	/// </summary>
	private float GetTriangleXTriangleBlock(HexaObject block, HexaObject block1, ref List<HexaObject> mainMatchList)
	{
		List<HexaObject> blockList = new List<HexaObject>();
		List<DataPos> targetPosList = new List<DataPos>();
		Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(value: true);
		block.SetActive(false);
		block1.SetActive(false);
		// The fence check with 16 runs on block's own cell, but that cell is never added to
		// targetPosList, so the hidden source block is not collected here.
		CheckDeleteFenceType(new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y), 16);
		// The six adjacent cells get fence values 4, 9, 8, 7, 6 and 5 in this order of directions.
		// Positions that GetPositionType returns as null are skipped.
		DataPos targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 4);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 9);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 8);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 7);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 6);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 5);
		}
		// The next six cells are queued without any fence check.
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopx2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownx2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownx2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopx2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftX2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightX2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
		}
		// The last ten cells each get their own fence value, running from 17 to 26 in the order
		// listed.
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopTopRightTop);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 17);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopTop);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 18);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Topx2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 19);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopTop);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 20);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopTopLeftTop);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 21);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownDownLeftDown);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 22);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownDown);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 23);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Downx2);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 24);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownDown);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 25);
		}
		targetPos = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownDownRightDown);
		if (targetPos != null)
		{
			targetPosList.Add(targetPos);
			CheckDeleteFenceType(targetPos, 26);
		}
		// Same sorting as the other combos, except that non-Rainbow blocks are only collected
		// here. They are flagged in the merge loop below.
		for (int i = 0; i < targetPosList.Count; i++)
		{
			HexaObject aroundBlock = Singleton<CreateManager>.Instance.SelectBlockData(targetPosList[i].x, targetPosList[i].y);
			if (aroundBlock && aroundBlock.hexaObjectAttribute.blockType != BlockType.Rainbow)
			{
				if (!blockList.Contains(aroundBlock))
				{
					checkDeleteColorTile(aroundBlock, block.hexaObjectAttribute.colorType, block1.hexaObjectAttribute.colorType);
					blockList.Add(aroundBlock);
				}
			}
			else
			{
				if (aroundBlock != null && aroundBlock.hexaObjectAttribute.blockType == BlockType.Rainbow && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.Blank && aroundBlock.hexaObjectAttribute.obstacleLayerType != ObstacleLayerType.None && !blockList.Contains(aroundBlock))
				{
					blockList.Add(aroundBlock);
					if (aroundBlock != null)
					{
						aroundBlock.SetDeleteBlock();
					}
				}
				if (aroundBlock == null)
				{
					TileObject tmpTile = Singleton<CreateManager>.Instance.SelectTileData(targetPosList[i].x, targetPosList[i].y);
					CheckTileByNoBlock(tmpTile, block, block1);
				}
			}
		}
		// Flags only blocks that are new to mainMatchList. One already there from another effect
		// is neither duplicated nor flagged again.
		for (int j = 0; j < blockList.Count; j++)
		{
			if (!mainMatchList.Contains(blockList[j]))
			{
				mainMatchList.Add(blockList[j]);
				if (blockList[j] != null)
				{
					blockList[j].SetDeleteBlock();
				}
			}
		}
		allMatched = true;
		// Effect A appears at once on block's cell, and its TNT01 child shows block's sprite.
		Transform createFXA = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_TNT_A);
		createFXA.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, 0f);
		createFXA.Find("TNT01").GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
		Transform createFXB = null;
		AudioManager.PlayEffect(SoundCommon.TNTXTNT_ACTION, false);
		// Effect B is spawned 1.616 seconds later on the same cell and rotated 270 degrees about
		// the X axis. It is stored in the captured createFXB so the later timer can despawn it.
		Observable.Timer(TimeSpan.FromSeconds(1.6160000562667847)).Subscribe(delegate
		{
			createFXB = PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_TNT_B);
			createFXB.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, 0f);
			createFXB.Rotate(new Vector3(270f, 0f, 0f));
		});
		// At 2.276 seconds both effects go back to the pool. Reading createFXB here relies on the
		// 1.616-second timer having already run and assigned it.
		Observable.Timer(TimeSpan.FromSeconds(2.2760000228881836)).Subscribe(delegate
		{
			if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXB))
			{
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXB);
			}
			if (PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(createFXA))
			{
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(createFXA);
			}
		});
		// The returned delay of 1.616 seconds equals the moment effect B is spawned.
		return 1.616f;
	}
}
