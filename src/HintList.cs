/*
 * Collects the blocks that make up one suggested move and plays or clears their hint animation. A
 * caller fills hintAbleList through setHintAbleBlock and sets moveBlock, targetBlock,
 * swipeDirection and color, then calls ShowHintMotion. That call pulses the blocks, can mark them
 * and their tiles for a tutorial, and loops a nudge along the swipe direction. StopHintMotion
 * undoes all of this and clears the looping sequence kept in tr1.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class HintList {
    
    /// <summary>
    /// Blocks that pulse for the hint; it may or may not already hold moveBlock and targetBlock.
    /// </summary>
    public List<HexaObject> hintAbleList;
    public HexaObject moveBlock;
    public HexaObject targetBlock;
    public ObjectUtils.PositionType swipeDirection;
    public bool isFly;
    public bool isRocket;
    public bool isTNT;
    public bool isUFO;
    public bool isTurtle;
    public bool isSpecialSpcial;

    /// <summary>
    /// Color of the match the hint forms; None until set. In the larger-match branch, a swapped
    /// block of this color is nudged instead of pulsed.
    /// </summary>
    public HexaObjectDefine.ColorType color;

    public HintList () {
        hintAbleList = new List<HexaObject>();
        color = HexaObjectDefine.ColorType.None;
    }

    public void setHintAbleBlock (HexaObject block)
    {
        hintAbleList.Add (block);
    }

    /// <summary>
    /// tr1 holds the looping nudge so repeat shows restart it rather than build another;
    /// StopHintMotion pauses it and sets it to null.
    /// </summary>
    private Sequence tr1, tr2;

    public void ShowHintMotion (bool isForce) {
 

        bool hasExtraBlocks = false;

        // With more than two blocks, moveBlock and targetBlock must both be set. They are pulled
        // out so only the others pulse here, each swapped block pulses only if its color differs
        // from the match color, and then both are appended, so the list ends with targetBlock then
        // moveBlock.
        if (hintAbleList.Count > 2)
        {
            hasExtraBlocks = true;

            if (hintAbleList.Contains(moveBlock))
                hintAbleList.Remove(moveBlock);

            if (hintAbleList.Contains(targetBlock))
                hintAbleList.Remove(targetBlock);

            for (int i = 0; i < hintAbleList.Count; i++)
            {
                hintAbleList[i].ShowHintMotion();
            }

            if (moveBlock.hexaObjectAttribute.colorType != color)
                moveBlock.ShowHintMotion();
            else
                moveBlock.StopHintMotion();

            if (targetBlock.hexaObjectAttribute.colorType != color)
                targetBlock.ShowHintMotion();
            else
                targetBlock.StopHintMotion();

            hintAbleList.Add(targetBlock);
            hintAbleList.Add(moveBlock);
        }
        else
        {
            for (int i = 0; i < hintAbleList.Count; i++)
            {
                hintAbleList[i].ShowHintMotion();
            }
        }


        // Forced hints raise the input blocker and mark each block and the tile found at its grid
        // x and y, skipping missing tiles; the swapped blocks are marked again in case they were
        // not listed.
        if (isForce)
        {
            Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(true);

            for (int i = 0; i < hintAbleList.Count; i++)
            {
                hintAbleList[i].SetTutorialBlock();
                TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(hintAbleList[i].hexaObjectAttribute.x, hintAbleList[i].hexaObjectAttribute.y);
                if (tile != null)
                    tile.SetTutorialTile();

                
            }

            if(moveBlock != null) {
                moveBlock.SetTutorialBlock();
                TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(moveBlock.hexaObjectAttribute.x, moveBlock.hexaObjectAttribute.y);
                if (tile != null)
                    tile.SetTutorialTile();
            }

            if(targetBlock != null) {
                targetBlock.SetTutorialBlock();
                TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(targetBlock.hexaObjectAttribute.x, targetBlock.hexaObjectAttribute.y);
                if (tile != null)
                    tile.SetTutorialTile();
            }
        }

        // Diagonals move 0.1 on both axes, e.g. LeftTop gives dx -0.1, dy 0.1; an unlisted
        // direction leaves both zero.
        float dx = 0f, dy = 0f;

        float swipeSize = 0.1f;
        float forceSize = 0.5f;

        if (swipeDirection == ObjectUtils.PositionType.Top) {
            dx = 0;
            dy = swipeSize;
        } else if (swipeDirection == ObjectUtils.PositionType.LeftTop) {
            dx = -swipeSize;
            dy = swipeSize;
        } else if (swipeDirection == ObjectUtils.PositionType.LeftDown) {
            dx = -swipeSize;
            dy = -swipeSize;
        } else if (swipeDirection == ObjectUtils.PositionType.Down) {
            dx = 0;
            dy = -swipeSize;
        } else if (swipeDirection == ObjectUtils.PositionType.RightDown) {
            dx = swipeSize;
            dy = -swipeSize;
        } else if (swipeDirection == ObjectUtils.PositionType.RightTop) {
            dx = swipeSize;
            dy = swipeSize;
        }

        // In the larger-match branch a swapped block of the match color is nudged, the target with
        // the offset reversed (LeftTop gives 0.1, -0.1). Both go through tr1, so an existing
        // sequence is restarted instead of built for a second block. Otherwise only moveBlock is
        // nudged.
        if (hasExtraBlocks)
        {
            if(moveBlock.hexaObjectAttribute.colorType == color)
            {
                if(tr1 != null) {
                    tr1.Restart(true);
                } else {
                    tr1 = TweenManager.Instance.MoveLoop(moveBlock.transform, dx, dy, forceSize);
                }
            }


            if(targetBlock.hexaObjectAttribute.colorType == color)
            {
                if(tr1 != null) {
                    tr1.Restart(true);
                } else {
                    tr1 = TweenManager.Instance.MoveLoop(targetBlock.transform, -dx, -dy, forceSize);
                }
            }
        }
        else
        {
            if(tr1 != null) {
                tr1.Restart(true);
            } else {
                tr1 = TweenManager.Instance.MoveLoop(moveBlock.transform, dx, dy, forceSize);
            }
        }
    }

    /// <summary>
    /// Pauses the nudge only if it is playing, then drops it so the next show builds a new one.
    /// Every listed block and both swapped blocks stop pulsing and have their own and their tile's
    /// tutorial marking reset.
    /// </summary>
    public void StopHintMotion () {
        
        if (tr1 != null && tr1.IsPlaying())
        {
            tr1.Pause();
        }
        tr1 = null;

        for (int i = 0; i < hintAbleList.Count; i++)
        {
            hintAbleList[i].StopHintMotion();
            hintAbleList[i].SetTutorialBlockInit();

            TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(hintAbleList[i].hexaObjectAttribute.x, hintAbleList[i].hexaObjectAttribute.y);
            if(tile != null)
                tile.initTutorialTile();
        }

        if(targetBlock != null)
        {
            targetBlock.StopHintMotion();
            targetBlock.SetTutorialBlockInit();
            TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(targetBlock.hexaObjectAttribute.x, targetBlock.hexaObjectAttribute.y);
            if (tile != null)
                tile.initTutorialTile();
        }

        if(moveBlock != null)
        {
            moveBlock.StopHintMotion();
            moveBlock.SetTutorialBlockInit();
            TileObject tile = Singleton<CreateManager>.Instance.SelectTileData(moveBlock.hexaObjectAttribute.x, moveBlock.hexaObjectAttribute.y);
            if (tile != null)
                tile.initTutorialTile();
        }
    }
}
