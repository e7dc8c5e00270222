/*
 * Holds sprite and texture references in public fields, reached by other code through the
 * singleton; GameUtils.GetItemIcon and GoodsEarnManager index into its arrays.
 */
using UnityEngine;
using System;

using Object = UnityEngine.Object;

public class ImageManager : Singleton<ImageManager>
{
	public Texture2D textureDefaultPic;

	public Sprite[] NormalBlock;
    public Sprite[] SpecialBlock;
    public Sprite[] PoketBlock;
    public Sprite[] LegoBlock;
    public Sprite[] JackBlock;
    public Sprite[] SpinBlock;
	public Sprite[] BackGroundTile;
    public Sprite[] WarpHole;
    public Sprite[] LobbYBackGroundImage;
    public Sprite[] CrownModeBackGroundImage;
    public Sprite[] GoalUIImage;
    public Sprite[] PogoTile;
    public Sprite[] PogoTileStart;

    public Sprite pogoStart;
    public Sprite pogoEnd;

	public Sprite[] tickImage;
    public Sprite[] packImage;
    /// <summary>
    /// Indexed by (int)Goods.Type in GoodsEarnManager, so element order must match that enum.
    /// </summary>
    public Sprite[] earnItemImage;
    public Sprite[] adRewardImage;
    public Sprite rewardBox;
    public Sprite[] randomBoxImage;
    public Sprite[] cushionBlockImage;
    public Sprite[] rocketUpImage;
    public Sprite[] rocketDownImage;
    public Sprite[] bubbleImage;
    public Sprite defaultPortrait;
    public Sprite[] fenceImage;
    public Sprite[] JandiImage;
    public Sprite BunnyImage;

	/// <summary>
	/// Indexed by GameUtils.GetItemIcon with slots 0 to 12, so it needs at least 13 sprites.
	/// </summary>
	[Header("아이템 아이콘")]
    public Sprite[] ItemIconImage;
    public Sprite[] BubbleFishImage;
    

	protected ImageManager() {}
}
