/*
 * A Unity component for one six-sided board tile: it draws the tile and tracks its per-side fences
 * and sand layers. SetTile runs first: it rebuilds the sprite, the pogo, paper and colour flags,
 * the six-slot fence arrays and any warp hole from tileObjectAttribute. During play, SetFenceTile
 * and SetSandTile each remove one piece of that state. They also rewrite
 * tileObjectAttribute.tileType, spawn pooled effects that are despawned after 0.9 seconds, and
 * report to the score and goal singletons. The remaining methods toggle hint objects and shift the
 * tile or its fence layer along z for tutorial, item and delete display modes, with a paired
 * method that restores each shift.
 */
using System;
using UnityEngine;
using PathologicalGames;
using UniRx;
using DG.Tweening;

public class TileObject : MonoBehaviour
{
    /// <summary>
    /// The six sides of a tile in the order of isFence and fenceType.
    /// </summary>
    public enum Direction {
        Top,
        RightTop,
        RightBottom,
        Bottom,
        LeftBottom,
        LeftTop
    }

    /// <summary>
    /// Source of tileType, topLayerType, tileIndex, x and y for this tile. SetSandTile rewrites its
    /// tileType as layers come off, so the attribute holds the tile's current state rather than the
    /// one it started the level with.
    /// </summary>
    public TileObjectAttribute tileObjectAttribute;

    /// <summary>
    /// Its SpriteRenderer holds the tile's base sprite. SetTile, SetPogoStartTile and SetSandTile
    /// swap that sprite.
    /// </summary>
    public GameObject IdleObj;
    /// <summary>
    /// Parent for the pooled warp hole spawned by SetTile, which deactivates this object when the
    /// tile has no top layer.
    /// </summary>
    public GameObject TopLayerObj;

    /// <summary>
    /// Hidden by SetTile and InitTile, and shown or hidden by HintObjectSetActive, which also sets
    /// each entry of HintObjs.
    /// </summary>
    public GameObject HintObject;

    /// <summary>
    /// Hidden by SetTile and InitTile; no method in this class activates it.
    /// </summary>
    public GameObject SpecialEffectObj;

    /// <summary>
    /// Sprite put on IdleObj when pogo sand, plain or coloured, loses its last layer.
    /// </summary>
    public Sprite tempPogoImage;

    /// <summary>
    /// True for the fourteen coloured sand types, plain and pogo; SetSandTile clears it together
    /// with colorType when such a tile is cleared.
    /// </summary>
    public bool isColorTile;

    /// <summary>
    /// True for every sand type, whether plain, coloured or pogo. SetSandTile clears it only when
    /// the last layer goes.
    /// </summary>
    public bool isPaperTile;

    public HexaObjectDefine.ColorType colorType = HexaObjectDefine.ColorType.None;

    /// <summary>
    /// Set for Pogo_Tile and every pogo sand type, but not for Pogo_Tile_Start or Pogo_Tile_End.
    /// SetSandTile leaves it set when pogo sand is cleared.
    /// </summary>
    public bool isPogoTile;

    /// <summary>
    /// When true, SetSandTile clears coloured sand whatever blockColor is passed. SetTile resets it
    /// to false, and no method in this class sets it to true.
    /// </summary>
    public bool isDeleteColor;

    /// <summary>
    /// Indexed in step with the isLineOpen array passed to HintObjectSetActive.
    /// </summary>
    public GameObject[] HintObjs;

    /// <summary>
    /// One fence visual per side in Direction order. SetTile and SetFenceTile index it from 0 to 5.
    /// </summary>
    public GameObject[] fenceObjs;

    /// <summary>
    /// Moved along z by SetDeleteTile and InittDeleteTile, which reset its x and y to 0 as well.
    /// </summary>
    public GameObject FenceObject;

    /// <summary>
    /// isFence and fenceType are parallel per-side arrays that SetTile replaces. SetFenceTile
    /// treats a side with fenceType 1 and isFence false as a fence waiting to be removed.
    /// </summary>
    public bool[] isFence;
    public int[] fenceType;

    public int pogoBeforIDX;

