using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game booster shop for one booster, chosen by CurrentItem (booster id 2, 3, 4, 5 or 15)
/// before ShowPopup. It is opened when a booster with zero count is pressed.
/// </summary>
public class ItemShopPopup : PopupSingleton<ItemShopPopup> {
    public GameObject Switch;
    public GameObject Main;

    public bool isTween = false;

    public int CurrentItem;

    public Image itemImage;

    // World positions of the booster slots in the bottom bar, set by UIManager.InitPositions.
    public Vector3 punchGunPos;
    public Vector3 sandShovelPos;
    public Vector3 crossDartPos;
    public Vector3 netGunPos;
    public Vector3 scissorsGunPos;

    protected ItemShopPopup() { }

    void InitPopup()
    {
        itemImage.sprite = GameUtils.GetItemIcon(CurrentItem);
    }

    public void ShowPopup()
    {
        if (isTween)
            return;

        GameUtils.ShowPopupBlocker(true);
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.POPUP_INGAMEITEMSHOP;
        InitPopup();

        isTween = true;
        Switch.SetActive(true);
        GetComponent<PopupTween>().ShowPopup(TweenComp);
    }

    void TweenComp()
    {
        isTween = false;
    }

    public void Close()
    {
        if (isTween)
            return;

        isTween = true;
        GetComponent<PopupTween>().ClosePopup(OnCloseTweenComplete);
    }

    void OnCloseTweenComplete()
    {
        isTween = false;
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;
        Switch.SetActive(false);

        // The blocker stays up if another popup is queued, such as the coin shop.
        if (POPUP_DEFINE.IsEmpty())
        {
            GameUtils.ShowPopupBlocker(false);
        }
    }
}
