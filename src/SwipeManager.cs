using UnityEngine;

/// <summary>
/// The in-game swipe: a press on a block and a drag toward one of its six neighbours swaps the
/// two, while the timeline waits for input and no tutorial step or popup holds it.
/// </summary>
public class SwipeManager : Singleton<SwipeManager>
{
    // In the fence slot order of ObjectUtils.ComponentDirectionType.
    static readonly ObjectUtils.PositionType[] directions = { ObjectUtils.PositionType.Top, ObjectUtils.PositionType.RightTop, ObjectUtils.PositionType.RightDown, ObjectUtils.PositionType.Down, ObjectUtils.PositionType.LeftDown, ObjectUtils.PositionType.LeftTop };

    HexaObject pressedBlock;
    Vector2 pressPos;

    protected SwipeManager() { }

    void Update()
    {
        if (!Input.GetMouseButton(0) || TimelineManager.Instance.currentEventTypeRxProp.Value != TimelineManager.EventType.ReadyInput ||
            (GameGlobalData.isTutorial && !TutorialManager.Instance.isSwapAction) || POPUP_DEFINE.POPUP_STATE != POPUP_DEFINE.PopupState.None)
        {
            pressedBlock = null;
            return;
        }

        // Pointer in the board's own space, where blocks sit at ObjectUtils.GetPos of their cell.
        Vector2 pos = CreateManager.Instance.Blocks.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (Input.GetMouseButtonDown(0))
        {
            // A touch ends the shown hint: its looping swipe tween would hold the block in place.
            HintManager.Instance.StopHint();
            pressPos = pos;
            foreach (HexaObject block in GlobalDataManager.Instance.BlockDataList.Values)
            {
                if (block != null && Lifted(block) && Vector2.Distance(ObjectUtils.Instance.GetPos(block.hexaObjectAttribute.x, block.hexaObjectAttribute.y), pos) < GlobalDataManager.Instance.BlockHeight)
                {
                    pressedBlock = block;
                }
            }
            // A booster in use takes the pressed block; the sand shovel waits for the drag.
            if (GameGlobalData.isUseInGameItem && pressedBlock != null)
                GameManager.Instance.UseItemOnBlock(pressedBlock);
            return;
        }

        // The drag must pass half a neighbour step; its direction picks the nearest of the six
        // sides (Top/Down within 30 degrees of vertical).
        Vector2 d = pos - pressPos;
        if (pressedBlock == null || d.magnitude < GlobalDataManager.Instance.BlockHeight)
        {
            return;
        }
        int side = Mathf.Abs(d.y) > 1.732f * Mathf.Abs(d.x) ? (d.y > 0 ? 0 : 3) : (d.x > 0 ? (d.y > 0 ? 1 : 2) : (d.y > 0 ? 5 : 4));
        DataPos next = ObjectUtils.Instance.GetPositionType(pressedBlock.hexaObjectAttribute.x, pressedBlock.hexaObjectAttribute.y, directions[side]);
        HexaObject target = next == null ? null : CreateManager.Instance.SelectBlockData(next.x, next.y);
        if (GameGlobalData.isUseInGameItem)
            GameManager.Instance.UseItemOnBlock(pressedBlock, target);
        else if (target != null && Lifted(target) && pressedBlock.hexaObjectAttribute.isSwapAble && target.hexaObjectAttribute.isSwapAble)
        {
            TimelineManager.Instance.SetEventType(TimelineManager.EventType.Swap_Start);
            MoveManager.Instance.SwapBlock(pressedBlock, target);
        }
        pressedBlock = null;
    }

    // While the tutorial's Blocker is shown, only the blocks its step lifted above it (HexaObject.SetTutorialBlock) take a touch.
    static bool Lifted(HexaObject block)
    {
        return !TutorialManager.Instance.Blocker.activeInHierarchy || block.transform.localPosition.z <= -1100f;
    }
}