    #region Tile Init

    /// <summary>
    /// Rebuilds the tile from tileObjectAttribute. It resets the fence arrays and hides all six
    /// fence objects, so fenceObjs must hold at least six entries. The fence state has to be filled
    /// in again after this call. isPaperTile, isPogoTile and isColorTile start cleared, so a pooled
    /// tile reused for a plainer type drops its old flags; colorType is read only with isColorTile.
    /// </summary>
    public void SetTile()
    {
        isDeleteColor = false;
        isColorTile = false;
        isPaperTile = false;
        isPogoTile = false;
        // These are new six-element arrays, one slot per Direction value. Because the arrays are
        // replaced rather than cleared in place, any reference a caller kept to the old arrays no
        // longer affects this tile.
        isFence = new bool[] { false, false, false, false, false, false };
        fenceType = new int[] { 0, 0, 0, 0, 0, 0 };
        // This is the only place the fence visuals are reset. SetFenceTile hides a side only when
        // it removes that fence, and no method in this class shows one.
        fenceObjs[0].SetActive(false);     
        fenceObjs[1].SetActive(false);     
        fenceObjs[2].SetActive(false);     
        fenceObjs[3].SetActive(false);     
        fenceObjs[4].SetActive(false);     
        fenceObjs[5].SetActive(false);     


        // The chain maps tileType to a BackGroundTile sprite index and a set of flags. Plain sand
        // levels 1 to 4 use indices 1 to 4. The seven coloured sand types use 7 to 13 in the order
        // Red, Orange, Yellow, Green, Blue, Purple, Pink. Pogo variants reuse the index of their
        // plain or sand counterpart. A tileType with no branch keeps whatever sprite IdleObj
        // already shows.
        if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Tile_Normal)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[1];
            isPaperTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[2];
            isPaperTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[3];
            isPaperTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[4];
            isPaperTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile)
        {
            // Pogo_Tile sets isPogoTile. Pogo_Tile_Start and Pogo_Tile_End below get the same
            // plain sprite but leave every flag cleared; SetPogoStartTile can replace their sprite
            // afterwards.
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
            isPogoTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Start)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_End)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1)
        {
            // Pogo sand comes only in levels 1 and 2. It sets both isPogoTile and isPaperTile, and
            // SetSandTile peels it through its own pogo branches.
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[1];
            isPogoTile = true;
            isPaperTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[2];
            isPogoTile = true;
            isPaperTile = true;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1)
        {
            // Coloured sand has a single layer and also counts as paper. colorType records the one
            // block colour that SetSandTile accepts for clearing it without isDeleteColor or
            // isClearTile.
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[7];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Red;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[8];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Orange;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[9];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Yellow;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[10];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Green;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[11];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Blue;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[12];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Purple;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[13];
            isColorTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Pink;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1)
        {
            // Pogo coloured sand shares sprite index and colour with the plain coloured type and
            // adds isPogoTile. When cleared, SetSandTile turns it into Pogo_Tile showing
            // tempPogoImage.
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[7];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Red;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[8];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Orange;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[9];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Yellow;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[10];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Green;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[11];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Blue;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[12];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Purple;
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1)
        {
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[13];
            isColorTile = true;
            isPogoTile = true;
            isPaperTile = true;
            colorType = HexaObjectDefine.ColorType.Pink;
        }

        // Only the two warp types are handled. Any other topLayerType except None falls through
        // both branches and spawns nothing.
        if (tileObjectAttribute.topLayerType != TileObjectDefine.TopLayerType.None)
        {
            if (tileObjectAttribute.topLayerType == TileObjectDefine.TopLayerType.Warp_Start)
            {
                // Warp_Start spawns the WarpHole_2 prefab from the GameUI pool and reads a
                // WarpHole_2 component from it. Warp_End below uses WarpHole_1 instead, so the two
                // branches differ in prefab, component type and y offset.
                Transform warp_1 = PoolManager.Pools["PoolManager_GameUI"].Spawn("WarpHole_2");
                warp_1.SetParent(TopLayerObj.transform);
                // The offset is relative to TopLayerObj: 0.6 below its origin at z -98. The
                // Warp_End hole sits 0.6 above at the same z.
                warp_1.localPosition = new Vector3(0f, -0.6f, -98f);
                // tileIndex % 6 picks one of six warp sprites, and both images get the same one.
                // For example, tileIndex 14 gives 2, so both show WarpHole[2]. A negative
                // tileIndex yields a negative remainder in C#, matches no branch, and leaves the
                // spawned hole's sprites as they were.
                if (this.tileObjectAttribute.tileIndex % 6 == 0)
                {
                    warp_1.GetComponent<WarpHole_2>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[0];
                    warp_1.GetComponent<WarpHole_2>().idleImage1.sprite = ImageManager.Instance.WarpHole[0];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 1)
                {
                    warp_1.GetComponent<WarpHole_2>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[1];
                    warp_1.GetComponent<WarpHole_2>().idleImage1.sprite = ImageManager.Instance.WarpHole[1];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 2)
                {
                    warp_1.GetComponent<WarpHole_2>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[2];
                    warp_1.GetComponent<WarpHole_2>().idleImage1.sprite = ImageManager.Instance.WarpHole[2];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 3)
                {
                    warp_1.GetComponent<WarpHole_2>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[3];
                    warp_1.GetComponent<WarpHole_2>().idleImage1.sprite = ImageManager.Instance.WarpHole[3];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 4)
                {
                    warp_1.GetComponent<WarpHole_2>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[4];
                    warp_1.GetComponent<WarpHole_2>().idleImage1.sprite = ImageManager.Instance.WarpHole[4];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 5)
                {
                    warp_1.GetComponent<WarpHole_2>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[5];
                    warp_1.GetComponent<WarpHole_2>().idleImage1.sprite = ImageManager.Instance.WarpHole[5];
                }
            }
            else if (tileObjectAttribute.topLayerType == TileObjectDefine.TopLayerType.Warp_End)
            {
                Transform warp_1 = PoolManager.Pools["PoolManager_GameUI"].Spawn("WarpHole_1");
                warp_1.SetParent(TopLayerObj.transform);
                warp_1.localPosition = new Vector3(0f, 0.6f, -98f);
                // Same selection as the start hole, so a start and an end whose tileIndex values
                // share a remainder by 6 show the same sprite.
                if (this.tileObjectAttribute.tileIndex % 6 == 0)
                {
                    warp_1.GetComponent<WarpHole_1>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[0];
                    warp_1.GetComponent<WarpHole_1>().idleImage1.sprite = ImageManager.Instance.WarpHole[0];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 1)
                {
                    warp_1.GetComponent<WarpHole_1>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[1];
                    warp_1.GetComponent<WarpHole_1>().idleImage1.sprite = ImageManager.Instance.WarpHole[1];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 2)
                {
                    warp_1.GetComponent<WarpHole_1>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[2];
                    warp_1.GetComponent<WarpHole_1>().idleImage1.sprite = ImageManager.Instance.WarpHole[2];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 3)
                {
                    warp_1.GetComponent<WarpHole_1>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[3];
                    warp_1.GetComponent<WarpHole_1>().idleImage1.sprite = ImageManager.Instance.WarpHole[3];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 4)
                {
                    warp_1.GetComponent<WarpHole_1>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[4];
                    warp_1.GetComponent<WarpHole_1>().idleImage1.sprite = ImageManager.Instance.WarpHole[4];
                }
                else if (this.tileObjectAttribute.tileIndex % 6 == 5)
                {
                    warp_1.GetComponent<WarpHole_1>().warpHoleImage1.sprite = ImageManager.Instance.WarpHole[5];
                    warp_1.GetComponent<WarpHole_1>().idleImage1.sprite = ImageManager.Instance.WarpHole[5];
                }
            }
        }
        else
        {
            // Only the None case touches TopLayerObj's active state. The warp branches neither
            // activate nor deactivate it.
            TopLayerObj.SetActive(false);
        }

        // Hint and special-effect objects start hidden on every rebuild, the same two steps
        // InitTile performs.
        HintObject.SetActive(false);
        SpecialEffectObj.SetActive(false);
    }

    /// <summary>
    /// Replaces the IdleObj sprite with entry idx of PogoTileStart. idx is used without a bounds
    /// check, so it must lie within that array. A later SetTile on a Pogo_Tile_Start tile puts
    /// BackGroundTile[0] back.
    /// </summary>
    public void SetPogoStartTile(int idx)
    {
        IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.PogoTileStart[idx];
    }

    /// <summary>
    /// Plays the removal of every side whose fenceType is 1 but whose isFence flag has already been
    /// cleared, so callers clear isFence[i] first and then call this. Each removal hides the side's
    /// object, spawns a wall effect, adds 100 score tagged with the side number 1 to 6, and plays
    /// the destroy sound. Sides with any other fenceType are never touched.
    /// </summary>
    public void SetFenceTile()
    {
        for(int i = 0; i < 6; i++)
        {
            if (fenceType[i] == 1 && isFence[i] == false)
            {
                fenceObjs[i].SetActive(false);
                // Resetting fenceType to 0 makes each removal run once. A second call finds no
                // matching side, and no extra score or effect is produced.
                fenceType[i] = 0;
                
                Transform spawn = null;             
                // The prefab name is built from the side index: i 0 gives FX_Wall01 and i 5 gives
                // FX_Wall06. Parenting to this transform makes the offsets below relative to the
                // tile.
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Wall0" + (i + 1).ToString());
                spawn.SetParent(transform);
                // Each side has its own offset at z -1000: side 0 sits above at y 0.48 and side 3
                // below at y -0.502. The last AddScore argument is always i + 1.
                if (i == 0)
                {
                    spawn.localPosition = new Vector3(-0.005f, 0.48f, -1000);
                    Singleton<ScoreManager>.Instance.AddScore(100, null, true,this, false, 1);
                }
                else if(i == 1)
                {
                    spawn.localPosition = new Vector3(0.399f, 0.239f, -1000);
                    Singleton<ScoreManager>.Instance.AddScore(100, null, true,this, false, 2);
                }
                else if(i == 2)
                {
                    spawn.localPosition = new Vector3(0.4f, -0.226f, -1000);
                    Singleton<ScoreManager>.Instance.AddScore(100, null, true,this, false, 3);
                }
                else if(i == 3)
                {
                    spawn.localPosition = new Vector3(0f, -0.502f, -1000);
                    Singleton<ScoreManager>.Instance.AddScore(100, null, true, this, false, 4);
                }
                else if(i == 4)
                {
                    spawn.localPosition = new Vector3(-0.39f, -0.232f, -1000);
                    Singleton<ScoreManager>.Instance.AddScore(100, null, true,this, false, 5);
                }
                else if(i == 5)
                {
                    spawn.localPosition = new Vector3(-0.4f, 0.23f, -1000);
                    Singleton<ScoreManager>.Instance.AddScore(100, null, true, this, false, 6);
                }

                AudioManager.PlayEffect(SoundCommon.FENCE_DESTOY);
                // spawn is declared inside the loop, so each timer captures its own side's effect
                // and two sides removed in one call despawn separately. IsSpawned skips the
                // despawn if the instance has already gone back to the pool within the 0.9
                // seconds.
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Removes one sand layer per call and does nothing for tile types without a branch, such as
    /// Tile_Normal, Pogo_Tile or the pogo start and end tiles. Plain sand steps Lv4, Lv3, Lv2, Lv1,
    /// Tile_Normal, so a Lv4 tile needs four calls. Pogo sand steps level2, level1, Pogo_Tile.
    /// Coloured sand has one layer and clears only on the conditions checked in its branch.
    /// </summary>
    public void SetSandTile(HexaObjectDefine.ColorType blockColor = HexaObjectDefine.ColorType.None, bool isClearTile = false)
    {
        // The Lv4 and Lv3 steps only swap the sprite and play the sound. No effect, score or goal
        // update happens until later steps.
        if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4)
        {
            tileObjectAttribute.tileType = TileObjectDefine.TileType.Sand_Tile_Lv3;
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[3];
            AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3)
        {
            tileObjectAttribute.tileType = TileObjectDefine.TileType.Sand_Tile_Lv2;
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[2];
            AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2)
        {
            tileObjectAttribute.tileType = TileObjectDefine.TileType.Sand_Tile_Lv1;
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[1];
            Transform spawn = null;
            // Lv2 to Lv1 is the first plain step that spawns an effect, the WS variant.
            // GetPosFX_TilePaper places it from the tile's x and y. Unlike the fence effects, it
            // is not reparented to this tile.
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileWS");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX_TilePaper(tileObjectAttribute.x, tileObjectAttribute.y);
            // Same 0.9 second cleanup as the fence effects, with the IsSpawned check first.
            Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                {
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                }
            });
            AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1)
        {
            // CheckSandTile runs before tileType changes, so it is called while the tile is still
            // Sand_Tile_Lv1. The 0 marks plain sand, against 1 to 7 for the coloured kinds.
            Singleton<GoalManager>.Instance.CheckSandTile(this, 0);
            GameGlobalData.quest_paperflight_remove++;
            // The final plain step is the only one that adds score, 100, and bumps
            // quest_paperflight_remove. The effect switches to the W variant.
            tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
            isPaperTile = false;
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
            Transform spawn = null; 
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileW");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX_TilePaper(tileObjectAttribute.x, tileObjectAttribute.y);
            AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
            Singleton<ScoreManager>.Instance.AddScore(100, null, true, this, false, 0);
            Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                {
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                }
            });
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level2)
        {
            // Mirrors the plain Lv2 step with the same WS effect. BackGroundTile[1] is also the
            // sprite plain Lv1 sand uses.
            tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile_Sand_level1;
            IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[1];
            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileWS");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX_TilePaper(tileObjectAttribute.x, tileObjectAttribute.y);
            Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                {
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                }
            });
            AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_level1)
        {
            // The quest counter is bumped before CheckSandTile here, the reverse of the plain Lv1
            // branch. Both still run while tileType is Pogo_Tile_Sand_level1.
            GameGlobalData.quest_paperflight_remove++;
            Singleton<GoalManager>.Instance.CheckSandTile(this, 0);
            tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
            // The sprite comes from tempPogoImage rather than BackGroundTile[0]. isPogoTile stays
            // set, matching what SetTile gives a Pogo_Tile.
            IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
            isPaperTile = false;
            Singleton<ScoreManager>.Instance.AddScore(100, null, true, this, false, 0);
            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileW");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX_TilePaper(tileObjectAttribute.x, tileObjectAttribute.y);
            AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
            Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                {
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                }
            });    
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1)
        {
            // Any of three conditions clears the tile. With the defaults, blockColor None never
            // equals a colour here, so a call with no arguments clears the tile only when
            // isDeleteColor is true. A call that matches none of the conditions changes nothing
            // and plays no sound. For example, passing Blue to a red tile does nothing.
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Red || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                // colorType and the flags are reset before CheckSandTile, so the goal call already
                // sees a normal tile. Its second argument, from 1 for red up to 7 for pink,
                // carries the colour instead.
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 1);
                GameGlobalData.quest_colorpaperflight_remove++;
                // A coloured clear scores 300, three times a plain sand clear, and counts toward
                // quest_colorpaperflight_remove rather than quest_paperflight_remove.
                Singleton<ScoreManager>.Instance.AddScore(300, null, true,this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileR");
                // Coloured effects are placed with GetPosFX, while plain sand effects use
                // GetPosFX_TilePaper. Each colour spawns its own effect prefab.
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1)
        {
            // Orange to Pink repeat the red branch with their own colour, goal index 2 to 7 and
            // effect prefab.
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Orange || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 2);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileO");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Yellow || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 3);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true,this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileY");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Green || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 4);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileG");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Blue || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 5);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileB");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Purple || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 6);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileV");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Pink || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Tile_Normal;
                IdleObj.GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.BackGroundTile[0];
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 7);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileP");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });

            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1)
        {
            // The pogo coloured branches match the plain coloured ones, including goal index,
            // quest counter and 300 score. They end as Pogo_Tile with tempPogoImage, and
            // isPogoTile stays set.
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Red || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 1);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;      
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileR");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Orange || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 2);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileO");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Yellow || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 3);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileY");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Green || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 4);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true,this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileG");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Blue || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 5);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileB");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Purple || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 6);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileV");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
        else if (tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1)
        {
            if (isDeleteColor || blockColor == HexaObjectDefine.ColorType.Pink || isClearTile)
            {
                tileObjectAttribute.tileType = TileObjectDefine.TileType.Pogo_Tile;
                IdleObj.GetComponent<SpriteRenderer>().sprite = tempPogoImage;
                colorType = HexaObjectDefine.ColorType.None;
                isColorTile = false;
                isPaperTile = false;
                Singleton<GoalManager>.Instance.CheckSandTile(this, 7);
                GameGlobalData.quest_colorpaperflight_remove++;
                Singleton<ScoreManager>.Instance.AddScore(300, null, true, this, false, 0);
                Transform spawn = null;
                spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_ColordPaperTileP");
                spawn.localPosition = ObjectUtils.Instance.GetPosFX(tileObjectAttribute.x, tileObjectAttribute.y);
                AudioManager.PlayEffect(SoundCommon.COLOR_TILE_DELETE);
                Observable.Timer(System.TimeSpan.FromSeconds(0.9f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Shows or hides the hint root, then sets the entries of HintObjs. With isLineOpen, entry i
    /// ends active exactly when isLineOpen[i] is true; without it, every entry is made active. The
    /// entries are set whatever isActive is.
    /// </summary>
    public void HintObjectSetActive(bool isActive, bool[] isLineOpen = null)
    {
        HintObject.SetActive(isActive);

        if (isLineOpen != null)
        {
            // isLineOpen must be no longer than HintObjs. Entries past its length keep whatever
            // state they already had.
            for (int i = 0; i < isLineOpen.Length; i++)
            {
                // Each entry is switched on and then off again when its line is closed, so its
                // final state always equals isLineOpen[i].
                HintObjs[i].SetActive(true);
                if (!isLineOpen[i])
                {
                    HintObjs[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < HintObjs.Length; i++)
            {
                HintObjs[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the hint and special-effect objects only, leaving sprites, flags, fences and position
    /// as they are. SetTile ends with the same two steps.
    /// </summary>
    public void InitTile()
    {
        HintObject.SetActive(false);
        SpecialEffectObj.SetActive(false);
    }

    /// <summary>
    /// SetTutorialTile and initTutorialTile move the tile along local z between -1000 and 0,
    /// keeping x and y. SetItemTile and initItemTile do the same with -500. The restoring methods
    /// set z to 0 rather than the earlier z, so a tile that started at another depth ends at 0.
    /// </summary>
    public void SetTutorialTile()
    {

        // Unity overloads == for its objects, so this test is also false once the GameObject has
        // been destroyed, and the move is skipped.
        if (gameObject != null)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, -1000f);
        }
    }

    public void initTutorialTile()
    {        
        if (gameObject != null)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0f);
        }
    }

    /// <summary>
    /// Moves the tile to z -500, between the tutorial depth of -1000 and the resting 0.
    /// </summary>
    public void SetItemTile()
    {
        if (gameObject != null)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, -500f);
        }
    }

    public void initItemTile()
    {
        if (gameObject != null)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0f);
        }
    }

    /// <summary>
    /// Moves only FenceObject, to local (0, 0, -600), leaving the tile itself in place.
    /// InittDeleteTile puts it at (0, 0, -20). Both methods check this tile's GameObject, not
    /// FenceObject.
    /// </summary>
    public void SetDeleteTile()
    {
        if (gameObject != null)
        {
            FenceObject.transform.localPosition = new Vector3(0f, 0f, -600f);
        }
    }

    public void InittDeleteTile()
    {

        if (gameObject != null)
        {
            FenceObject.transform.localPosition = new Vector3(0f, 0f, -20f);
        }
    }


    #endregion
}
