using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Banner shown while a booster is aimed at the board (UIManager.UseItem). Close cancels the
/// booster: the board leaves targeting mode and the booster can be pressed again.
/// </summary>
public class ItemUsePopup : Singleton<ItemUsePopup> {
    public GameObject Switch;
    public Image itemImage;

    private int currentItem;

    protected ItemUsePopup() { }

    /// <summary>
    /// idx is the booster id (2, 3, 4, 5 or 15).
    /// </summary>
    public void ShowPopup(int idx)
    {
        currentItem = idx;
        itemImage.sprite = GameUtils.GetItemIcon(idx);
        Switch.SetActive(true);
    }

    public void Close()
    {
        if (!Switch.activeSelf)
            return;

        AudioManager.PlayEffect(SoundCommon.BUTTON_CLOSE_CLICK);
        Switch.SetActive(false);

        Singleton<GameManager>.Instance.SetItemUse(false, currentItem);

        // Undoes what UseItem set for this booster. No turn was spent, so the bunny move is not
        // skipped either.
        if (currentItem == 2)
            Singleton<GlobalDataManager>.Instance.isPunchGunButton = false;
        else if (currentItem == 3)
            Singleton<GlobalDataManager>.Instance.isSapButton = false;
        else if (currentItem == 4)
            Singleton<GlobalDataManager>.Instance.isDartButton = false;
        else if (currentItem == 5)
            Singleton<GlobalDataManager>.Instance.isNetButton = false;
        else if (currentItem == 15)
            Singleton<GlobalDataManager>.Instance.isScssorsButton = false;

        GameGlobalData.isUseInGameItem = false;
        GameGlobalData.isCheckItemTurn = false;
    }
}
