/*
 * Keeps the player's remaining-move counter and its on-screen display, and animates hex blocks
 * during swaps, reverts and drops. SwapBlock works out the swipe direction from grid coordinates
 * and, if a fence separates the two tiles, rejects the swap with a small nudge. Otherwise it
 * records both positions, asks CreateManager to exchange the block data, and tweens the blocks
 * with a swap kind chosen from their attributes. When a tween finishes it sets a TimelineManager
 * event picked by BlockMovePositionType, and every move except a revert registers its cell with
 * MatchManager. RevertSwapBlock undoes the last recorded exchange, and the move-count methods
 * switch to a pulsing five-left display when few moves remain.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared as a Singleton&lt;MoveManager&gt;, so the swipe direction and the last swap's positions
/// persist between calls, and RevertSwapBlock acts on whatever SwapBlock last recorded.
/// </summary>
public class MoveManager : Singleton<MoveManager>
{
    /// <summary>
    /// Selects which TimelineManager event a finished block tween raises; Move and Drop match none
    /// of the branches in the shown handlers, so tweens of those kinds raise no event.
    /// </summary>
    public enum BlockMovePositionType
    {
        Swap,
        Revert,
        Move,
        Drop,
        RainBowSwap,
        SpecialSwap,
        SapSwap
    }

    public DOTweenAnimation anim_BlockMove;
    public GameObject MoveObj;
    /// <summary>
    /// Shown in place of MoveObj once the count is low; tr1 loops a scale tween on it.
    /// </summary>
    public GameObject MoveObj_5LEft;
    public Text MoveCountText;
    public Text MoveCountText_5Left;

    /// <summary>
    /// Remaining moves. MoveCount lowers it and clamps it at 0, and AddMoveShow raises it one step
    /// at a time.
    /// </summary>
    public int moveCount;
    /// <summary>
    /// Looping tween on MoveObj_5LEft, built on first need through TweenManager and afterwards
    /// restarted or paused rather than rebuilt.
    /// </summary>
    public DG.Tweening.Sequence tr1;
    public DG.Tweening.Sequence tr2;

    /// <summary>
    /// Written by SwapBlock before any fence check and read by CheckNoSwap to pick the nudge
    /// offset.
    /// </summary>
    public ObjectUtils.PositionType swipeDirection = ObjectUtils.PositionType.Top;
    public BlockMovePositionType blockMovePositionType = BlockMovePositionType.Move;
    /// <summary>
    /// Grid cells of the last swap that passed the fence checks; RevertSwapBlock uses them and
    /// RevertSwapBlock_Reset sets them to -1 to mark that no swap is pending.
    /// </summary>
    public DataPos lastConvertSrcPos = new DataPos();
    public DataPos lastConvertDstPos = new DataPos();
    /// <summary>
    /// Protected so other classes cannot create the manager with new.
    /// </summary>
    protected MoveManager() { }

    /// <summary>
    /// Shows the current count on the normal display and hides the five-left display; tr1 is not
    /// touched, so a loop started earlier keeps its state.
    /// </summary>
    public void InitMoveCount()
    {
        
        MoveCountText.text = moveCount.ToString();
        MoveObj.SetActive(true);
        MoveObj_5LEft.SetActive(false);
    }

    // 게임 내에서 마지막 단계의 이동횟수 연출
    public void ShowFinaleMoveCount(int cnt)
    {
        // Shows moveCount - cnt + 1 on both texts, so raising cnt by one lowers the shown number
        // by one. For example, with moveCount 5, cnt 1 shows 5 and cnt 3 shows 3.
        MoveCountText.text = (moveCount - cnt + 1).ToString();
        MoveCountText_5Left.text = (moveCount - cnt + 1).ToString();
    }

    /// <summary>
    /// Spends one move: it lowers the counter, raises the global used-move total, handles the zero
    /// and five thresholds, and refreshes both texts.
    /// </summary>
    public void MoveCount()
    {
        moveCount--;
        GameGlobalData.NUMBER_OF_MOVES_USED++;
        
        // The counter is clamped at 0, so extra calls never show a negative number. The loop is
        // paused at normal scale so the five-left display does not freeze mid-pulse.
        if (moveCount <= 0)
        {
            moveCount = 0;

            if (tr1 != null)
            {
                tr1.Pause();
                MoveObj_5LEft.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            }
        }

        // Triggers only on the call that lands exactly on 5 during play, so the display switch and
        // loop start happen once per descent past five.
        if (moveCount == 5 && GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY)
        {
            MoveObj.SetActive(false);
            MoveObj_5LEft.SetActive(true);
            
            if (tr1 != null)
            {
                tr1.Restart();
            }
            else
            {
                
                // The first time, the loop is created with a 0.2 period; later descents reuse it
                // through Restart.
                tr1 = TweenManager.Instance.MoveTextLoop(MoveObj_5LEft.transform, 0.2f);
            }
        }

        // 이동횟수 텍스트 이펙트 (글자 커졌다 작아짐)
        // 게임 종료시 이펙트 꺼지도록
        if (GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY)
        {
            // Pulses the normal display to 1.15 scale and back, 0.2 seconds each way. It is
            // skipped outside GAME_PLAY so no pulse runs after the game ends.
            MoveObj.GetComponent<RectTransform>().DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.2f).OnComplete(()=> {
                MoveObj.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.2f);
            });
        }

        // Both texts are written even though only one display is active, so switching displays
        // later never shows a stale number.
        MoveCountText.text = moveCount.ToString();
        MoveCountText_5Left.text = moveCount.ToString();
    }

    /// <summary>
    /// Resumes play after five bonus moves: it restarts the in-game music (the treasure track on
    /// treasure levels), starts the counting animation and sets the state back to GAME_PLAY.
    /// </summary>
    public void Add5MoveCount()
    {
        if(GameGlobalData.isTreauseLevel)
            AudioManager.PlayBGM(SoundCommon.INGAME_BGM_TREASURE);
        else
            AudioManager.PlayBGM(SoundCommon.INGAME_BGM);

        // StartCoroutine runs AddMoveShow up to its first wait right away, so one move is already
        // added when this returns. The other four follow at 0.35 second intervals while input is
        // already open.
        StartCoroutine(AddMoveShow(5));
        GameGlobalData.INGAME_STATE = GameGlobalData.GAME_PLAY;

        // If CheckRemoveAble fails, the board is shuffled instead of opening input.
        if (SwapAbleManager.Instance.CheckRemoveAble())
        {
            TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
        }
        else
        {
            ShuffleManager.Instance.InitShuffle();
        }
    }

    /// <summary>
    /// Unlike Add5MoveCount, this leaves the music, the game state and the shuffle check alone and
    /// opens input at once.
    /// </summary>
    public void AddMoveCount(int count)
    {
        StartCoroutine(AddMoveShow(count));
        TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
    }

    public void Add3MoveCount()
    {
        StartCoroutine(AddMoveShow(3));
        TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
    }

    /// <summary>
    /// Adds count moves one at a time, each with a plus-move effect from the pool and a text
    /// refresh, then shows the five-left display if the total is still at most five, and finally
    /// returns the effects to the pool. For count 5 it runs 5 × 0.35 + 0.7 = 2.45 seconds.
    /// </summary>
    System.Collections.IEnumerator AddMoveShow(int count)
    {
    

        List<Transform> tmap = new List<Transform>();

        for (int i = 0; i < count; ++i)
        {
            moveCount++;


            Transform spawn = PathologicalGames.PoolManager.Pools["PoolManager_GameUI"].Spawn("FX_ItemPlusMove");
            // Placed at the text's x and y with z fixed at -1001, separate from the board's depth.
            spawn.position = new Vector3(MoveCountText.transform.position.x, MoveCountText.transform.position.y, -1001);
            tmap.Add(spawn); // for Despawn
            

            MoveCountText.text = moveCount.ToString();
            MoveCountText_5Left.text = moveCount.ToString();

            yield return new WaitForSeconds(0.35f);
        }
            
        

        // Checked once after all additions: adding 3 to 1 gives 4, which keeps the five-left
        // display and restarts its loop. If the total is above five, the displays are left as they
        // were.
        if (moveCount <= 5)
        {
            MoveObj.SetActive(false);
            MoveObj_5LEft.SetActive(true);

            if(tr1!= null)
            {
                tr1.Restart();
            }
            else
            {

                tr1 = TweenManager.Instance.MoveTextLoop(MoveObj_5LEft.transform, 0.2f);
            }
        }
        // This wait lets the last spawned effect play before every effect is despawned together.
        yield return new WaitForSeconds(0.7f);
        for (int c = 0; c < tmap.Count; ++c)
        {
            // IsSpawned skips any effect that the pool no longer counts as spawned, so Despawn is
            // called only on active ones.
            if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(tmap[c]))
                PoolManager.Pools["PoolManager_GameUI"].Despawn(tmap[c]);
        }
    }

    /// <summary>
    /// Exchanges the two blocks' data and animates both with SapSwap. There are no fence checks,
    /// and lastConvert positions are not recorded, so RevertSwapBlock does not undo this exchange.
    /// Each of the two tweens sets Sap_End when it finishes.
    /// </summary>
    public void SwapBlockForSap(HexaObject srcHexaObject, HexaObject dstHexaObject)
    {
        CreateManager.Instance.ConvertBlockData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
        BlockMovePosition(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, BlockMovePositionType.SapSwap);
        BlockMovePosition(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y, BlockMovePositionType.SapSwap);
    }

    /// <summary>
    /// Nudges the block 0.1 units toward the attempted direction through MoveBlockFence at speed
    /// 0.05 to show the swap was blocked. The offset comes from the swipeDirection field, which
    /// SwapBlock sets before the call.
    /// </summary>
    void CheckNoSwap(HexaObject block, ObjectUtils.PositionType posType)
    {
        float xDir = 0;
        float yDir = 0;

        float _distance = 0.1f; 
        float _speed = 0.05f;

        // Screen y points up here, so Top nudges by +0.1 even though GetSwipeDirection treats Top
        // as a grid y step of -2.
        if (swipeDirection == ObjectUtils.PositionType.Top)
        {
            xDir = 0;
            yDir = _distance;
        }

        else if (swipeDirection == ObjectUtils.PositionType.LeftTop)
        {
            xDir = -_distance;
            yDir = _distance;
        }

        else if (swipeDirection == ObjectUtils.PositionType.LeftDown)
        {
            xDir = -_distance;
            yDir = -_distance;
        }

        else if (swipeDirection == ObjectUtils.PositionType.Down)
        {
            xDir = 0;
            yDir = -_distance;
        }

        else if (swipeDirection == ObjectUtils.PositionType.RightDown)
        {
            xDir = _distance;
            yDir = -_distance;
        }

        else if (swipeDirection == ObjectUtils.PositionType.RightTop)
        {
            xDir = _distance;
            yDir = _distance;
        }

        TweenManager.Instance.MoveBlockFence(block.transform, xDir, yDir, _speed);
    }

    /// <summary>
    /// Tries a player swap between two blocks. A fence check comes first, then the data exchange,
    /// then an animation whose kind depends on the blocks' types and layers.
    /// </summary>
    public void SwapBlock(HexaObject srcHexaObject, HexaObject dstHexaObject)
    {
        blockMovePositionType = BlockMovePositionType.Move;

        // The src block's row parity decides how the coordinate difference maps to a hex
        // direction; see GetSwipeDirection.
        swipeDirection = GetSwipeDirection(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
        TileObject tileSrc = null;

        // Each direction checks the src tile's fence on the side facing dst and the dst tile's
        // fence on the opposite side, for example Top against DOWN. Either fence blocks the swap.
        if (swipeDirection == ObjectUtils.PositionType.Top)
        {
            tileSrc = CreateManager.Instance.SelectTileData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.TOP] == true)
            {
                // A blocked swap reopens input and returns before the positions are recorded or
                // the data changes, so a later RevertSwapBlock still refers to the previous swap.
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
            tileSrc = CreateManager.Instance.SelectTileData(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.DOWN] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
        }
        else if (swipeDirection == ObjectUtils.PositionType.RightTop)
        {
            tileSrc = CreateManager.Instance.SelectTileData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.RIGHT_TOP] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
            tileSrc = CreateManager.Instance.SelectTileData(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.LEFT_DOWN] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }

        }
        else if (swipeDirection == ObjectUtils.PositionType.RightDown)
        {
            tileSrc = CreateManager.Instance.SelectTileData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.RIGHT_DOWN] == true)
            {

                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
            tileSrc = CreateManager.Instance.SelectTileData(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.LEFT_TOP] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
        }
        else if (swipeDirection == ObjectUtils.PositionType.Down)
        {
            tileSrc = CreateManager.Instance.SelectTileData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.DOWN] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
            tileSrc = CreateManager.Instance.SelectTileData(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.TOP] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
        }
        else if (swipeDirection == ObjectUtils.PositionType.LeftDown)
        {
            tileSrc = CreateManager.Instance.SelectTileData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.LEFT_DOWN] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
            tileSrc = CreateManager.Instance.SelectTileData(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.RIGHT_TOP] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }

        }
        else if (swipeDirection == ObjectUtils.PositionType.LeftTop)
        {
            tileSrc = CreateManager.Instance.SelectTileData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.LEFT_TOP] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }
            tileSrc = CreateManager.Instance.SelectTileData(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);
            if (tileSrc.isFence[(int)ObjectUtils.ComponentDirectionType.RIGHT_DOWN] == true)
            {
                TimelineManager.Instance.SetEventType(TimelineManager.EventType.ReadyInput);
                CheckNoSwap(srcHexaObject, swipeDirection);
                return;
            }

        }

        // Recorded before the exchange so RevertSwapBlock can replay these cells after
        // RevertBlockData.
        lastConvertSrcPos.x = srcHexaObject.hexaObjectAttribute.x;
        lastConvertSrcPos.y = srcHexaObject.hexaObjectAttribute.y;
        lastConvertDstPos.x = dstHexaObject.hexaObjectAttribute.x;
        lastConvertDstPos.y = dstHexaObject.hexaObjectAttribute.y;

        // The data exchange must come before the animations, because BlockMovePosition and
        // BlockReturnPosition look up whichever block SelectBlockData returns at the given cell.
        CreateManager.Instance.ConvertBlockData(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y);

        
        // First rainbow case: a rainbow with no obstacle layer, or a Blank layer, swapped with a
        // Normal block or a PocketBall or RandomBox obstacle, in either order. The src cell's
        // block gets the pulsing move and the dst cell's block the plain return, and both report
        // RainBow_SwapEnd.
        if (
            (srcHexaObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && (srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank) && (dstHexaObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || dstHexaObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall || dstHexaObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox)) ||
            (dstHexaObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && (dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank) && (srcHexaObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal || srcHexaObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall || srcHexaObject.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox))
            )
        {
            BlockMovePosition(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, BlockMovePositionType.RainBowSwap);
            BlockReturnPosition(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y, BlockMovePositionType.RainBowSwap);
        }
        else if (
            // 레인보우 특수블럭 x 펑션, 펑션 x 레인보우 특수블럭
                (srcHexaObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && (srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank) &&
                    (dstHexaObject.hexaObjectAttribute.isSpecialBlock == true && dstHexaObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow && dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)) ||
             (dstHexaObject.hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow && (dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank) &&
                    (srcHexaObject.hexaObjectAttribute.isSpecialBlock == true && srcHexaObject.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow && srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble))
            )
        {
            // Second rainbow case: the partner is a non-rainbow special block in a Bubble layer.
            // The animation and the RainBow_SwapEnd event are the same as in the first case.
            BlockMovePosition(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, BlockMovePositionType.RainBowSwap);
            BlockReturnPosition(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y, BlockMovePositionType.RainBowSwap);
        }
        else
        {
            // Both blocks are special and neither has a layer other than None or Blank.
            if((srcHexaObject.hexaObjectAttribute.isSpecialBlock == true & (srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || srcHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)) &&
                (dstHexaObject.hexaObjectAttribute.isSpecialBlock == true & (dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || dstHexaObject.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)))
            {
                BlockMovePosition(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, BlockMovePositionType.SpecialSwap);
                // The dst block is passed showAnimation false, so only its z shifts by 0.1, and it
                // reports Special_SwapEnd after swapSpeed by timer; the src tween also reports on
                // completion.
                BlockMovePosition(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y, BlockMovePositionType.SpecialSwap, false);
            }
            else
            {
                // Default swap: src moves with a scale pulse, dst returns without one, and each
                // tween sets Swap_End when done.
                BlockMovePosition(srcHexaObject.hexaObjectAttribute.x, srcHexaObject.hexaObjectAttribute.y, BlockMovePositionType.Swap);
                BlockReturnPosition(dstHexaObject.hexaObjectAttribute.x, dstHexaObject.hexaObjectAttribute.y, BlockMovePositionType.Swap);
            }
        }

    }


    /// <summary>
    /// Undoes the last recorded swap when one is pending; otherwise it reports MatchMiss_End at
    /// once so the timeline moves on without animating.
    /// </summary>
    public void RevertSwapBlock()
    {
        if (lastConvertDstPos.x > -1)
        {
            
            CreateManager.Instance.RevertBlockData();
            // Revert type skips AddChangedPosition, so the restored cells are not queued for
            // matching. Each tween sets MatchMiss_End.
            BlockMovePosition(lastConvertSrcPos.x, lastConvertSrcPos.y, BlockMovePositionType.Revert);
            BlockMovePosition(lastConvertDstPos.x, lastConvertDstPos.y, BlockMovePositionType.Revert);
            // Clearing right after the revert starts means a second call finds no pending swap and
            // takes the MatchMiss_End branch.
            RevertSwapBlock_Reset();
        }
        else
        {
            TimelineManager.Instance.SetEventType(TimelineManager.EventType.MatchMiss_End);
        }
    }

    /// <summary>
    /// Writes -1 to all four coordinates, the value RevertSwapBlock checks to see that no swap is
    /// pending.
    /// </summary>
    public void RevertSwapBlock_Reset()
    {
        lastConvertSrcPos.x = -1;
        lastConvertSrcPos.y = -1;
        lastConvertDstPos.x = -1;
        lastConvertDstPos.y = -1;
    }

    /// <summary>
    /// Tweens the block at (posX, posY) to the position of its own attribute coordinates and raises
    /// the event that matches type. Nothing happens if no block is there.
    /// </summary>
    public void BlockMovePosition(int posX, int posY, BlockMovePositionType type, bool showAnimation = true)
    {
        HexaObject src = CreateManager.Instance.SelectBlockData(posX, posY);

        if (null != src)
        {
            // Every type except Revert registers the cell with MatchManager, so the next match
            // pass examines it.
            if (type != BlockMovePositionType.Revert)
            {
                MatchManager.Instance.AddChangedPosition(src.hexaObjectAttribute.x, src.hexaObjectAttribute.y);
            }

            if (showAnimation)
            {
                // The scale goes up to 1.15 in half of swapSpeed and back in the other half, so
                // the pulse ends just as the swapSpeed move ends.
                src.transform.DOScale((Vector3.one * 1.15f), PublishSetting.Instance.swapSpeed * 0.5f).SetEase(Ease.InCirc).OnComplete(() => {
                    src.transform.DOScale((Vector3.one), PublishSetting.Instance.swapSpeed * 0.5f).SetEase(Ease.OutCirc);
                });
                // The target comes from ObjectUtils.GetPos of the block's attribute x and y, which
                // after the data exchange is the cell it now belongs to.
                src.transform.DOLocalMove(ObjectUtils.Instance.GetPos(src.hexaObjectAttribute.x, src.hexaObjectAttribute.y), PublishSetting.Instance.swapSpeed).SetEase(Ease.InOutCirc).OnComplete(() =>
                {
                    if (type == BlockMovePositionType.Swap)
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.Swap_End);
                    } else if (type == BlockMovePositionType.Revert) 
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.MatchMiss_End);
                    } else if (type == BlockMovePositionType.RainBowSwap) 
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.RainBow_SwapEnd);
                    } else if (type == BlockMovePositionType.SpecialSwap) 
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.Special_SwapEnd);
                    } else if (type == BlockMovePositionType.SapSwap)
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.Sap_End);
                    }
                });
            }
            else
            {
                // Without animation the block does not move in x or y; only its local z grows by
                // 0.1.
                src.transform.localPosition = new Vector3(src.transform.localPosition.x, src.transform.localPosition.y, src.transform.localPosition.z + 0.1f);
                // The timer waits the same swapSpeed a tween would take, so events stay in step
                // with the animated block of the same swap.
                Observable.Timer(TimeSpan.FromSeconds(PublishSetting.Instance.swapSpeed)).Subscribe(_ =>
                {
                    if (type == BlockMovePositionType.Swap)
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.Swap_End);
                    }
                    else if (type == BlockMovePositionType.Revert)
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.MatchMiss_End);
                    }
                    else if (type == BlockMovePositionType.RainBowSwap)
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.RainBow_SwapEnd);
                    }
                    else if (type == BlockMovePositionType.SpecialSwap)
                    {
                        TimelineManager.Instance.SetEventType(TimelineManager.EventType.Special_SwapEnd);
                    }
                    else if (type == BlockMovePositionType.SapSwap)
                    {
                        // 스왑 리파인 처리는 각 쪽 스왑 모션에서 다 끝난 상태임.
                    }
                });
            }
        }
    }

    /// <summary>
    /// Moves the block at the cell to its grid position without a scale pulse. It is used for the
    /// second block of a swap and raises the same events as BlockMovePosition.
    /// </summary>
    public void BlockReturnPosition(int posX, int posY, BlockMovePositionType type)
    {
        HexaObject dst = CreateManager.Instance.SelectBlockData(posX, posY);
        if (null != dst)
        {
            if (type != BlockMovePositionType.Revert)
            {
                MatchManager.Instance.AddChangedPosition(dst.hexaObjectAttribute.x, dst.hexaObjectAttribute.y);
            }

            Vector3 _originPos = ObjectUtils.Instance.GetPos(dst.hexaObjectAttribute.x, dst.hexaObjectAttribute.y);
            // The extra 0.1 on z puts the returning block at a different depth from the pulsing
            // one while they cross.
            _originPos.z = _originPos.z + 0.1f;

            dst.transform.DOLocalMove(_originPos, PublishSetting.Instance.swapSpeed).SetEase(Ease.InOutCirc).OnComplete(() => {
                if (type == BlockMovePositionType.Swap)
                {
                    TimelineManager.Instance.SetEventType(TimelineManager.EventType.Swap_End);
                }
                else if (type == BlockMovePositionType.Revert)
                {
                    TimelineManager.Instance.SetEventType(TimelineManager.EventType.MatchMiss_End);
                }
                else if (type == BlockMovePositionType.RainBowSwap)
                {
                    TimelineManager.Instance.SetEventType(TimelineManager.EventType.RainBow_SwapEnd);
                } else if (type == BlockMovePositionType.SpecialSwap)
                {
                    TimelineManager.Instance.SetEventType(TimelineManager.EventType.Special_SwapEnd);
                } else if (type == BlockMovePositionType.SapSwap)
                {
                    // 스왑 리파인 처리는 각 쪽 스왑 모션에서 다 끝난 상태임.
                }
            });
        }
    }

    /// <summary>
    /// Tween used for drops and similar moves: it runs at dropSpeed with the caller's ease and
    /// calls onComplete when done. Unlike the swap methods it raises no timeline event and ignores
    /// type.
    /// </summary>
    public void BlockMovePostion(int posX, int posY, BlockMovePositionType type, Ease easeType, Action onComplete)
    {
        HexaObject dst = CreateManager.Instance.SelectBlockData(posX, posY);
        if (null != dst)
        {
            // The cell is registered for matching whatever the type, including Revert.
            MatchManager.Instance.AddChangedPosition(dst.hexaObjectAttribute.x, dst.hexaObjectAttribute.y);

            // The Vector2 target becomes a Vector3 with z 0 when passed to DOLocalMove, so the
            // block ends at local z 0.
            Vector2 _pos = ObjectUtils.Instance.GetPos(dst.hexaObjectAttribute.x, dst.hexaObjectAttribute.y);
            // 이동 도착 여부는 dst 오브젝트로 확정한다.
            dst.transform.DOLocalMove(_pos, PublishSetting.Instance.dropSpeed).SetEase(easeType).OnComplete(() =>
            {
                // A null onComplete is allowed and is skipped.
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }
    }

    /// <summary>
    /// Maps a one-cell hex step from src to dst onto a direction. A step of two rows in y is
    /// straight Top or Down, and a one-row step is a diagonal whose x offset depends on the src
    /// row's parity. Any other difference falls back to Top.
    /// </summary>
    ObjectUtils.PositionType GetSwipeDirection(int srcPosX, int srcPosY, int dstPosX, int dstPosY)
    {
        int xDir = dstPosX - srcPosX;
        int yDir = dstPosY - srcPosY;

        ObjectUtils.PositionType posType = ObjectUtils.PositionType.Top;

        // Example for an even row: src (3,4) to dst (2,3) gives xDir -1 and yDir -1, which is
        // LeftTop. Moving to (3,3) instead gives 0 and -1, which is RightTop.
        if (srcPosY % 2 == 0)
        {
            if (xDir == 0 && yDir == -2)
            {
                posType = ObjectUtils.PositionType.Top;
            }
            else if (xDir == 0 && yDir == 2)
            {
                posType = ObjectUtils.PositionType.Down;
            }
            else if (xDir == -1 && yDir == -1)
            {
                posType = ObjectUtils.PositionType.LeftTop;
            }
            else if (xDir == -1 && yDir == 1)
            {
                posType = ObjectUtils.PositionType.LeftDown;
            }
            else if (xDir == 0 && yDir == -1)
            {
                posType = ObjectUtils.PositionType.RightTop;
            }
            else if (xDir == 0 && yDir == 1)
            {
                posType = ObjectUtils.PositionType.RightDown;
            }
        }
        else
        {
            // Example for an odd row: src (3,5) to dst (4,4) gives xDir 1 and yDir -1, which is
            // RightTop. Moving to (3,4) gives 0 and -1, which is LeftTop.
            if (xDir == 0 && yDir == -2)
            {
                posType = ObjectUtils.PositionType.Top;
            }
            else if (xDir == 0 && yDir == 2)
            {
                posType = ObjectUtils.PositionType.Down;
            }
            else if (xDir == 0 && yDir == -1)
            {
                posType = ObjectUtils.PositionType.LeftTop;
            }
            else if (xDir == 0 && yDir == 1)
            {
                posType = ObjectUtils.PositionType.LeftDown;
            }
            else if (xDir == 1 && yDir == -1)
            {
                posType = ObjectUtils.PositionType.RightTop;
            }
            else if (xDir == 1 && yDir == 1)
            {
                posType = ObjectUtils.PositionType.RightDown;
            }
        }

        // A non-adjacent pair also returns Top, so SwapBlock then runs the Top fence checks for
        // it.
        return posType;
    }




}
