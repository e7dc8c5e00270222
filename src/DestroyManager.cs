/*
 * Removes blocks from a hex match board and plays the pooled effects that go with each removal.
 * DestoryBlocks_re and its coroutine twin filter a match list into the shared _deleteList. Special
 * blocks in that list go to GetBlockBySpecialBlock, which shows their effect and gathers their
 * reach through the stripe, triangle, star, fly or rainbow helpers. After the effect's delay it
 * calls DestoryBlocks_re again on the hit blocks, so blasts chain. When no effect is pending,
 * DestroyBlock runs on every queued block and the queue is cleared. MatchManager.effectSpecialList
 * counts running effects, and TimelineManager event types mark each phase's start and end.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 블록 파괴와 관련된 객체. 실제 블록 파괴 및 파괴에 들어가는 연출 등을 모두 도맡아 한다.
/// </summary>
public class DestroyManager : Singleton<DestroyManager>
{
    /// <summary>
    /// Turned on during rainbow effects and while special blocks are being expanded. The destroy
    /// passes turn it off once no special effect is counted. Start hides it when the scene begins.
    /// </summary>
    public GameObject BlockBlocker;
    /// <summary>
    /// The special block most recently expanded in a destroy pass. The next pass that actually
    /// destroys blocks scores 20 points per layer-free queued block against it, then sets this back
    /// to null.
    /// </summary>
    private HexaObject specialblock;
    private int finaleDeletCount;
    /// <summary>
    /// Colours already taken by rainbow blocks in the current chain of effects. EffectUFO removes
    /// them from its candidates so chained rainbows pick different colours. The delayed callback in
    /// GetBlockBySpecialBlock empties the list again.
    /// </summary>
    private List<HexaObjectDefine.ColorType> UseColorList = new List<HexaObjectDefine.ColorType>();

    /// <summary>
    /// Blocks queued for destruction across chained passes. Entries are added without duplicates
    /// and stay here while special effects are still counted. They are destroyed and cleared
    /// together once a pass finds effectSpecialList empty.
    /// </summary>
    public List<HexaObject> _deleteList = new List<HexaObject>();
    /// <summary>
    /// Tiles that had at least one fence side opened by CheckDeleteFenceType, each listed once.
    /// DestoryBlocks_re calls SetFenceTile on each after destroying the queued blocks, then empties
    /// the list.
    /// </summary>
    public List<TileObject> _fenceDeleteList = new List<TileObject>();
    /// <summary>
    /// Blocks a Fly must not pick as its target: everything queued in _deleteList when the Fly
    /// fires, plus every earlier Fly target. It is emptied just before each destroy loop, so the
    /// exclusion lasts for one pass.
    /// </summary>
    List<HexaObject> FlyExceptList = new List<HexaObject>();

    /// <summary>
    /// 디폴트 생성자
    /// </summary>
    protected DestroyManager()
    {
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Start()
    {
        // The blocker starts hidden; only the effect and destroy code below turns it on.
        BlockBlocker.SetActive(false);
    }

    /// <summary>
    /// 근접 블록 파괴 연출
    /// </summary>
    /// <param name="block">근접 블록</param>
    public void DeleteBlock_LogicEffect(HexaObject block)
    {
        // Only a block with isAround set passes a hit to its neighbours, and a Lego never does.
        // DestroyBlock calls this for every removable block it destroys. DestoryBlocks_re sets
        // isAround when it is called with isAround true, which GetBlockBySpecialBlock does for
        // rainbow hits.
        if (block.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.Lego && block.hexaObjectAttribute.isAround)
        {
            // Neighbour cells of the destroyed block. A null list means there are no neighbours,
            // and nothing happens.
            List<DataPos> aroundPositions = Singleton<ObjectUtils>.Instance.GetAroundPositionList(
                block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

            if (aroundPositions != null)
            {
                for (int i = 0; i < aroundPositions.Count; i++)
                {
                    // An empty neighbour cell returns null and is skipped.
                    HexaObject delayBlock = Singleton<CreateManager>.Instance.SelectBlockData(aroundPositions[i].x, aroundPositions[i].y);
                    if (delayBlock != null)
                    {
                        // The branches are checked in order and only the first match applies. A
                        // neighbour with a Pack layer therefore loses that layer even if it is
                        // also a Lego, TopSpin or other obstacle. Each neighbour takes at most one
                        // hit per call.
                        if (delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1 ||
                            delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2 ||
                            delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3 ||
                            delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4 ||
                            delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
                        {
                            // Removes one Pack layer; the neighbour itself stays on the board.
                            delayBlock.SetLayerDelete();
                        }
                        else if (delayBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego)
                        {
                            // Lego, TopSpin, Pierrot and Cushion each update their own state
                            // through their component. DestroyBlock makes the same calls when such
                            // a block is hit directly.
                            delayBlock.GetComponent<Lego_Block>().SetState(false);
                        }
                        else if (delayBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            delayBlock.GetComponent<TopSpinBlock>().SetState();
                        }
                        else if (delayBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
                        {
                            delayBlock.GetComponent<PierotBlock>().SetState();
                        }
                        else if (delayBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
                        {
                            delayBlock.GetComponent<Cushion_Block>().SetState();
                        }
                        else if (delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1 ||
                                 delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2 ||
                                 delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3 ||
                                 delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4 ||
                                 delayBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
                        {
                            // Jandi layers are checked only after the obstacle types, so a Jandi
                            // layer on one of those obstacles is not reached.
                            delayBlock.GetComponent<Jandi_Block>().SetState();
                        }
                        else if (delayBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_L ||
                            delayBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_R)
                        {
                            // Both BubbleFish directions share one component call. Neighbours that
                            // match no branch, such as plain colour blocks, are left untouched.
                            delayBlock.GetComponent<BubbleFish_Block>().SetState();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// pocket볼 터질때 상태값 변경
    /// </summary>
    /// <param name="block"></param>
    public void DeleteImmediately(HexaObject block)
    {
        // A pocket ball plays its own removal effect and skips the goal check. Every other block
        // counts toward the level goals.
        if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
        {
            block.GetComponent<Pocket_Block>().DeleteEffectPocketBall();
        }
        else
        {
            Singleton<GoalManager>.Instance.CollectCheck(
                block.hexaObjectAttribute.blockType, block.hexaObjectAttribute.colorType, block.hexaObjectAttribute.obstacleType, block);
        }

        // Updates the tile under the block from the block's own position and flags before the
        // block is reset and despawned.
        CheckTileObject(block);

        // Unlike DestroyBlock, this path ignores layers, isRemoveAble and neighbours: the block is
        // reset and removed at once. ShowDestroyEffectAndDespawnBlock applies the crush effect and
        // quest counters.
        block.InitBlock();
        ShowDestroyEffectAndDespawnBlock(block);
    }

    public void DeleteImmediately1(HexaObject block)
    {
        // A random box is turned into a plain normal block first. ShowDestroyEffectAndDespawnBlock
        // skips the crush effect and colour counters only for RandomBox, so after this change they
        // run as for any coloured block. This path does no goal check and no tile update.
        if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox)
        {
            block.hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.None;
            block.hexaObjectAttribute.blockType= HexaObjectDefine.BlockType.Normal;
        }

        block.InitBlock();
        ShowDestroyEffectAndDespawnBlock(block);
    }


    /// <summary>
    /// 레인보우 연출
    /// </summary>
    /// <param name="UFOBlock">레인보우 블록 타입</param>
    public float EffectUFO(HexaObject UFOBlock, List<HexaObject> blockList)
    {
        // Returns the seconds the caller should wait before the hit blocks are processed, or 0
        // when no colour is left to pick.
        float delay = 0f;
        // The rainbow block is reset before the board is scanned.
        UFOBlock.InitBlock();


        // Distinct colours present on the board, ignoring blocks without a colour.
        List<HexaObjectDefine.ColorType> useColorList = new List<HexaObjectDefine.ColorType>();
        // Rows 0 to maxPositionY inclusive are scanned, but only columns 0 to 4, so this scan
        // treats the board as five columns wide.
        for (int i = 0; i < Singleton<CreateManager>.Instance.maxPositionY + 1; i++)
        {
            for (int k = 0; k < 5; k++)
            {
                HexaObject temp = Singleton<CreateManager>.Instance.SelectBlockData(k, i);
                if (temp != null && temp.hexaObjectAttribute.colorType != HexaObjectDefine.ColorType.None)
                {
                    // IndexOf keeps the list free of duplicates. A colour is added the first time
                    // any block shows it, whether or not that block can be removed.
                    if (useColorList.IndexOf(temp.hexaObjectAttribute.colorType) == -1)
                    {
                        useColorList.Add(temp.hexaObjectAttribute.colorType);
                    }
                }
            }
        }

        // Colours already taken by earlier rainbows in the chain are dropped. Example: the board
        // shows Red, Blue and Green and an earlier rainbow took Red, so the candidates become Blue
        // and Green.
        if (useColorList.Count > 0)
        {
            for (int i = 0; i < UseColorList.Count; i++)
            {
                useColorList.Remove(UseColorList[i]);
            }
        }


        // 더이상 랜덤으로 돌릴 레인보우가 없을 때는 그냥 파괴되고 날라가자!
        if (useColorList.Count == 0)
        {
            // The rainbow is only queued; no effect starts. The 0 return tells
            // GetBlockBySpecialBlock not to count an effect.
            _deleteList.Add(UFOBlock);
            return 0f;
        }


        // Random.Range with int arguments excludes the upper bound, so any index from 0 to Count-1
        // can be chosen.
        HexaObjectDefine.ColorType mainColor = useColorList[UnityEngine.Random.Range(0, useColorList.Count)];
        // Recorded so the next rainbow in the same chain cannot pick this colour again.
        UseColorList.Add(mainColor);

        // Targets are the removable blocks of the chosen colour. Blocks of that colour with
        // isRemoveAble false are left out and stay on the board.
        List<HexaObject> mainMatchList = new List<HexaObject>();
        for (int i = 0; i < Singleton<CreateManager>.Instance.maxPositionY + 1; i++)
        {
            for (int k = 0; k < 5; k++)
            {
                HexaObject temp = Singleton<CreateManager>.Instance.SelectBlockData(k, i);
                if (temp != null)
                {
                    if (temp.hexaObjectAttribute.isRemoveAble && temp.hexaObjectAttribute.colorType == mainColor)
                    {
                        if (mainMatchList.IndexOf(temp) == -1)
                        {
                            mainMatchList.Add(temp);
                        }
                    }
                }
            }
        }

        // The targets are appended to the caller's list. GetBlockBySpecialBlock later marks that
        // list and passes it to the follow-up destroy pass.
        for (int i = 0; i < mainMatchList.Count; i++)
        {
            blockList.Add(mainMatchList[i]);
        }

        // The effect runs as a coroutine alongside the caller. The returned delay is computed here
        // from the target count, not read from the coroutine.
        StartCoroutine(ShowRainbowEffect(UFOBlock, mainMatchList));


        //Lwf재생시간 계산( 딜레이 + 이동하는 딜레이 + 몇번을 반복할지 + 재적용할 block재생시간)  
        delay = 0.03f * mainMatchList.Count + 1.2f;

        // Example: 10 targets return 0.03 × 10 + 1.2 = 1.5 seconds; no targets of the chosen
        // colour still return 1.2.
        return delay;
    }

    /// <summary>
    /// 레인보우 연출
    /// </summary>
    /// <param name="rainbowBlock">레인보우 블록</param>
    /// <param name="mainMatchList">연출에 들어갈 목록</param>
    /// <returns></returns>
    private IEnumerator ShowRainbowEffect(HexaObject rainbowBlock, List<HexaObject> mainMatchList)
    {
        // Line effects are kept so they can all be despawned together once every line has landed.
        List<Transform> lineFXs = new List<Transform>();
        // 레일보우 블럭 삭제 예약
        rainbowBlock.SetDeleteBlock();
        // This coroutine turns the blocker on but never turns it off; the destroy passes do that.
        BlockBlocker.SetActive(true);

        // Effects are spawned from the effect pool and returned to the same pool with Despawn. The
        // IsSpawned checks below keep an effect from being despawned twice.
        Transform actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_ACTION_A);
        actionAFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(
            rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);
        // The action effect sits at the collect position of the rainbow cell and is tilted 270
        // degrees around X.
        actionAFX.Rotate(new Vector3(270f, 0f, 0f));

        // The rainbow block is hidden at once, but it stays on the board until its queued
        // destruction runs.
        rainbowBlock.SetActive(false);

        _deleteList.Add(rainbowBlock);
        // The raise sound is stopped once every line has landed and the boom effect appears.
        AudioManager.PlayEffect(SoundCommon.WILD_RAISER);

        // One line effect per target, launched 0.03 seconds apart. Each flies from the rainbow
        // cell to its target in 0.35 seconds.
        for (int k = 0; k < mainMatchList.Count; k++)
        {
            Transform tempLineFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_LINE);
            tempLineFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(
                rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);

            tempLineFX.DOLocalMove(

                // 타겟으로 삼은 블록에게 이펙트를 날린다. 목적지는 타겟 블록의 좌표값이 된다.  
                Singleton<ObjectUtils>.Instance.GetPosFX(mainMatchList[k].hexaObjectAttribute.x, mainMatchList[k].hexaObjectAttribute.y),

                // 발사할 모션 길이 
                0.35f);
            // A per-iteration copy. The loop variable k is shared by all iterations, so each timer
            // must capture this local to act on its own block.
            HexaObject tmpBlock = mainMatchList[k];

            // 타겟 블록 파괴  
            Observable.Timer(TimeSpan.FromSeconds(0.35f)).Subscribe((_) =>
            {
                // When the line arrives, 0.35 seconds after it was fired, the target is marked for
                // deletion and plays the wild animation.
                tmpBlock.SetDeleteBlock();
                //Lwf재생
                tmpBlock.StartWildAni(true);
            });

            lineFXs.Add(tempLineFX);

            // Gap between launches. Example: 10 targets take 10 × 0.03 = 0.3 seconds to launch.
            yield return new WaitForSeconds(0.03f);
        }

        // Extra wait so the last line has landed before the boom. Example: 10 targets wait 0.3 +
        // 0.5 = 0.8 seconds more, so the boom starts about 1.1 seconds in, inside EffectUFO's
        // 1.5-second estimate.
        yield return new WaitForSeconds(mainMatchList.Count * 0.03f + 0.5f);

        // 레인보우 블록 파괴 연출
        Transform wildBoomFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_WILD_BOOM);
        wildBoomFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(
            rainbowBlock.hexaObjectAttribute.x, rainbowBlock.hexaObjectAttribute.y);

        // Only the depth is overridden; x and y stay at the rainbow cell.
        wildBoomFX.localPosition = new Vector3(wildBoomFX.localPosition.x, wildBoomFX.localPosition.y, -748f);

        AudioManager.StopEffect(SoundCommon.WILD_RAISER);


        // All line effects and the action effect go back to the pool once the boom has spawned.
        for (int k = 0; k < lineFXs.Count; k++)
        {
            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(lineFXs[k]))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(lineFXs[k]);
            }
        }

        if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionAFX))
        {
            PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionAFX);
        }

        // The boom stays for 0.3 seconds and is then despawned with the disappear sound. The whole
        // coroutine runs about 0.06 × count + 0.8 seconds; for 10 targets that is 1.4 seconds.
        yield return new WaitForSeconds(0.3f);

        AudioManager.PlayEffect(SoundCommon.WILD_DISAPPEAR);

        if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(wildBoomFX))
        {
            PoolManager.Pools["PoolManager_GameEffect"].Despawn(wildBoomFX);
        }
    }

    /// <summary>
    /// 특수 블록의 이펙트 출력
    /// </summary>
    /// <param name="block">스트라이프 블록</param>
    /// <param name="effectTargetBlock">이펙트가 출력될 블록</param>
    /// <returns>실행딜레이</returns>
    public float ShowSpecialBlockFX(HexaObject block, HexaObject effectTargetBlock = null)
    {
        // The effect is drawn at the special block's own cell unless another block is given as the
        // effect position. The special block's type still decides which effect plays.
        int targetPosX = block.hexaObjectAttribute.x;
        int targetPosY = block.hexaObjectAttribute.y;

        // effectTargetBlock 블록이 있으면 해당 블록의 위치를 준다.  
        if (effectTargetBlock != null)
        {
            targetPosX = effectTargetBlock.hexaObjectAttribute.x;
            targetPosY = effectTargetBlock.hexaObjectAttribute.y;
        }

        // Stays 0 for block types without a branch here, such as Rainbow, Fly or Normal. For
        // those, the caller gets no wait from this method.
        float delay = 0f;
        // Stripe1 plays the upright rocket effect. SpecialBlock uses index 16 plus the colour
        // value, and the up and down halves use the colour value minus 1. The block's colour must
        // therefore have an enum value of at least 1.
        if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
        {
            // 스트라이팑 세로 
            Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_ROCKET_ACTION);
            createFX.Find("BlockRocet").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.SpecialBlock[16 + (int)block.hexaObjectAttribute.colorType];
            createFX.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
            createFX.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);

            // The block is hidden while the rocket charges. It is shown again at 0.466 seconds,
            // when the shoot sound plays.
            block.SetActive(false);

            AudioManager.PlayEffect(SoundCommon.ROCKET_ACTION);
            Observable.Timer(TimeSpan.FromSeconds(0.466f)).Subscribe((_) =>
            {
                AudioManager.PlayEffect(SoundCommon.ROCKET_SHOOT);
                block.SetActive(true);
            });

            // The effect is returned at 1.583 seconds, after the 1.0-second delay this method
            // returns has already let the caller move on.
            Observable.Timer(TimeSpan.FromSeconds(1.583f)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
                }
            });
            // Every effect branch of this method returns the same 1.0 second.
            delay = 1.0f;
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
        {
            // 스트라이팑 오른쪽 대각선 
            Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_ROCKET_ACTION_RIGHT);
            // Stripe2 runs the same sequence as Stripe1 with the right-diagonal rocket prefab and
            // the same sprite indices.
            createFX.Find("BlockRocet").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.SpecialBlock[16 + (int)block.hexaObjectAttribute.colorType];
            createFX.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
            createFX.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];

            AudioManager.PlayEffect(SoundCommon.ROCKET_ACTION);
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);
            block.SetActive(false);

            Observable.Timer(TimeSpan.FromSeconds(0.466f)).Subscribe((_) =>
            {
                AudioManager.PlayEffect(SoundCommon.ROCKET_SHOOT);
                block.SetActive(true);
            });

            Observable.Timer(TimeSpan.FromSeconds(1.583f)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
                }
            });
            delay = 1.0f;
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
        {
            // 스트라이팑 왼쪽 대각선
            Transform createFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_ROCKET_ACTION_LEFT);
            // Stripe3 runs the same sequence with the left-diagonal rocket prefab.
            createFX.Find("BlockRocet").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.SpecialBlock[16 + (int)block.hexaObjectAttribute.colorType];
            createFX.Find("BlockRocetUp").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.rocketUpImage[(int)block.hexaObjectAttribute.colorType - 1];
            createFX.Find("BlockRocetDown").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.rocketDownImage[(int)block.hexaObjectAttribute.colorType - 1];
            createFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);

            AudioManager.PlayEffect(SoundCommon.ROCKET_ACTION);
            block.SetActive(false);
            Observable.Timer(TimeSpan.FromSeconds(0.466f)).Subscribe((_) =>
            {
                AudioManager.PlayEffect(SoundCommon.ROCKET_SHOOT);
                block.SetActive(true);
            });

            Observable.Timer(TimeSpan.FromSeconds(1.583f)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(createFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(createFX);
                }
            });
            delay = 1.0f;
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle)
        {
            // Triangle uses a colour-specific action prefab, swapped for a shared boom effect
            // after one second.
            Transform actionAFX = null;
            Transform actionBoomFX = null;

            AudioManager.PlayEffect(SoundCommon.TNT_ACTION);
            // Only the seven listed colours have a prefab. The checks are separate ifs, but a
            // block has only one colour, so at most one prefab spawns.
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_RED);
            }
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_ORANGE);
            }
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_YELLOW);
            }
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_GREEN);
            }
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_BLUE);
            }
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_VIOLET);
            }
            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink)
            {
                actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_A_PINK);
            }

            actionAFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);

            // 이펙트 끝나면 파괴되도록
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe((_) =>
            {
                AudioManager.PlayEffect(SoundCommon.TNT_BOMB);
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionAFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionAFX);
                }

                // actionBoomFX is a captured local, so the value assigned inside this callback is
                // the one the 1.5-second cleanup timer later reads.
                actionBoomFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_BOOM);
                actionBoomFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);
                actionBoomFX.Rotate(new Vector3(270f, 0f, 0f));

            });

            // Runs half a second after the boom appears and removes it.
            Observable.Timer(TimeSpan.FromSeconds(0.5f + 1)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionBoomFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionBoomFX);
                }
            });
            delay = 1.0f;
        }

        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
        {
            // Star: every child of the action effect that has a SpriteRenderer gets the block's
            // current sprite, so the effect shows copies of the block.
            Transform actionAFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TURTLE_ACTION_A);
            Transform actionBFX = null;
            Transform tempTurtle = null;

            AudioManager.PlayEffect(SoundCommon.TURTLE_ACTION);
            for (int i = 0; i < actionAFX.childCount; i++)
            {
                tempTurtle = actionAFX.GetChild(i);
                if (tempTurtle != null && tempTurtle.GetComponent<SpriteRenderer>() != null)
                {
                    tempTurtle.GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
                }
            }

            actionAFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);
            // At 0.3 seconds the second stage spawns with the same sprite swap, and the first
            // stage goes back to the pool.
            Observable.Timer(TimeSpan.FromSeconds(0.3f)).Subscribe((_) =>
            {
                AudioManager.PlayEffect(SoundCommon.TURTLE_SHOOT);
                actionBFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_TURTLE_ACTION_B);
                actionBFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(targetPosX, targetPosY);

                for (int i = 0; i < actionBFX.childCount; i++)
                {
                    tempTurtle = actionBFX.GetChild(i);
                    if (tempTurtle != null && tempTurtle.GetComponent<SpriteRenderer>() != null)
                    {
                        tempTurtle.GetComponent<SpriteRenderer>().sprite = block.objImg.sprite;
                    }
                }

                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionAFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionAFX);
                }
            });

            // The second stage is removed at 1 second, when the returned delay also ends.
            Observable.Timer(TimeSpan.FromSeconds(1f)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(actionBFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(actionBFX);
                }
            });
            delay = 1.0f;
        }
        return delay;
    }

    /// <summary>
    /// 근접블록 이펙트 출력
    /// </summary>
    /// <param name="block">근접블록</param>
    /// <param name="target">타겟블록</param>
    /// <returns>실행딜레이</returns>
    public float ShowFlyBlockFX(HexaObject block, HexaObject target)
    {
        // Fly effect: a mover object carries a sprite copy of the block and the action effects, so
        // moving the mover moves all of them together.
        Transform effectMover = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_EFFECT_MOVER);
        Transform dummyBlock = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_DUMMY_BLOCK);
        SpriteRenderer dummyBlockSpriteRenderer = dummyBlock.GetComponent<SpriteRenderer>();
        // The copy takes the idle sprite of the flying block.
        dummyBlockSpriteRenderer.sprite = block.IdleObj.GetComponent<SpriteRenderer>().sprite;
        dummyBlock.SetParent(effectMover, false);
        // The copy sits at a fixed local depth inside the mover, at unit scale.
        dummyBlock.localPosition = new Vector3(0, 0, -400);
        dummyBlock.localScale = new Vector3(1, 1, 1);

        // 블록 2x2  
        Transform action1FX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_BLOCK_2X2_ACTION);
        Transform action2FX = null;
        Transform boomFX = null;
        Transform boomFX1 = null;
        // The target's world position is read now. The jump lands there even if the target moves
        // during the flight.
        Vector3 targetTransformPosition = target.transform.position;

        AudioManager.PlayEffect(SoundCommon.FLY_CREATIVE);

        // Parenting with worldPositionStays false keeps the effect's local layout inside the
        // mover.
        action1FX.SetParent(effectMover, false);
        // Moves the block copy to the end of the mover's child list after the action effect has
        // been added; the tail effect gets the same treatment later.
        dummyBlock.SetAsLastSibling();
        effectMover.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(
            block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

        // At 0.25 seconds the start effect ends, the source cell shows its crush effect, and the
        // copy is launched with a tail effect.
        Observable.Timer(TimeSpan.FromSeconds(0.25)).Subscribe((_) =>
        {
            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(action1FX))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(action1FX);
            }

            // Only the crush effect is shown; the source block itself is not despawned here.
            ShowDestroyEffectOnly(block);

            action2FX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_BLOCK_2X2_ACTION_TAIL);
            action2FX.SetParent(effectMover, false);
            dummyBlock.SetAsLastSibling();
            effectMover.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

            // 블록 회전
            dummyBlock.DOLocalRotate(new Vector3(0, 0, 2160), 3f, RotateMode.LocalAxisAdd);

            AudioManager.PlayEffect(SoundCommon.FLY_SHOOT);
            // The jump takes 0.7 seconds from the 0.25-second launch, so it lands at 0.95 seconds.
            effectMover.DOJump(
                    targetTransformPosition,  // 날라갈 목표 위치
                    0.5f,   // 점프 파워  
                    1,  // 점프 횟수
                    0.7f   // 목표 지점까지의 시간
            );
        });

        // On landing, booms spawn on both the target cell and the source cell. The mover, its tail
        // and the copy then go back to the pool.
        Observable.Timer(TimeSpan.FromSeconds(0.95f)).Subscribe((_) =>
        {
            boomFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_BLOCK_2X2_ACTION_BOOM);
            boomFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(target.hexaObjectAttribute.x, target.hexaObjectAttribute.y);
            boomFX1 = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_BLOCK_2X2_ACTION_BOOM);
            boomFX1.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);

            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(action2FX))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(action2FX);
            }

            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(dummyBlock))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(dummyBlock);
            }

            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(effectMover))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(effectMover);
            }
        });

        // The booms are removed 0.65 seconds after landing.
        Observable.Timer(TimeSpan.FromSeconds(1.6f)).Subscribe((_) =>
        {
            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(boomFX1))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(boomFX1);
            }

            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(boomFX))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(boomFX);
            }
        });
        // Matches the landing time. GetBlockBySpecialBlock marks the target at 0.95 − 0.2 = 0.75
        // seconds, just before the copy arrives.
        return 0.95f;
    }

    /// <summary>
    /// 블록에 파괴 이펙트를 출력
    /// </summary>
    /// <param name="block">블록</param>
    public void ShowDestroyEffectAndDespawnBlock(HexaObject block, bool isEffect = true)
    {
        // Nothing happens unless the block is still spawned in the block pool. Once a call has
        // despawned it, a second call for the same block does nothing.
        if (PoolManager.Pools["PoolManager_GameBlock"].IsSpawned((block.transform)))
        {
            if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
            {
                // Pocket balls notify GameManager before they are removed.
                Singleton<GameManager>.Instance.SetPoketIndex();
            }

            // With isEffect false the block is removed silently: no crush effect, sound or colour
            // quest counter.
            if (isEffect)
            {
                // Random boxes get no crush effect and add to no colour counter. DestroyBlock
                // counts them in their own quest counter.
                if (block.hexaObjectAttribute.obstacleType != HexaObjectDefine.ObstacleType.RandomBox)
                {
                    // Blue's crush effect is the default, used for any colour outside the seven
                    // checked below.
                    string prefab_name = "FX_BlockCrushB";

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red)
                    {
                        // Each colour adds one to its own quest counter for every block destroyed
                        // with the effect enabled.
                        GameGlobalData.quest_red_block_remove++;
                        prefab_name = "FX_BlockCrushR";
                    }

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange)
                    {
                        GameGlobalData.quest_orange_block_remove++;
                        prefab_name = "FX_BlockCrushO";
                    }

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow)
                    {
                        GameGlobalData.quest_yellow_block_remove++;
                        prefab_name = "FX_BlockCrushY";
                    }

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green)
                    {
                        GameGlobalData.quest_green_block_remove++;
                        prefab_name = "FX_BlockCrushG";
                    }

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue)
                    {
                        GameGlobalData.quest_blue_block_remove++;
                        prefab_name = "FX_BlockCrushB";
                    }

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple)
                    {
                        GameGlobalData.quest_purple_block_remove++;
                        prefab_name = "FX_BlockCrushV";
                    }

                    if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink)
                    {
                        GameGlobalData.quest_pink_block_remove++;
                        prefab_name = "FX_BlockCrushP";
                    }

                    AudioManager.PlayEffect(SoundCommon.DESTROY_BLOCK);
                    // The crush effect is placed at the block's cell with a depth argument of 0
                    // and returned to the pool after one second.
                    Transform destroyFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(prefab_name);
                    destroyFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, 0f);
                    Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe((_) =>
                    {
                        if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(destroyFX))
                        {
                            PoolManager.Pools["PoolManager_GameEffect"].Despawn(destroyFX);
                        }
                    });
                }
            }
            // The block goes back to the pool before its board data is removed. The code below
            // reads only attributes the block still holds.
            PoolManager.Pools["PoolManager_GameBlock"].Despawn((block.transform));

            // DestoryBlocks_re sets isChangePogo on the last block of a match list that came with
            // a pogo object. Once that block is gone, its cell becomes a pogo start.
            if (block.hexaObjectAttribute.isChangePogo)
            {
                block.hexaObjectAttribute.isChangePogo = false;
                int curX = block.hexaObjectAttribute.x;
                int curY = block.hexaObjectAttribute.y;
                // The old data is deleted first so the new pogo start can be inserted at the same
                // cell.
                Singleton<CreateManager>.Instance.DeleteBlockData(block);

                Transform pogoobj = PoolManager.Pools["PoolManager_GameBlock"].Spawn("PogoStart");
                pogoobj.localScale = new Vector3(1f, 1f, 1f);
                pogoobj.SetParent(Singleton<CreateManager>.Instance.Blocks, false);
                // The pogo start sits slightly above the cell centre, 0.03 higher on y.
                pogoobj.localPosition = Singleton<ObjectUtils>.Instance.GetPos(curX, curY) + new Vector2(0, 0.03f);

                HexaObject data = pogoobj.GetComponent<HexaObject>();
                data.hexaObjectAttribute.x = curX;
                data.hexaObjectAttribute.y = curY;
                // The pogo start is a colourless blank obstacle. It cannot be swapped, dropped,
                // shuffled or removed, and isAround, isPoint and isSpecialBlock are cleared.
                data.hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
                data.hexaObjectAttribute.blockType = HexaObjectDefine.BlockType.Blank;
                data.hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.PogoStick_Start;
                data.hexaObjectAttribute.modeIndex = 0;
                data.hexaObjectAttribute.isObstacle = true;
                data.hexaObjectAttribute.isAround = false;
                data.hexaObjectAttribute.isPoint = false;
                data.hexaObjectAttribute.isSwapAble = false;
                data.hexaObjectAttribute.isDropAble = false;
                data.hexaObjectAttribute.isShuffleAble = false;
                data.hexaObjectAttribute.isSpecialBlock = false;
                data.hexaObjectAttribute.isRemoveAble = false;
                Singleton<CreateManager>.Instance.InsertBlockData(data, 0);
                // GameManager keeps a reference to the newest pogo start.
                Singleton<GameManager>.Instance.pogoObject = data;
            }
            else
            {
                // Blocks without the pogo flag just have their board data removed.
                Singleton<CreateManager>.Instance.DeleteBlockData(block);
            }
        }
    }

    /// <summary>
    /// TNT블록 파괴 연출
    /// </summary>
    /// <param name="block">TNT블록</param>
    public void ShowTNTDestroyEffectAndDespawnBlock(HexaObject block)
    {
        // TNT version of the despawn. It keeps the same pool guard and pocket-ball notice, but
        // picks its effect from the TNT B prefabs and plays no sound and touches no quest counter.
        if (PoolManager.Pools["PoolManager_GameBlock"].IsSpawned((block.transform)))
        {
            if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
            {
                Singleton<GameManager>.Instance.SetPoketIndex();
            }

            // Any colour outside the seven falls back to the red prefab.
            string prefab_name = string.Empty;

            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_RED;
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_ORANGE;
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_YELLOW;
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_GREEN;
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_BLUE;
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_VIOLET;
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink)
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_PINK;
            }
            else
            {
                prefab_name = Singleton<GameUtils>.Instance.PREFAB_TNT_ACTION_B_RED;
            }

            // The effect goes back to the pool after one second.
            Transform destroyFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(prefab_name);
            destroyFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(destroyFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(destroyFX);
                }
            });
            // The block is despawned and its board data removed, with no goal, tile or neighbour
            // handling.
            PoolManager.Pools["PoolManager_GameBlock"].Despawn((block.transform));
            Singleton<CreateManager>.Instance.DeleteBlockData(block);
        }
    }

    /// <summary>
    /// 컬러 타일 체크 및 컬러 타일 파괴 예약
    /// </summary>
    /// <param name="block">대상블록</param>
    /// <param name="color1"></param>
    private void checkDeleteColorTile(HexaObject block, HexaObjectDefine.ColorType color1)
    {
        // 블록 레이어 상태일 때는 pass
        if (block.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None && block.hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Bubble)
        {
            // A block under any layer other than Bubble keeps its tile's colour.
            return;
        }

        // 블록 상태일 때는 pass
        if ((block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego || block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot 
            || block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin || block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pack))
        {
            // Lego, Pierrot, TopSpin and Pack blocks also keep the tile's colour.
            return;
        }

        // An inactive pocket ball does not clear the colour either.
        if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
        {
            if (!block.GetComponent<Pocket_Block>().isActive)
                return;
        }

        // The tile is only marked here, and only when its colour matches the special block's.
        // Example: a red stripe crossing a red colour tile sets isDeleteColor, while a blue colour
        // tile on the same line is left alone.
        TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
        if (tile != null)
        {
            if (tile.isColorTile)
            {
                if (tile.colorType == color1)
                {
                    tile.isDeleteColor = true;
                }
            }
        }
    }

    /// <summary>
    /// 스타 블록 근처의 블록 얻기
    /// </summary>
    /// <param name="block">스타 블록</param>
    /// <returns>근처 블록 목록</returns>
    private List<HexaObject> GetStarBlock(HexaObject block)
    {
        // matchlist is reused for each direction and cleared after it. bucketList collects every
        // distinct block the star reaches.
        List<DataPos> matchlist = new List<DataPos>();
        List<HexaObject> bucketList = new List<HexaObject>();

        HexaObject tempBlock = null;

        // Type 16 opens every fence side of the star's own cell and the facing side of each
        // neighbour.
        CheckDeleteFenceType(new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y), 16);

        // i takes 0, 2, 4, 6, 8 and 10, cast to PositionType, giving six directions. The pairs 4
        // and 6, 2 and 8, and 0 and 10 use fence types 1, 2 and 3, the same types Stripe1, Stripe2
        // and Stripe3 use for their lines.
        for (int i = 0; i <= 10; i += 2)
        {
            // Positions are appended to matchlist, which is why the list is cleared at the end of
            // each direction.
            Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(block, (ObjectUtils.PositionType)i, ref matchlist);
            for (int k = 0; k < matchlist.Count; k++)
            {
                // Fences are opened for a cell before its block is looked at, so a cell holding a
                // cushion still has its fences opened.
                if (i == 4)
                {
                    CheckDeleteFenceType(matchlist[k], 1);
                }
                else if (i == 6)
                {
                    CheckDeleteFenceType(matchlist[k], 1);
                }
                else if (i == 2)
                {
                    CheckDeleteFenceType(matchlist[k], 2);
                }
                else if (i == 8)
                {
                    CheckDeleteFenceType(matchlist[k], 2);
                }
                else if (i == 10)
                {
                    CheckDeleteFenceType(matchlist[k], 3);
                }
                else if (i == 0)
                {
                    CheckDeleteFenceType(matchlist[k], 3);
                }

                // An occupied cell adds its block; an empty cell may hold a sand tile instead.
                tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[k].x, matchlist[k].y);
                if (tempBlock != null)
                {
                    // A block reached a second time is neither added nor colour-checked again.
                    if (!bucketList.Contains(tempBlock))
                    {
                        // The tile under the block is marked for colour removal if it matches the
                        // star's colour.
                        checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                        bucketList.Add(tempBlock);

                        // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                        if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                            (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                            tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                        {
                            // The break ends only this direction's scan. The cushion is already in
                            // the list, cells past it are not reached, and the remaining
                            // directions still run.
                            break;
                        }
                    }
                }
                else
                {
                    // An empty cell passes the hit to a sand tile, if it holds one.
                    TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[k].x, matchlist[k].y);
                    if (tempTile != null)
                    {
                        if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                            )
                        {
                            // Plain sand levels and the two pogo sand levels are lowered without a
                            // colour.
                            tempTile.SetSandTile();
                        }

                        // Coloured level-1 sand, including the pogo variants, is passed the star's
                        // colour.
                        if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                            )
                        {
                            tempTile.SetSandTile(block.hexaObjectAttribute.colorType);

                        }
                    }
                }
            }
            matchlist.Clear();
        }

        // Returns the blocks the star reached. GetBlockBySpecialBlock then filters and marks them.
        return bucketList;
    }

    /// <summary>
    /// 칸을 나누고 있는 펜스를 삭제한다. 
    /// </summary>
    /// <param name="pos">검출 좌표값</param>
    /// <param name="type">검출 방향 성</param>
    public void CheckDeleteFenceType(DataPos pos, int type)
    {
        //  1 : 세로 파괴줄 
        TileObject selectTile = null;
        // Fence slots 0 to 5 are the six sides of a cell. Clearing a side also clears the
        // neighbour's slot that faces back: 0 pairs with the Top neighbour's 3, 1 with RightTop's
        // 4, 2 with RightDown's 5. Only slots whose fenceType is 1 are opened.
        TileObject selectNear = null;
        // selectNear and selectNear1 hold the neighbour tiles that a type touches; pos1 holds each
        // neighbour's position.
        TileObject selectNear1 = null;
        DataPos pos1 = null;

        // 세로 
        if (type == 1)
        {
            // Type 1, used by Stripe1 and by the Star's matching pair, opens sides 0 and 3 of the
            // cell, side 3 of the Top neighbour and side 0 of the Down neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[0] == 1)
                {
                    selectTile.isFence[0] = false;
                    // Contains keeps each tile in _fenceDeleteList once, even when several of its
                    // sides open.
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                if (selectTile.fenceType[3] == 1)
                {
                    selectTile.isFence[3] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // top 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.Top);
            // A null position means the neighbour is off the board, and that side is skipped.
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[3] == 1)
                    {
                        selectNear.isFence[3] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }

            // down 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.Down);
            if (pos1 != null)
            {
                selectNear1 = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear1 != null)
                {
                    if (selectNear1.fenceType[0] == 1)
                    {
                        selectNear1.isFence[0] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                }
            }
        }
        // 대각선 bottom left to right top
        // 열
        else if (type == 2)
        {
            // Type 2, used by Stripe2, opens sides 1 and 4 of the cell, side 4 of the RightTop
            // neighbour and side 1 of the LeftDown neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // right 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightTop);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[4] == 1)
                    {
                        selectNear.isFence[4] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }

            // left 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftDown);
            if (pos1 != null)
            {
                selectNear1 = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear1 != null)
                {
                    if (selectNear1.fenceType[1] == 1)
                    {
                        selectNear1.isFence[1] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                }
            }
        }
        // 대각선 top left to bottom right
        // 행
        else if (type == 3)
        {
            // Type 3, used by Stripe3, opens sides 2 and 5 of the cell, side 5 of the RightDown
            // neighbour and side 2 of the LeftTop neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // right 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightDown);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[5] == 1)
                    {
                        selectNear.isFence[5] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }

            // left 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftTop);
            if (pos1 != null)
            {
                selectNear1 = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear1 != null)
                {
                    if (selectNear1.fenceType[2] == 1)
                    {
                        selectNear1.isFence[2] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                }
            }
        }
        // 삼각형 세로
        // top
        // 행, 열
        else if (type == 4)
        {
            // Type 4 is used by GetTriangleBlocks for the triangle's Top neighbour. It opens sides
            // 2, 3 and 4 of that cell and all six sides of that cell's Down neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[3] == 1)
                {
                    selectTile.isFence[3] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // down 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.Down);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[0] == 1)
                    {
                        selectNear.isFence[0] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[1] == 1)
                    {
                        selectNear.isFence[1] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[2] == 1)
                    {
                        selectNear.isFence[2] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[3] == 1)
                    {
                        selectNear.isFence[3] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[4] == 1)
                    {
                        selectNear.isFence[4] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[5] == 1)
                    {
                        selectNear.isFence[5] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }
        }
        // 삼각형 bottom left to right top
        // right
        else if (type == 5)
        {
            // Type 5, used for the triangle's RightTop neighbour, opens sides 1 to 5 of the cell
            // and sides 3 and 4 of its own RightTop neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[3] == 1)
                {
                    selectTile.isFence[3] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // right 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightTop);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[3] == 1)
                    {
                        selectNear.isFence[3] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }

                    if (selectNear.fenceType[4] == 1)
                    {
                        selectNear.isFence[4] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }
        }
        // 삼각형 bottom left to right top
        // left
        else if (type == 6)
        {
            // Type 6, used for the triangle's RightDown neighbour, opens sides 0, 1, 2, 4 and 5 of
            // the cell. It also opens sides 0, 3, 4 and 5 of the cell's RightTop neighbour and
            // sides 0 and 5 of its RightDown neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                if (selectTile.fenceType[0] == 1)
                {
                    selectTile.isFence[0] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // right 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightTop);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[0] == 1)
                    {
                        selectNear.isFence[0] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[3] == 1)
                    {
                        selectNear.isFence[3] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[4] == 1)
                    {
                        selectNear.isFence[4] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[5] == 1)
                    {
                        selectNear.isFence[5] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }

            // right 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightDown);
            if (pos1 != null)
            {
                selectNear1 = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear1 != null)
                {
                    if (selectNear1.fenceType[0] == 1)
                    {
                        selectNear1.isFence[0] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                    if (selectNear1.fenceType[5] == 1)
                    {
                        selectNear1.isFence[5] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                }
            }
        }
        // 삼각형 top left to bottom right
        // top
        else if (type == 7)
        {
            // Type 7, used for the triangle's Down neighbour, opens only sides 0, 1 and 5 of the
            // cell and touches no neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[0] == 1)
                {
                    selectTile.isFence[0] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }
        }
        // 삼각형 top right to bottom left
        // bottom
        else if (type == 8)
        {
            // Type 8, used for the triangle's LeftDown neighbour, opens sides 0, 1, 2, 4 and 5 of
            // the cell and sides 0 and 1 of its own LeftDown neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[0] == 1)
                {
                    selectTile.isFence[0] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // down 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftDown);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[0] == 1)
                    {
                        selectNear.isFence[0] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[1] == 1)
                    {
                        selectNear.isFence[1] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }
        }
        // 삼각형 bottom right to top left
        // top
        else if (type == 9)
        {
            // Type 9, used for the triangle's LeftTop neighbour, opens sides 1 to 5 of the cell.
            // It also opens sides 0 to 3 of the cell's LeftDown neighbour and sides 2 and 3 of its
            // LeftTop neighbour.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[3] == 1)
                {
                    selectTile.isFence[3] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }
            }

            // left 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftDown);
            if (pos1 != null)
            {
                selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear != null)
                {
                    if (selectNear.fenceType[0] == 1)
                    {
                        selectNear.isFence[0] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[1] == 1)
                    {
                        selectNear.isFence[1] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[2] == 1)
                    {
                        selectNear.isFence[2] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                    if (selectNear.fenceType[3] == 1)
                    {
                        selectNear.isFence[3] = false;
                        if (!_fenceDeleteList.Contains(selectNear))
                        {
                            _fenceDeleteList.Add(selectNear);
                        }
                    }
                }
            }

            // left 
            pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftTop);
            if (pos1 != null)
            {
                selectNear1 = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                if (selectNear1 != null)
                {
                    if (selectNear1.fenceType[2] == 1)
                    {
                        selectNear1.isFence[2] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                    if (selectNear1.fenceType[3] == 1)
                    {
                        selectNear1.isFence[3] = false;
                        if (!_fenceDeleteList.Contains(selectNear1))
                        {
                            _fenceDeleteList.Add(selectNear1);
                        }
                    }
                }
            }
        }
        // 특수칸
        else if (type == 16)
        {
            // Type 16, used on the Star's and Triangle's own cell, opens all six sides of the cell
            // and the facing side of each of the six neighbours, using the pairing above. Any type
            // value this chain does not handle changes nothing.
            selectTile = Singleton<CreateManager>.Instance.SelectTileData(pos.x, pos.y);
            if (selectTile != null)
            {
                if (selectTile.fenceType[0] == 1)
                {
                    selectTile.isFence[0] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                // 탑각 제거 
                // top
                pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.Top);
                if (pos1 != null)
                {
                    selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                    if (selectNear != null)
                    {
                        if (selectNear.fenceType[3] == 1)
                        {
                            selectNear.isFence[3] = false;
                            if (!_fenceDeleteList.Contains(selectNear))
                            {
                                _fenceDeleteList.Add(selectNear);
                            }
                        }
                    }
                }

                // 라이트탑각 제거
                if (selectTile.fenceType[1] == 1)
                {
                    selectTile.isFence[1] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                // right
                pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightTop);
                if (pos1 != null)
                {
                    selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                    if (selectNear != null)
                    {
                        if (selectNear.fenceType[4] == 1)
                        {
                            selectNear.isFence[4] = false;
                            if (!_fenceDeleteList.Contains(selectNear))
                            {
                                _fenceDeleteList.Add(selectNear);
                            }
                        }
                    }
                }

                // 우레프트각 제거
                if (selectTile.fenceType[2] == 1)
                {
                    selectTile.isFence[2] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                // left
                pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.RightDown);
                if (pos1 != null)
                {
                    selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                    if (selectNear != null)
                    {
                        if (selectNear.fenceType[5] == 1)
                        {
                            selectNear.isFence[5] = false;
                            if (!_fenceDeleteList.Contains(selectNear))
                            {
                                _fenceDeleteList.Add(selectNear);
                            }
                        }
                    }
                }

                // 탑각 제거
                if (selectTile.fenceType[3] == 1)
                {
                    selectTile.isFence[3] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                // down 
                pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.Down);
                if (pos1 != null)
                {
                    selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                    if (selectNear != null)
                    {
                        // 탑각 제거
                        if (selectNear.fenceType[0] == 1)
                        {
                            selectNear.isFence[0] = false;
                            if (!_fenceDeleteList.Contains(selectNear))
                            {
                                _fenceDeleteList.Add(selectNear);
                            }
                        }
                    }
                }

                // 라이트탑각 제거
                if (selectTile.fenceType[4] == 1)
                {
                    selectTile.isFence[4] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                // left 
                pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftDown);
                if (pos1 != null)
                {
                    selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                    if (selectNear != null)
                    {
                        // 라이트탑각 제거
                        if (selectNear.fenceType[1] == 1)
                        {
                            selectNear.isFence[1] = false;
                            if (!_fenceDeleteList.Contains(selectNear))
                            {
                                _fenceDeleteList.Add(selectNear);
                            }
                        }
                    }
                }

                // 우레프트각 제거
                if (selectTile.fenceType[5] == 1)
                {
                    selectTile.isFence[5] = false;
                    if (!_fenceDeleteList.Contains(selectTile))
                    {
                        _fenceDeleteList.Add(selectTile);
                    }
                }

                // left 
                pos1 = Singleton<ObjectUtils>.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.LeftTop);
                if (pos1 != null)
                {
                    selectNear = Singleton<CreateManager>.Instance.SelectTileData(pos1.x, pos1.y);
                    if (selectNear != null)
                    {
                        // 우레프트각 제거
                        if (selectNear.fenceType[2] == 1)
                        {
                            selectNear.isFence[2] = false;
                            if (!_fenceDeleteList.Contains(selectNear))
                            {
                                _fenceDeleteList.Add(selectNear);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 스트라이프 X 영향권 아이템을 모두 가져온다. 
    /// </summary>
    /// <param name="block">스트라이프 X 블록</param>
    /// <returns>영항권 아이템 목록</returns>
    private List<HexaObject> GetStripe1Blocks(HexaObject block)
    {
        // Stripe1's reach is the Top ray with the stripe's own cell appended, then the Down ray.
        // Each loop stops after the first cushion with no layer other than Bubble.
        List<DataPos> matchlist = new List<DataPos>();
        List<HexaObject> bucketList = new List<HexaObject>();
        HexaObject tempBlock = null;

        Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(
            block, ObjectUtils.PositionType.Top, ref matchlist);
        // The own cell comes after the upward cells. If a cushion stops the upward scan first, the
        // own cell is not visited in this loop.
        matchlist.Add(new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y));
        for (int i = 0; i < matchlist.Count; i++)
        {
            tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(
                matchlist[i].x, matchlist[i].y);

            // Fence type 1 is opened for each visited cell, including a cushion's cell.
            CheckDeleteFenceType(matchlist[i], 1);

            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);

                    // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                    if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                        (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                        tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        // Stops only this loop; the Down ray below is still scanned.
                        break;
                    }
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);
                    }
                }
            }

        }

        // matchlist is emptied so the Down positions are scanned on their own.
        matchlist.Clear();
        Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(
            block, ObjectUtils.PositionType.Down, ref matchlist);

        for (int i = 0; i < matchlist.Count; i++)
        {
            CheckDeleteFenceType(matchlist[i], 1);

            // 아이템 찾기
            tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[i].x, matchlist[i].y);
            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);

                    // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                    if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                        (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                        tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        break;
                    }
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);

                    }
                }
            }
        }

        // Returns every distinct block hit. This can include the stripe itself when its own cell
        // was visited; GetBlockBySpecialBlock drops blocks already queued.
        return bucketList;
    }

    /// <summary>
    /// 스트라이프 / 영향권 아이템을 모두 가져온다. 
    /// </summary>
    /// <param name="block">스트라이프 / 블록</param>
    /// <returns>영항권 아이템 목록</returns>
    private List<HexaObject> GetStripe2Blocks(HexaObject block)
    {
        // Stripe2's reach is its own cell, then the LeftDown ray, then the RightTop ray, each
        // stopped by a layer-free cushion.
        List<DataPos> matchlist = new List<DataPos>();
        List<HexaObject> bucketList = new List<HexaObject>();
        HexaObject tempBlock = null;

        // The own cell is added before the ray, so it is always visited even when a cushion stops
        // the LeftDown scan.
        matchlist.Add(new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y));

        Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(
            block, ObjectUtils.PositionType.LeftDown, ref matchlist);

        for (int i = 0; i < matchlist.Count; i++)
        {
            // Fence type 2 is opened for each visited cell on this diagonal.
            CheckDeleteFenceType(matchlist[i], 2);

            tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(
                matchlist[i].x, matchlist[i].y);

            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);

                    // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                    if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                        (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                        tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        break;
                    }
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);

                    }
                }
            }

        }

        // Cleared so the RightTop ray is scanned on its own.
        matchlist.Clear();
        Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(
            block, ObjectUtils.PositionType.RightTop, ref matchlist);

        for (int i = 0; i < matchlist.Count; i++)
        {
            CheckDeleteFenceType(matchlist[i], 2);

            // 아이템 찾기
            tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[i].x, matchlist[i].y);
            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);

                    // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                    if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                        (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                        tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        break;
                    }
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);
                    }
                }
            }

        }
        return bucketList;
    }

    /// <summary>
    /// 스트라이프 X 영향권 아이템을 모두 가져온다. 
    /// </summary>
    /// <param name="block">스트라이프 X 블록</param>
    /// <returns>영향권 아이템 목록</returns>
    private List<HexaObject> GetStripe3Blocks(HexaObject block)
    {
        // Stripe3's reach is the LeftTop ray with the own cell appended, then the RightDown ray,
        // with fence type 3 and the same cushion stop.
        List<DataPos> matchlist = new List<DataPos>();
        List<HexaObject> bucketList = new List<HexaObject>();
        HexaObject tempBlock = null;

        Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(
            block, ObjectUtils.PositionType.LeftTop, ref matchlist);
        // As with Stripe1, the own cell follows the ray and is skipped if a cushion stops the scan
        // first.
        matchlist.Add(new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y));
        for (int i = 0; i < matchlist.Count; i++)
        {

            CheckDeleteFenceType(matchlist[i], 3);

            tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[i].x, matchlist[i].y);
            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);

                    // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                    if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                        (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                        tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        break;
                    }
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);
                    }
                }
            }

        }

        // Cleared so the RightDown ray is scanned on its own.
        matchlist.Clear();
        Singleton<ObjectUtils>.Instance.GetPositionsOfDirection(
            block, ObjectUtils.PositionType.RightDown, ref matchlist);

        for (int i = 0; i < matchlist.Count; i++)
        {
            // 아이템 찾기
            CheckDeleteFenceType(matchlist[i], 3);

            tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[i].x, matchlist[i].y);
            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);

                    // 쿠션이 설치된 경우는 더이상 검출하지 않는다. 
                    if (tempBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion &&
                        (tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                        tempBlock.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        break;
                    }
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                        )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);
                    }
                }
            }

        }

        return bucketList;
    }

    /// <summary>
    /// 삼각형 영향권 아이템을 모두 가져온다. 
    /// </summary>
    /// <param name="block">삼각형 블록</param>
    /// <returns>영향권 아이템 리스트</returns>
    public List<HexaObject> GetTriangleBlocks(HexaObject block)
    {
        // The triangle reaches up to twelve cells: its six neighbours and six cells two steps
        // away. A cushion does not stop it, and its own cell is not among them.
        List<HexaObject> bucketList = new List<HexaObject>();
        List<DataPos> matchlist = new List<DataPos>();

        // The triangle's own cell opens all its fences with type 16.
        CheckDeleteFenceType(new DataPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y), 16);

        DataPos t = null;
        // Each neighbour that exists is added and gets the fence pattern for its side: Top 4,
        // LeftTop 9, LeftDown 8, Down 7, RightDown 6, RightTop 5.
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        if (t != null)
        {
            matchlist.Add(t);
            CheckDeleteFenceType(t, 4);
        }
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        if (t != null)
        {
            matchlist.Add(t);
            CheckDeleteFenceType(t, 9);
        }
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        if (t != null)
        {
            matchlist.Add(t);
            CheckDeleteFenceType(t, 8);
        }
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        if (t != null)
        {
            matchlist.Add(t);
            CheckDeleteFenceType(t, 7);
        }
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        if (t != null)
        {
            matchlist.Add(t);
            CheckDeleteFenceType(t, 6);
        }
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        if (t != null)
        {
            matchlist.Add(t);
            CheckDeleteFenceType(t, 5);
        }
        // The six cells two steps away are added without opening any fences.
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopx2);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownx2);
        if (t != null)
            matchlist.Add(t);


        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownx2);
        if (t != null)
            matchlist.Add(t);


        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopx2);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftX2);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightX2);
        if (t != null)
            matchlist.Add(t);

        // Each block is collected once, with a colour-tile check. Empty cells pass the hit to sand
        // tiles.
        for (int i = 0; i < matchlist.Count; i++)
        {
            HexaObject tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[i].x, matchlist[i].y);
            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    checkDeleteColorTile(tempBlock, block.hexaObjectAttribute.colorType);
                    bucketList.Add(tempBlock);
                }
            }
            else
            {
                TileObject tempTile = Singleton<CreateManager>.Instance.SelectTileData(matchlist[i].x, matchlist[i].y);
                if (tempTile != null)
                {
                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4 ||

                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1 ||
                            tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2
                            )
                    {
                        tempTile.SetSandTile();
                    }

                    if (tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1 ||

                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1 ||
                        tempTile.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1
                        )
                    {
                        tempTile.SetSandTile(block.hexaObjectAttribute.colorType);

                    }
                }
            }


        }
        // Returns only the blocks; fences and tiles were already changed above.
        return bucketList;
    }

    /// <summary>
    /// 삼각형 영향권 아이템만 가지고 온다. 
    /// </summary>
    /// <param name="block">삼각형 블록</param>
    /// <returns>영향권 아이템 리스트</returns>
    public List<HexaObject> GetTriangleOnlyBlocks(HexaObject block)
    {
        // Uses the same twelve positions as GetTriangleBlocks, but only reads the board: no
        // fences, colour tiles or sand are changed.
        List<HexaObject> bucketList = new List<HexaObject>();
        List<DataPos> matchlist = new List<DataPos>();

        DataPos t = null;
        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTopx2);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDownx2);
        if (t != null)
            matchlist.Add(t);


        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDownx2);
        if (t != null)
            matchlist.Add(t);


        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTopx2);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftX2);
        if (t != null)
            matchlist.Add(t);

        t = Singleton<ObjectUtils>.Instance.GetPositionType(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, ObjectUtils.PositionType.RightX2);
        if (t != null)
            matchlist.Add(t);

        // Duplicates are skipped, and empty cells add nothing.
        for (int i = 0; i < matchlist.Count; i++)
        {
            HexaObject tempBlock = Singleton<CreateManager>.Instance.SelectBlockData(matchlist[i].x, matchlist[i].y);
            if (tempBlock != null)
            {
                if (!bucketList.Contains(tempBlock))
                {
                    bucketList.Add(tempBlock);
                }
            }

        }

        return bucketList;
    }

    /// <summary>
    /// Shows only a crush effect at the block's cell, and only while the block is spawned: no
    /// sound, quest counter or despawn. The effect is returned after 0.5 seconds, half as long as
    /// in ShowDestroyEffectAndDespawnBlock.
    /// </summary>
    private void ShowDestroyEffectOnly(HexaObject block)
    {
        if (PoolManager.Pools["PoolManager_GameBlock"].IsSpawned((block.transform)))
        {
            // Blue's effect is the default for colours outside the seven.
            string prefab_name = "FX_BlockCrushB";

            if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red)
            {
                prefab_name = "FX_BlockCrushR";
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange)
            {
                prefab_name = "FX_BlockCrushO";
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow)
            {
                prefab_name = "FX_BlockCrushY";
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green)
            {
                prefab_name = "FX_BlockCrushG";
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue)
            {
                prefab_name = "FX_BlockCrushB";
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple)
            {
                prefab_name = "FX_BlockCrushV";
            }
            else if (block.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink)
            {
                prefab_name = "FX_BlockCrushP";
            }

            Transform destroyFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(prefab_name);
            destroyFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
            Observable.Timer(TimeSpan.FromSeconds(0.5)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(destroyFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(destroyFX);
                }
            });
        }
    }

    /// <summary>
    /// 블록 파괴 후 드롭, 보드를 다시 생성하는 코루틴(무조건 드롭 파트 실행)
    /// </summary>
    /// <param name="matchList">파괴 예정 블록</param>
    /// <param name="specialMatchList">파괴 후 변환되야 할 등록된 특수블록</param>
    /// <param name="isAround">파괴된 블럭을 삭제 예약할지 여부(즉시 파괴는 false)</param>
    public IEnumerator DestoryBlocks_reByRainBow(List<HexaObject> matchList,
                                        List<Data_SpecialMatch> specialMatchList = null, bool isAround = false)
    {
        // Same flow as DestoryBlocks_re, but as a coroutine that waits 0.5 seconds after expanding
        // each special block. Destroy_Start is set before any filtering.
        Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Destroy_Start);

        bool isDeleteSpecialBlock = false;
        // Unlike DestoryBlocks_re, this variant turns the blocker on at the start of every call.
        BlockBlocker.SetActive(true);

        // Nulls are dropped first so the loops below can read attributes without checks.
        matchList.RemoveAll(item => item == null);
        List<HexaObject> dupleList = new List<HexaObject>();
        // Each block is either queued or put in dupleList; dupleList entries are removed from
        // matchList after the loop.
        for (int i = 0; i < matchList.Count; i++)
        {
            // 퐉켓 블록 중 비활성화 상태인 경우는 그냥 넘어간다. 
            if (matchList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                !matchList[i].GetComponent<Pocket_Block>().isActive)
            {
                // An inactive pocket ball with no layer other than Bubble is reset and later
                // dropped from matchList. There is no continue here, so it still reaches the
                // queueing step below, where the later filters skip it.
                if (matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    matchList[i].InitBlock();
                    dupleList.Add(matchList[i]);
                }
            }

            // 포고 스틱 블록이면 걍 넘어간다. 
            if (matchList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_Start ||
                matchList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_End)
            {
                matchList[i].InitBlock();
                dupleList.Add(matchList[i]);
                continue;
            }

            // A block already queued by an earlier pass is dropped from matchList, so it is not
            // expanded a second time.
            if (!_deleteList.Contains(matchList[i]))
            {
                _deleteList.Add(matchList[i]);
            }
            else
            {
                dupleList.Add(matchList[i]);
            }

            // isAround makes DestroyBlock pass this block's hit on to its neighbours through
            // DeleteBlock_LogicEffect.
            if (isAround)
            {
                matchList[i].hexaObjectAttribute.isAround = true;
            }
        }

        // Removal happens after the loop so the indices used inside it stay valid.
        for (int i = 0; i < dupleList.Count; i++)
        {
            matchList.Remove(dupleList[i]);
        }


        // Each removable special block with no layer other than Bubble is expanded.
        // GetBlockBySpecialBlock queues its reach and schedules the follow-up pass, and
        // specialblock ends up holding the last one.
        for (int i = 0; i < matchList.Count; i++)
        {
            // 특수 상태인 블록은 조각이 존재하지 않아야만 제거 가능해짐
            if (matchList[i].hexaObjectAttribute.isSpecialBlock)
            {
                // 조각이 존재하지 않을 때만
                if (matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                    matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    if (matchList[i].hexaObjectAttribute.isRemoveAble)
                    {
                        isDeleteSpecialBlock = true;
                        GetBlockBySpecialBlock(matchList[i]);
                        specialblock = matchList[i];
                        // The 0.5-second wait spaces out successive special blocks. The rest of
                        // this pass resumes only after the last wait.
                        yield return new WaitForSeconds(0.5f);
                    }
                }
            }
        }

        # region 파괴 예정 블럭들 검출 및 리스트 작성 종료
        // 만들어야 할 특수블록 정보가 있다면
        if (specialMatchList != null && specialMatchList.Count > 0)
        {
            // 비우자 
            specialMatchList.RemoveAll(item => item == null);

            // Only the last MakeSpecialBlock call gets the completion callback, so
            // MakingSpecialBlock_End is signalled once for the whole list.
            for (int i = 0; i < specialMatchList.Count; i++)
            {
                if (i == specialMatchList.Count - 1)
                {
                    Singleton<CreateManager>.Instance.MakeSpecialBlock(specialMatchList[i].specialMatchColorType, specialMatchList[i].specialMatchType,
                        specialMatchList[i].sourceBlocks, specialMatchList[i].posX, specialMatchList[i].posY, OnCompleteMakeSpecialBlock);
                }
                else
                {
                    Singleton<CreateManager>.Instance.MakeSpecialBlock(specialMatchList[i].specialMatchColorType, specialMatchList[i].specialMatchType,
                        specialMatchList[i].sourceBlocks, specialMatchList[i].posX, specialMatchList[i].posY, null);
                }
            }
        }

        // 파괴 예정인 블럭 중에서 특수블록이 있으면 강제로 파괴 예약
        if (isDeleteSpecialBlock)
        {
            // 포켓 볼이 비활성화시 파괴시 파괴 리스트에서 삭제한다. 
            _deleteList.RemoveAll(item => item.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                                                                !item.GetComponent<Pocket_Block>().isActive
                                                                && (item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                                                                    item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble));

            // With a special block expanded, inactive layer-free pocket balls are first removed
            // from the queue. Every remaining queued block is then marked but not destroyed; a
            // later pass that finds effectSpecialList empty destroys the whole queue.
            for (int i = 0; i < _deleteList.Count; i++)
            {
                _deleteList[i].SetDeleteBlock();
            }
        }

        // 파괴 이펙트나 다른 명령 진행 중이 아닐 때만 파괴를 허용한다. 
        else
        {
            // If another effect is still counted in effectSpecialList, the queue is kept as it is
            // for a later pass.
            if (Singleton<MatchManager>.Instance.effectSpecialList.Count <= 0)
            {
                // The blocker comes down before the queued blocks are destroyed.
                BlockBlocker.SetActive(false);

                if (specialblock != null)
                {
                    // Example: 12 queued blocks, two of them under a Pack layer, give 20 × 10 =
                    // 200 points credited to the special block.
                    int count = 0;
                    for (int i = 0; i < _deleteList.Count; i++)
                    {
                        if (_deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                                _deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                        {
                            count++;
                        }
                    }
                    Singleton<ScoreManager>.Instance.AddScore(20 * count, specialblock, false);
                    specialblock = null;
                }

                // Fly exclusions from earlier passes are dropped before the queue is processed.
                FlyExceptList.Clear();
                // 실제 실행 순서 
                for (int i = 0; i < _deleteList.Count; i++)
                {
                    // 포켓 볼이 비활성화시 파괴시 파괴 리스트에서 삭제한다. 
                    if (_deleteList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                        !_deleteList[i].GetComponent<Pocket_Block>().isActive &&
                        (_deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                         _deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        // Inactive pocket balls with no layer other than Bubble stay on the board.
                        continue;
                    }

                    DestroyBlock(_deleteList[i]);
                }
                // Emptied after every entry has been handled, so a skipped pocket ball leaves the
                // queue too.
                _deleteList.Clear();
            }
        }

        # endregion Logic

        // In this variant the combo count rises on every call, whichever branch ran.
        Singleton<GameManager>.Instance.ComboCount++;


        // 파괴시간
        Observable.Timer(TimeSpan.FromSeconds(Singleton<PublishSetting>.Instance.deleteSpeed)).Subscribe((_) =>
        {
            // After deleteSpeed seconds, the pass finishes only if no special effect or
            // special-block making is active and no effect is counted. Otherwise Destroy_End is
            // left for a later pass.
            if (Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.SpecialBlockEffect_Start &&
                Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.MakingSpecialBlock_Start &&
                Singleton<MatchManager>.Instance.effectSpecialList.Count <= 0)
            {
                // Combo banners play only during play, at exactly 3, 5, 7 and 9. Only the third
                // combo adds to funComboCount.
                if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY)
                {
                    if (Singleton<GameManager>.Instance.ComboCount == 3)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO3);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo3));
                        GameGlobalData.funComboCount++;
                    }
                    else if (Singleton<GameManager>.Instance.ComboCount == 5)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO5);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo5));
                    }
                    else if (Singleton<GameManager>.Instance.ComboCount == 7)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO7);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo7));
                    }
                    else if (Singleton<GameManager>.Instance.ComboCount == 9)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO9);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo9));
                    }
                }

                // Capped at 9. After the cap, the next increment gives 10, which matches no
                // banner.
                if (Singleton<GameManager>.Instance.ComboCount > 9)
                {
                    Singleton<GameManager>.Instance.ComboCount = 9;
                }

                // InitTile runs, and Destroy_End is set, only when the check above holds.
                Singleton<GameManager>.Instance.InitTile();
                Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Destroy_End);
            }

        });
    }

    /// <summary>
    /// 블록 파괴 후 드롭, 보드를 다시 생성하는 코루틴(무조건 드롭 파트 실행)
    /// </summary>
    /// <param name="matchList">파괴 예정 블록</param>
    /// <param name="specialMatchList">파괴 후 변환되야 할 등록된 특수블록</param>
    /// <param name="isAround">파괴된 블럭을 삭제 예약할지 여부(즉시 파괴는 false)</param>
    public void DestoryBlocks_re(List<HexaObject> matchList,
                                        List<Data_SpecialMatch> specialMatchList = null, bool isAround = false ,HexaObject pogoOBject = null)
    {
        // Main destroy pass. It sets Destroy_Start, filters matchList and queues it into
        // _deleteList, then either expands special blocks or destroys the whole queue.
        Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Destroy_Start);

        bool isDeleteSpecialBlock = false;

        // Nulls are removed before any attribute is read.
        matchList.RemoveAll(item => item == null);


        // With a pogo object, the last block of matchList is flagged to become a pogo start and
        // the pogo object is queued. matchList must then still hold at least one block, or the
        // index is out of range.
        if (pogoOBject != null)
        {
            matchList[matchList.Count - 1].hexaObjectAttribute.isChangePogo = true;

            _deleteList.Add(pogoOBject);
        }


        // Pogo start blocks stay in the list only when a pogo object was given; pogo end blocks
        // are always removed below.
        if (pogoOBject == null)
        {
            // 포고 스틱 블록이면 걍 넘어간다. 
            matchList.RemoveAll(item => item.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_Start);
        }
    
        matchList.RemoveAll(item => item.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_End);


        // 퐉켓 블록 중 비활성화 상태인 경우는 그냥 넘어간다. 
        matchList.RemoveAll(item => item.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                                                            !item.GetComponent<Pocket_Block>().isActive
                                                            && (item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                                                                item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble));

        // Blocks already queued go to dupleList and are removed after the loop, so each block is
        // expanded at most once across chained passes.
        List<HexaObject> dupleList = new List<HexaObject>();
        for (int i = 0; i < matchList.Count; i++)
        {
            // 퐉켓 블록 중 비활성화 상태인 경우는 그냥 넘어간다. 
            if (matchList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                !matchList[i].GetComponent<Pocket_Block>().isActive)
            {
                if (matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    matchList[i].InitBlock();
                    dupleList.Add(matchList[i]);
                }
            }

            if (!_deleteList.Contains(matchList[i]))
            {
                _deleteList.Add(matchList[i]);
            }
            else
            {
                dupleList.Add(matchList[i]);
            }

            // GetBlockBySpecialBlock passes isAround true for rainbow hits, which lets
            // DestroyBlock spread their destruction to neighbours.
            if (isAround)
            {
                matchList[i].hexaObjectAttribute.isAround = true;
            }
        }

        for (int i = 0; i < dupleList.Count; i++)
        {
            matchList.Remove(dupleList[i]);
        }


        // Unlike the coroutine variant, every qualifying special block is expanded in the same
        // frame, without waits; specialblock keeps the last one.
        for (int i = 0; i < matchList.Count; i++)
        {
            // 특수 상태인 블록은 조각이 존재하지 않아야만 제거 가능해짐
            if (matchList[i].hexaObjectAttribute.isSpecialBlock)
            {
                // 조각이 존재하지 않을 때만
                if (matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                    matchList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    if (matchList[i].hexaObjectAttribute.isRemoveAble)
                    {
                        isDeleteSpecialBlock = true;
                        GetBlockBySpecialBlock(matchList[i]);
                        specialblock = matchList[i];
                    }
                }
            }
        }

        # region 파괴 예정 블럭들 검출 및 리스트 작성 종료
        // 만들어야 할 특수블록 정보가 있다면
        if (specialMatchList != null && specialMatchList.Count > 0)
        {
            // 비우자 
            specialMatchList.RemoveAll(item => item == null);

            // Only the last entry receives OnCompleteMakeSpecialBlock.
            for (int i = 0; i < specialMatchList.Count; i++)
            {
                if (i == specialMatchList.Count - 1)
                {
                    Singleton<CreateManager>.Instance.MakeSpecialBlock(specialMatchList[i].specialMatchColorType, specialMatchList[i].specialMatchType,
                        specialMatchList[i].sourceBlocks, specialMatchList[i].posX, specialMatchList[i].posY, OnCompleteMakeSpecialBlock);
                }
                else
                {
                    Singleton<CreateManager>.Instance.MakeSpecialBlock(specialMatchList[i].specialMatchColorType, specialMatchList[i].specialMatchType,
                        specialMatchList[i].sourceBlocks, specialMatchList[i].posX, specialMatchList[i].posY, null);
                }
            }
        }

        // 파괴 예정인 블럭 중에서 특수블록이 있으면 강제로 파괴 예약
        if (isDeleteSpecialBlock)
        {
            // With a special block expanded, the blocker goes up and the whole queue is marked but
            // not destroyed.
            BlockBlocker.SetActive(true);

            // 포켓 볼이 비활성화시 파괴시 파괴 리스트에서 삭제한다. 
            _deleteList.RemoveAll(item => item.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                                                                !item.GetComponent<Pocket_Block>().isActive
                                                                && (item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                                                                    item.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble));

            for (int i = 0; i < _deleteList.Count; i++)
            {
                _deleteList[i].SetDeleteBlock();
            }
            // Returning here skips the Destroy_End timer and the combo increment. The follow-up
            // pass scheduled by GetBlockBySpecialBlock continues the chain.
            return;
        }

        // 파괴 이펙트나 다른 명령 진행 중이 아닐 때만 파괴를 허용한다. 
        else
        {
            // Blocks are destroyed only when no effect is counted; otherwise they stay queued.
            if (Singleton<MatchManager>.Instance.effectSpecialList.Count <= 0)
            {
                BlockBlocker.SetActive(false);

                if (specialblock != null)
                {
                    // Scores 20 points per queued block with no layer other than Bubble, credited
                    // to the last expanded special block.
                    int count = 0;
                    for (int i = 0; i < _deleteList.Count; i++)
                    {
                        if (_deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                                _deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                        {
                            count++;
                        }
                    }
                    Singleton<ScoreManager>.Instance.AddScore(20 * count, specialblock, false);
                    specialblock = null;
                }

                FlyExceptList.Clear();
                // 실제 실행 순서 
                for (int i = 0; i < _deleteList.Count; i++)
                {
                    // 포켓 볼이 비활성화시 파괴시 파괴 리스트에서 삭제한다. 
                    if (_deleteList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                        !_deleteList[i].GetComponent<Pocket_Block>().isActive &&
                        (_deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                         _deleteList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
                    {
                        continue;
                    }


                    // DestroyBlock itself skips null, flagged and already-deleting blocks.
                    DestroyBlock(_deleteList[i]);
                }

                // Fence tiles are refreshed after the blocks are destroyed, then cleared along
                // with the queue.
                for (int i = 0; i < _fenceDeleteList.Count; i++)
                {
                    _fenceDeleteList[i].SetFenceTile();
                }

                _fenceDeleteList.Clear();
                _deleteList.Clear();
                // The combo count rises only when this call actually destroyed blocks.
                Singleton<GameManager>.Instance.ComboCount++;
            }
        }

        # endregion Logic

        // 파괴시간
        IDisposable d = Observable.Timer(TimeSpan.FromSeconds(Singleton<PublishSetting>.Instance.deleteSpeed)).Subscribe((_) =>
        {
            // Same end-of-pass check as the coroutine variant: banners at 3, 5, 7 and 9, a cap at
            // 9, then InitTile and Destroy_End. All of it is skipped while an effect is still
            // active or counted.
            if (Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.SpecialBlockEffect_Start &&
                Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.MakingSpecialBlock_Start &&
                Singleton<MatchManager>.Instance.effectSpecialList.Count <= 0)
            {
                if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY)
                {
                    if (Singleton<GameManager>.Instance.ComboCount == 3)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO3);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo3));
                        GameGlobalData.funComboCount++;
                    }
                    else if (Singleton<GameManager>.Instance.ComboCount == 5)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO5);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo5));
                    }
                    else if (Singleton<GameManager>.Instance.ComboCount == 7)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO7);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo7));
                    }
                    else if (Singleton<GameManager>.Instance.ComboCount == 9)
                    {
                        AudioManager.PlayEffect(SoundCommon.COMBO9);
                        StartCoroutine(ComboEffect(Singleton<GameManager>.Instance.combo9));
                    }
                }

                if (Singleton<GameManager>.Instance.ComboCount > 9)
                {
                    Singleton<GameManager>.Instance.ComboCount = 9;
                }

                Singleton<GameManager>.Instance.InitTile();
                Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Destroy_End);
            }
        });
    }

    /// <summary>
    /// 특수블록 만들기 처리가 끝났을 때 Observable에서 OnCompleted 시점에 호출된다.
    /// </summary>
    private void OnCompleteMakeSpecialBlock()
    {
        // 특수블록 만들기 처리가 끝나면 플래그값을 바꾼다. 
        if (Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.SpecialBlockEffect_Start &&
            Singleton<MatchManager>.Instance.effectSpecialList.Count <= 0)
        {
            // MakingSpecialBlock_End is set only when no special effect is active or counted;
            // otherwise the event type is left unchanged.
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.MakingSpecialBlock_End);
        }
    }

    /// <summary>
    /// Plays a combo banner. It rises from y −1000 to 0 over one second, then moves to y 1000 while
    /// fading out over 0.6 seconds, about 1.6 seconds in all.
    /// </summary>
    private IEnumerator ComboEffect(GameObject comboObj)
    {
        // A banner already showing is left alone, so overlapping combos do not restart it.
        if (!comboObj.activeSelf)
        {
            comboObj.SetActive(true);
            // Alpha is reset to 1 because the previous run faded it to 0.
            comboObj.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            comboObj.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            comboObj.transform.localPosition = new Vector3(0, -1000);
            comboObj.transform.DOLocalMoveY(0, 1f).SetEase(Ease.OutQuart);
            yield return new WaitForSeconds(1f);
            comboObj.transform.DOLocalMoveY(1000, 0.6f).SetEase(Ease.OutQuart);
            comboObj.GetComponent<Image>().DOFade(0, 0.6f);
            yield return new WaitForSeconds(0.6f);
            // Hidden at the end so the next combo can show it again.
            comboObj.SetActive(false);
        }
    }

    /// <summary>
    /// 블록 파괴 처리를 시작한다.
    /// </summary>
    /// <param name="block">블록</param>
    void DestroyBlock(HexaObject block)
    {
        // Handles one queued block. Null, isFlag and isDeleting blocks are skipped without any
        // change.
        if (block == null)
        {
            return;
        }

        if (block.isFlag)
        {
            return;
        }

        if (block.isDeleting)
        {
            return;
        }

        // The block is reset before the code decides what the hit does.
        block.InitBlock();

        // Blocks under a Bubble, Tick or Pack layer lose one layer instead and stay on the board.
        if (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1 ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2 ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1 ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2 ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3 ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4 ||
            block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
        {
            block.SetLayerDelete();
        }
        else
        {
            // Removable blocks go through the full sequence: delete state, goal or pocket
            // handling, tile update, despawn, neighbour hits, then the random-box replacement.
            if (block.hexaObjectAttribute.isRemoveAble)
            {
                block.GotoDelete();

                if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
                {
                    block.GetComponent<Pocket_Block>().DeleteEffectPocketBall();
                }
                else
                {
                    Singleton<GoalManager>.Instance.CollectCheck(
                        block.hexaObjectAttribute.blockType, block.hexaObjectAttribute.colorType, block.hexaObjectAttribute.obstacleType, block);
                }

                // The block's depth is reset to 0 while x and y are kept; the obstacle branches
                // below do the same.
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);

                // The tile is updated from the block's own position and flags before the block is
                // despawned.
                CheckTileObject(block);

                ShowDestroyEffectAndDespawnBlock(block);

                // Neighbour hits use the coordinates the despawned block still holds.
                DeleteBlock_LogicEffect(block);


                // A random box counts toward its own quest and spawns a new block at its cell with
                // the box's colour.
                if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox)
                {
                    GameGlobalData.quest_random_remove++;
                    Singleton<CreateManager>.Instance.CreateRandomBlock(
                        block.hexaObjectAttribute.x, block.hexaObjectAttribute.y, block.hexaObjectAttribute.colorType);
                }
            }

            else if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego)
            {
                // Non-removable obstacles take a state hit through their component and stay on the
                // board.
                block.GetComponent<Lego_Block>().SetState(false);
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);
            }
            else if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
            {
                block.GetComponent<TopSpinBlock>().SetState();
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);
            }
            else if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
            {
                block.GetComponent<Cushion_Block>().SetState();
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);
            }
            else if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
            {
                block.GetComponent<PierotBlock>().SetState();
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);
            }
            else if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_L ||
                block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_R)
            {
                block.GetComponent<BubbleFish_Block>().SetState();
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);
            }
            else if (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_Start)
            {
                // A pogo start is despawned directly and its data removed, with no effect.
                if (PoolManager.Pools["PoolManager_GameBlock"].IsSpawned((block.transform)))
                {
                    PoolManager.Pools["PoolManager_GameBlock"].Despawn((block.transform));
                }
                Singleton<CreateManager>.Instance.DeleteBlockData(block);
            }
            else if (block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1 ||
                    block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2 ||
                    block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3 ||
                    block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4 ||
                    block.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5)
            {
                // Jandi layers are reached only when the block matched none of the obstacle types
                // above.
                block.GetComponent<Jandi_Block>().SetState();
                block.gameObject.transform.localPosition = new Vector3(
                    block.gameObject.transform.localPosition.x, block.gameObject.transform.localPosition.y, 0f);
            }
        }
    }

    /// <summary>
    /// 이동 대상 아이템에 타일이 있을 경우 타일을 갱신한다. 
    /// </summary>
    /// <param name="block">블록</param>
    void CheckTileObject(HexaObject block)
    {
        // special item(회전타일, 쿠션, 팩, 타일 갱신 예외 아이템은 타일을 갱신하지 않는다.) 
        if ((block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) ||
            (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion) ||
            (block.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pack) ||
            (block.isRemoveTile == false))
        {
            // A block with isRemoveTile false skips the tile update once and has the flag set back
            // to true, so its next destruction updates the tile. TopSpin, Cushion and Pack blocks
            // always skip.
            if (!block.isRemoveTile)
            {
                block.isRemoveTile = true;
            }
            return;
        }

        int curX = block.hexaObjectAttribute.x;
        int curY = block.hexaObjectAttribute.y;

        // A missing tile or a Tile_Normal tile is left unchanged.
        TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(curX, curY);
        if (tile != null)
        {
            if (tile.tileObjectAttribute.tileType != TileObjectDefine.TileType.Tile_Normal)
            {
                // A rainbow also marks the tile for colour removal.
                if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                {
                    tile.isDeleteColor = true;
                }

                // The tile receives the block's delete colour and its isDeleteColorTile flag.
                tile.SetSandTile(block.deletColorType, block.isDeleteColorTile);
            }
        }
    }

    /// <summary>
    /// 특수블록이 있을 경우 이전에 진행했던 특수 효과를 가져와서 처리를 계속 이어서 진행한다.
    /// </summary>
    /// <param name="block">대상 블록</param>
    void GetBlockBySpecialBlock(HexaObject block)
    {
        // The returned delay decides when the hit blocks are destroyed. A delay of 0 (a Fly with
        // no target or a Rainbow with no colour left) runs no effect; the follow-up pass then
        // comes after deleteSpeed.
        float delay = 0;
        // Null and normal blocks are not expanded.
        if (block == null || block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
        {
            return;
        }

        List<HexaObject> bucketList = new List<HexaObject>();
        // The special block itself is queued and marked for deletion.
        if (!_deleteList.Contains(block))
        {
            _deleteList.Add(block);
        }
        block.SetDeleteBlock();

        // isFlyEffect delays marking the target until the fly has nearly landed. isUfoDelete makes
        // the follow-up pass spread hits to neighbours.
        bool isFlyEffect = false;
        bool isUfoDelete = false;

        if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
        {
            // An effect is counted only when the rainbow found a colour.
            delay = EffectUFO(block, bucketList);
            isUfoDelete = true;
            if (delay > 0)
            {
                Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
            }
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Fly)
        {
            if (_deleteList.Count > 0)
            {
                // Everything already queued is excluded as a fly target.
                for (int i = 0; i < _deleteList.Count; i++)
                {
                    if (FlyExceptList.Contains(_deleteList[i]) == false)
                    {
                        FlyExceptList.Add(_deleteList[i]);
                    }
                }
            }

            HexaObject targetBlock = null;

            // During the boomerang tutorial, the fly targets the tutorial's fixed cell when a
            // block is there; otherwise it picks a random block as usual.
            if (Singleton<TutorialManager>.Instance.isBoomerang)
            {
                if (Singleton<TutorialManager>.Instance.bmData != null)
                {
                    targetBlock = Singleton<CreateManager>.Instance.SelectBlockData(Singleton<TutorialManager>.Instance.bmData.x, Singleton<TutorialManager>.Instance.bmData.y);
                    if (targetBlock == null)
                    {
                        targetBlock = Singleton<ObjectUtils>.Instance.GetRandomBlockByFly(block, FlyExceptList);
                    }
                }
                else
                {
                    targetBlock = Singleton<ObjectUtils>.Instance.GetRandomBlockByFly(block, FlyExceptList);
                }
            }
            else
            {
                targetBlock = Singleton<ObjectUtils>.Instance.GetRandomBlockByFly(block, FlyExceptList);
            }

            if (targetBlock != null)
            {
                delay = ShowFlyBlockFX(block, targetBlock);
                // The target is excluded from later flies in the same pass, so two flies pick
                // different blocks.
                bucketList.Add(targetBlock);

                if (FlyExceptList.Contains(targetBlock) == false)
                {
                    FlyExceptList.Add(targetBlock);
                }

                isFlyEffect = true;
                // Every started effect adds one entry to effectSpecialList, and its delay timer
                // removes one entry later.
                Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
                Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_Start);
            }
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Triangle)
        {
            // Triangle, Star and the three stripes each play their effect, collect their reach and
            // count one effect. ShowSpecialBlockFX returns 1.0 second for all of them.
            delay = ShowSpecialBlockFX(block);
            bucketList = GetTriangleBlocks(block);
            Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_Start);
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Star)
        {
            delay = ShowSpecialBlockFX(block);
            bucketList = GetStarBlock(block);
            Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_Start);
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe1)
        {
            delay = ShowSpecialBlockFX(block);
            bucketList = GetStripe1Blocks(block);
            Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_Start);
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe2)
        {
            delay = ShowSpecialBlockFX(block);
            bucketList = GetStripe2Blocks(block);
            Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_Start);
        }
        else if (block.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Stripe3)
        {
            delay = ShowSpecialBlockFX(block);
            bucketList = GetStripe3Blocks(block);
            Singleton<MatchManager>.Instance.effectSpecialList.Add(1);
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_Start);
        }

        // 파괴 예약한다.
        bucketList.RemoveAll(item => item == null);

        // Blocks in the reach are marked for deletion, except layer-free rainbows, inactive
        // layer-free pocket balls and pogo blocks.
        for (int i = 0; i < bucketList.Count; i++)
        {
            if (bucketList[i].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow &&
                (bucketList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                 bucketList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
            {
                continue;
            }

            if (bucketList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall &&
                !bucketList[i].GetComponent<Pocket_Block>().isActive &&
                (bucketList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                bucketList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
            {
                continue;
            }

            if (bucketList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_Start ||
                bucketList[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_End)
            {
                continue;
            }

            if (isFlyEffect)
            {
                HexaObject tmpBlock = bucketList[i];
                // A fly's target is marked at 0.95 − 0.2 = 0.75 seconds, before the flying copy
                // lands. The captured local keeps each timer bound to its own block.
                Observable.Timer(TimeSpan.FromSeconds(delay - 0.2f)).Subscribe((_) =>
                {
                    tmpBlock.SetDeleteBlock();
                });
            }
            else
            {
                bucketList[i].SetDeleteBlock();
            }

        }


        // Layer-free rainbows are reset and excluded, so they stay on the board. Blocks already in
        // _deleteList are excluded too, but they are still destroyed when the queue itself is
        // processed.
        List<HexaObject> excludedBlocks = new List<HexaObject>();
        for (int i = 0; i < bucketList.Count; i++)
        {
            if (bucketList[i].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
            {
                if (bucketList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                    bucketList[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    excludedBlocks.Add(bucketList[i]);
                    bucketList[i].InitBlock();
                }
            }

            if (_deleteList.Contains(bucketList[i]))
            {
                excludedBlocks.Add(bucketList[i]);
            }
        }
        if (excludedBlocks.Count > 0)
        {
            for (int i = 0; i < excludedBlocks.Count; i++)
            {
                bucketList.Remove(excludedBlocks[i]);
            }
        }

        # region Logic

        if (delay > 0)
        {
            // 파괴 리스트(삭제 리스트)가 중복되지 않았을 경우에
            Observable.Timer(TimeSpan.FromSeconds(delay)).Subscribe((_) =>
            {
                // UseColorList is cleared when any effect's delay ends, so rainbow colour
                // exclusion lasts until the first chained effect finishes.
                UseColorList.Clear();
                if (Singleton<MatchManager>.Instance.effectSpecialList.Count > 0)
                {
                    // One counted effect is removed. Taking the last entry is enough because every
                    // entry holds the value 1.
                    Singleton<MatchManager>.Instance.effectSpecialList.RemoveAt(Singleton<MatchManager>.Instance.effectSpecialList.Count - 1);
                }

                // Ends the effect phase, then runs the follow-up pass on the remaining reach.
                Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.SpecialBlockEffect_End);

                if (isUfoDelete)
                {
                    // Rainbow hits go through with isAround true, so they also hit their
                    // neighbours.
                    DestoryBlocks_re(bucketList, null, true, null);
                }
                else
                {
                    DestoryBlocks_re(bucketList, null, false, null);
                }

            });
        }
        else
        {
            // The default arguments mean no special matches, no neighbour spread and no pogo
            // object.
            Observable.Timer(TimeSpan.FromSeconds(Singleton<PublishSetting>.Instance.deleteSpeed)).Subscribe((_) => DestoryBlocks_re(bucketList));
        }

        # endregion Logic
    }

    /// <summary>
    /// 특수블록 터질 경우 특수블록과 특수블록에 연관된 아이템의 이펙트를 출력한다.
    /// </summary>
    /// <param name="block">특수블록</param>
    /// <param name="matchTarget">해당블록이 이동할 대상</param>
    /// <returns>실행딜레이</returns>
    public float ShowSpecialEffectMatch(HexaObject block, Transform matchTarget)
    {
        // Returns 0.5 seconds for any non-null block, even one that is no longer spawned and plays
        // nothing; only a null block returns 0.
        float delay = 0.5f;
        if (block == null)
        {
            return 0f;
        }

        if (PoolManager.Pools["PoolManager_GameBlock"].IsSpawned((block.transform)))
        {

            // A sprite copy of the block is carried inside a glow effect from its cell to
            // matchTarget's local position.
            Transform dummyBlock = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_DUMMY_BLOCK);
            Transform glowFX = PoolManager.Pools["PoolManager_GameEffect"].Spawn(Singleton<GameUtils>.Instance.PREFAB_BLOCK_SPECIAL_GLOW);
            SpriteRenderer dummyBlockSpriteRenderer = dummyBlock.GetComponent<SpriteRenderer>();
            dummyBlockSpriteRenderer.sprite = block.objImg.sprite;
            dummyBlock.localScale = new Vector3(1f, 1f, 1f);

            // The copy grows to 1.15 times matchTarget's scale in 0.2 seconds, then returns to
            // unit scale in another 0.2.
            dummyBlock.DOScale(matchTarget.localScale * 1.15f, 0.2f).SetEase(Ease.InCirc).OnComplete(() =>
            {
                dummyBlock.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutCirc);
            });

            dummyBlock.SetParent(glowFX, false);
            dummyBlock.localPosition = new Vector3(0f, 0f, -2);
            glowFX.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y);
            // The move takes 0.5 seconds with a back ease, matching the returned delay.
            glowFX.DOLocalMove(matchTarget.localPosition, 0.5f).SetEase(Ease.InOutBack);

            // Both pooled objects go back to the pool when the move ends.
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe((_) =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(dummyBlock))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(dummyBlock);
                }
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(glowFX))
                {
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(glowFX);
                }
            });
        }

        return delay;
    }
}
