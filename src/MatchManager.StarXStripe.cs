/*
 * Resolves a stripe block swapped with another block: it clears cells along six directions from
 * the moved block's cell, plus six more cells around the stripe block, plays a pooled rocket
 * effect, and merges everything hit into the caller's match list. Hits are gathered first in a
 * local list so each object is handled once, then copied into mainMatchList and flagged for
 * deletion. The method writes the shared delay and allMatched fields and returns the delay, which
 * matches the time before the effect is despawned.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UniRx;
using UnityEngine;

public partial class MatchManager : Singleton<MatchManager> {

	/// <summary>
	/// Returns how many seconds the caller should wait. mainMatchList is extended in place, and
	/// objects already in it are neither added again nor flagged again here.
	/// </summary>
	private float GetStarXStripeBlock(HexaObject stripeBlock, HexaObject movedBlock,ref List<HexaObject> mainMatchList) {
		delay = 0;
		List<DataPos> datas = new List<DataPos>();
		List<HexaObject> arrayData = new List<HexaObject>();
		// The input blocker is switched on and both source blocks are hidden before scanning;
		// nothing in this method turns them back on.
		Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(true);
		stripeBlock.SetActive(false);
		movedBlock.SetActive(false);
		HexaObject nextObj = null;
		// i takes 0, 2, 4, 6, 8 and 10, so six even PositionType values are scanned.
		// GetPositionsOfDirection fills datas with Normal-type cells, and datas is cleared after
		// each pass so the list is reused for every direction.
		for (int i = 0 ; i <= 10 ; i += 2) {
			Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(movedBlock, (ObjectUtils.PositionType)i, ref datas,
				HexaObjectDefine.BlockType.Normal);
			for (int j = 0 ; j < datas.Count ; j++) {
				// The direction picks the fence code: 4 and 6 use 1, 2 and 8 use 2, 0 and 10 use
				// 3. The fence check runs for every cell before the block lookup, so empty cells
				// get it too.
				if (i == 4) {
					CheckDeleteFenceType(datas[j], 1);
				} else if (i == 6) {
					CheckDeleteFenceType(datas[j], 1);
				} else if (i == 2) {
					CheckDeleteFenceType(datas[j], 2);
				} else if (i == 8) {
					CheckDeleteFenceType(datas[j], 2);
				} else if (i == 10) {
					CheckDeleteFenceType(datas[j], 3);
				} else if (i == 0) {
					CheckDeleteFenceType(datas[j], 3);
				}

				nextObj = Singleton<CreateManager>.Instance.SelectBlockData(datas[j].x, datas[j].y);
				// Non-rainbow blocks are collected once each, and checkDeleteColorTile receives
				// both the stripe colour and the moved block's colour.
				if (nextObj != null
				    && nextObj.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow) {
					if (!arrayData.Contains(nextObj)) {
						checkDeleteColorTile(nextObj,
							stripeBlock.hexaObjectAttribute.colorType,
							movedBlock.hexaObjectAttribute.colorType);
						arrayData.Add(nextObj);

						// A newly collected cushion whose layer is None or Blank ends this
						// direction, because break leaves the j loop and cells beyond it are not
						// hit. A cushion that was already collected does not stop the scan.
						if (nextObj.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion
						    && (nextObj.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None
						        || nextObj.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)) {
							break;
						}
					}
				} else {
					// A rainbow block is taken only when it carries an obstacle layer other than
					// Blank or None, and it is flagged for deletion at once. A plain rainbow block
					// is left alone.
					if (nextObj != null
					    && nextObj.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
					    && nextObj.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank
					    && nextObj.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
					    && !arrayData.Contains(nextObj)) {
						arrayData.Add(nextObj);
						if (nextObj != null) {
							nextObj.SetDeleteBlock();
						}
					}

					// An empty cell passes its tile to CheckTileByNoBlock along with both source
					// blocks.
					if (nextObj == null) {
						TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(datas[j].x, datas[j].y);
						CheckTileByNoBlock(tile, stripeBlock, movedBlock);
					}
				}
			}

			datas.Clear();
		}

		// The six extra cells are offsets from the stripe block's position, not the moved block's.
		// Each gets its own fence code, from 15 down to 10. It is queued in datas, which is empty
		// after the last clear, only if a block sits there.
		DataPos _start = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x,
			stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopTop);
		if (_start != null) {
			CheckDeleteFenceType(_start, 15);
			HexaObject _obj = Singleton<CreateManager>.Instance.SelectBlockData(_start.x, _start.y);
			if (_obj != null) {
				datas.Add(_start);
			}
		}

		_start = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x,
			stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftX2);
		if (_start != null) {
			CheckDeleteFenceType(_start, 14);
			HexaObject _obj = Singleton<CreateManager>.Instance.SelectBlockData(_start.x, _start.y);
			if (_obj != null) {
				datas.Add(_start);
			}
		}

		_start = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x,
			stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownDown);
		if (_start != null) {
			CheckDeleteFenceType(_start, 13);
			HexaObject _obj = Singleton<CreateManager>.Instance.SelectBlockData(_start.x, _start.y);
			if (_obj != null) {
				datas.Add(_start);
			}
		}

		_start = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x,
			stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownDown);
		if (_start != null) {
			CheckDeleteFenceType(_start, 12);
			HexaObject _obj = Singleton<CreateManager>.Instance.SelectBlockData(_start.x, _start.y);
			if (_obj != null) {
				datas.Add(_start);
			}
		}

		_start = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x,
			stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightX2);
		if (_start != null) {
			CheckDeleteFenceType(_start, 11);
			HexaObject _obj = Singleton<CreateManager>.Instance.SelectBlockData(_start.x, _start.y);
			if (_obj != null) {
				datas.Add(_start);
			}
		}

		_start = Singleton<ObjectUtils>.Instance.GetPositionType(stripeBlock.hexaObjectAttribute.x,
			stripeBlock.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopTop);
		if (_start != null) {
			CheckDeleteFenceType(_start, 10);
			HexaObject _obj = Singleton<CreateManager>.Instance.SelectBlockData(_start.x, _start.y);
			if (_obj != null) {
				datas.Add(_start);
			}
		}

		// The effect prefab is chosen by stripe type Stripe1, Stripe2 or Stripe3, from the pool
		// named below.
		Transform myEffect = null;
		if (stripeBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1) {
			myEffect =
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"]
					.Spawn(Singleton<GameUtils>.Instance.PREFAB_ROCKLET_TURTLEACTion);
		}

		if (stripeBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2) {
			myEffect =
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"]
					.Spawn(Singleton<GameUtils>.Instance.PREFAB_ROCKLET_TURTLEACTionR);
		}

		if (stripeBlock.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3) {
			myEffect =
				PoolManager.Pools["PoolManager_DoubleSpecailEffet"]
					.Spawn(Singleton<GameUtils>.Instance.PREFAB_ROCKLET_TURTLEACTionL);
		}

		// rocet01 and all six TurtleB children show the moved block's image, while rocet02 shows
		// the stripe block's.
		myEffect.Find("rocet01").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		myEffect.Find("rocet02").GetComponent<SpriteRenderer>().sprite = stripeBlock.objImg.sprite;

		myEffect.Find("TurtleB01").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		myEffect.Find("TurtleB02").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		myEffect.Find("TurtleB03").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		myEffect.Find("TurtleB04").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		myEffect.Find("TurtleB05").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;
		myEffect.Find("TurtleB06").GetComponent<SpriteRenderer>().sprite = movedBlock.objImg.sprite;

		// The effect is placed at the moved block's cell.
		myEffect.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(movedBlock.hexaObjectAttribute.x,
			movedBlock.hexaObjectAttribute.y, 0f);
		AudioManager.PlayEffect(SoundCommon.TURTLEXROCKET_ACTION, false);
		Observable.Timer(TimeSpan.FromSeconds(1.667f)).Subscribe((_ => {
		}));
		// After 2.667 s the effect is despawned, but only if the pool still lists it as spawned.
		Observable.Timer(TimeSpan.FromSeconds(2.667f)).Subscribe((_ => {
			if (PathologicalGames.PoolManager.Pools["PoolManager_DoubleSpecailEffet"].IsSpawned(myEffect)) {
				PathologicalGames.PoolManager.Pools["PoolManager_DoubleSpecailEffet"].Despawn(myEffect);
			}
		}));
		// The extra cells are handled like the direction scan, except that a cushion does not stop
		// anything here.
		for (int k = 0 ; k < datas.Count ; k++) {
			nextObj = Singleton<CreateManager>.Instance.SelectBlockData(datas[k].x, datas[k].y);
			if (nextObj != null
			    && nextObj.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow) {
				if (!arrayData.Contains(nextObj)) {
					checkDeleteColorTile(nextObj,
						stripeBlock.hexaObjectAttribute.colorType,
						movedBlock.hexaObjectAttribute.colorType);
					arrayData.Add(nextObj);
				}
			} else {
				if (nextObj != null
				    && nextObj.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow
				    && nextObj.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank
				    && nextObj.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
				    && !arrayData.Contains(nextObj)) {
					arrayData.Add(nextObj);
					if (nextObj != null) {
						nextObj.SetDeleteBlock();
					}
				}

				if (nextObj == null) {
					TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(datas[k].x, datas[k].y);
					CheckTileByNoBlock(tile, stripeBlock, movedBlock);
				}
			}
		}

		// Only objects not yet in mainMatchList are added and flagged with SetDeleteBlock. A
		// rainbow block flagged earlier is flagged a second time here when it is new to the list.
		for (int l = 0 ; l < arrayData.Count ; l++) {
			if (!mainMatchList.Contains(arrayData[l])) {
				mainMatchList.Add(arrayData[l]);
				if (arrayData[l] != null) {
					arrayData[l].SetDeleteBlock();
				}
			}
		}

		// The delay equals the despawn timer, so the caller waits until the effect is gone.
		delay = 2.667f;
		allMatched = true;
		return delay;
	}
}
