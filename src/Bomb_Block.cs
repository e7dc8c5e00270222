/*
 * Bomb block that advances one countdown stage per allowed hit, plays a matching Spine animation
 * for each stage, and on reaching Destroy removes itself and its ring of neighbours. The
 * addTrigger flag lets AddState advance only once until a Swap_End or Making_End event from
 * TimelineManager re-arms it through the subscription made in OnEnable. The Destroy stage reads
 * the block's grid coordinates, looks the block up in CreateManager, and passes it with its
 * non-Rainbow neighbours to DestroyManager.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class Bomb_Block : MonoBehaviour
{
    /// <summary>
    /// Stage order matters, because AddState moves to the next stage by adding 1 to the integer
    /// value and stops at Destroy.
    /// </summary>
    public enum State
    {
        None = 0,
        Step_1,
        Step_2,
        Step_3,
        Step_4,
        Destroy,
    };

    /// <summary>
    /// Public, so a stage set from outside is where the next AddState continues from; from None the
    /// first advance goes to Step_1.
    /// </summary>
    public State currentState;
    /// <summary>
    /// Holds the timeline subscription so it can be disposed on disable or before subscribing
    /// again, which keeps one active handler per enable.
    /// </summary>
    private IDisposable timeLineRx;

    /// <summary>
    /// Gate for AddState: it is cleared when a stage is applied and set again only by
    /// ResetAddTrigger, so one turn causes at most one advance.
    /// </summary>
    public bool addTrigger = true;
    public Spine.Unity.SkeletonAnimation bombAnimation;

    public bool isSelected = false;

    void Awake()
    {

    }

    void OnEnable()
    {
        // Dispose any earlier subscription first so repeated enables don't stack handlers that
        // each reset the trigger.
        if (timeLineRx != null)
        {
            timeLineRx.Dispose();
            timeLineRx = null;
        }
        timeLineRx = Singleton<TimelineManager>.Instance
           .currentEventTypeRxProp
           .Subscribe(x =>
           {
               if (x == TimelineManager.EventType.Swap_End)
               {
                   ResetAddTrigger();
               }
               else if (x == TimelineManager.EventType.Making_End)
               {
                   ResetAddTrigger();
               }
           });
    }

    void OnDisable()
    {
        if (timeLineRx != null)
        {
            timeLineRx.Dispose();
            timeLineRx = null;
        }
    }

    /// <summary>
    /// Re-arms the bomb for the next advance and clears the selection mark; called on both timeline
    /// end events.
    /// </summary>
    public void ResetAddTrigger()
    {
        addTrigger = true;
        isSelected = false;
    }

    public void AddState()
    {
        if (addTrigger)
        {
            addTrigger = false;

            // Step through the enum as an int: Step_4 (4) becomes 5, which is Destroy; Destroy (5)
            // becomes 6, which is clamped back to 5, so the Destroy branch runs again.
            int index = (int)currentState;
            index++;
            if (index > (int)State.Destroy)
            {
                index = (int)State.Destroy;
            }

            currentState = (State)index;

            BombAction();
        }
    }

    /// <summary>
    /// Chooses the animation for the stage just reached; None has no branch, so it plays nothing.
    /// </summary>
    void BombAction()
    {
        isSelected = false;
        if (currentState == State.Step_1)
        {
            bombAnimation.state.SetAnimation(0, "idle01", true);
        }
        else if (currentState == State.Step_2)
        {
            // The intro plays once, then the looping idle is queued on the same track with zero
            // delay so it starts when the intro ends.
            bombAnimation.state.SetAnimation(0, "idle02_start", false);
            bombAnimation.state.AddAnimation(0, "idle02", true, 0);
        }
        else if (currentState == State.Step_3)
        {
            bombAnimation.state.SetAnimation(0, "idle03_start", false);
            bombAnimation.state.AddAnimation(0, "idle03", true, 0);
        }
        else if (currentState == State.Step_4)
        {
            bombAnimation.state.SetAnimation(0, "idle04_start", false);
            bombAnimation.state.AddAnimation(0, "idle04", true, 0);
        }
        else if (currentState == State.Destroy)
        {
            bombAnimation.state.SetAnimation(0, "end", false);

            // The block's grid coordinates come from its HexaObjectAttribute, and its HexaObject
            // record is looked up from CreateManager by those coordinates.
            HexaObjectAttribute attribute = GetComponent<HexaObjectAttribute>();

            DestroyAroundBlock(Singleton<CreateManager>.Instance.SelectBlockData(attribute.x, attribute.y));

            bombAnimation.state.End += delegate {
            };
        }
    }

    /// <summary>
    /// Builds the destruction list from the bomb and its six hex neighbours, checked in the order
    /// Top, RightTop, RightDown, Down, LeftDown, LeftTop. A side is skipped if GetPositionType
    /// returns no position, the cell has no block, or the block is Rainbow. The bomb itself is
    /// added whatever its type. A null bomb leaves the list empty, and that empty list is still
    /// passed on.
    /// </summary>
    void DestroyAroundBlock(HexaObject bomb)
    {
        List<HexaObject> blocks = new List<HexaObject>();

        if (bomb != null)
        {
            blocks.Add(bomb);

            // A null DataPos means there is no cell in that direction, for example at the board's
            // edge.
            DataPos dataPos = Singleton<ObjectUtils>.Instance.GetPositionType(bomb.hexaObjectAttribute.x, bomb.hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
            if (dataPos != null)
            {
                HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(dataPos.x, dataPos.y);
                if (block != null)
                {
                    if (block.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        blocks.Add(block);
                    }
                }
            }

            dataPos = Singleton<ObjectUtils>.Instance.GetPositionType(bomb.hexaObjectAttribute.x, bomb.hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
            if (dataPos != null)
            {
                HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(dataPos.x, dataPos.y);
                if (block != null)
                {
                    if (block.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        blocks.Add(block);
                    }
                }
            }

            dataPos = Singleton<ObjectUtils>.Instance.GetPositionType(bomb.hexaObjectAttribute.x, bomb.hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
            if (dataPos != null)
            {
                HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(dataPos.x, dataPos.y);
                if (block != null)
                {
                    if (block.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        blocks.Add(block);
                    }
                }
            }

            dataPos = Singleton<ObjectUtils>.Instance.GetPositionType(bomb.hexaObjectAttribute.x, bomb.hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
            if (dataPos != null)
            {
                HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(dataPos.x, dataPos.y);
                if (block != null)
                {
                    if (block.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        blocks.Add(block);
                    }
                }
            }

            dataPos = Singleton<ObjectUtils>.Instance.GetPositionType(bomb.hexaObjectAttribute.x, bomb.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
            if (dataPos != null)
            {
                HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(dataPos.x, dataPos.y);
                if (block != null)
                {
                    if (block.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        blocks.Add(block);
                    }
                }
            }
            dataPos = Singleton<ObjectUtils>.Instance.GetPositionType(bomb.hexaObjectAttribute.x, bomb.hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
            if (dataPos != null)
            {
                HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(dataPos.x, dataPos.y);
                if (block != null)
                {
                    if (block.hexaObjectAttribute.blockType != HexaObjectDefine.BlockType.Rainbow)
                    {
                        blocks.Add(block);
                    }
                }
            }
        }

        // Runs even when the list is empty, with null as the second argument.
        Singleton<DestroyManager>.Instance.DestoryBlocks_re(blocks, null);
    }
}
