/*
 * Drives one piece on the hexagonal board: its idle, ready and drop visuals, the obstacle layer
 * drawn over it, and the tile effects under its cell. Awake pulls in the sibling
 * HexaObjectAttribute, whose x, y, block, color and obstacle types steer almost every method;
 * Start and InitBlock read it to set the resting look and pick the layer sprite from ImageManager.
 * SetLayerDelete peels one layer level per call, updating the attribute's drop, swap, remove and
 * shuffle flags and reporting score, goals and quest counters to the shared managers. Pooled
 * effects are released later by UniRx timers, which also clear the shared isFlag and isDeleting
 * guards, so some calls made before a timer fires are refused. Hint, item, tutorial and bubble
 * helpers reach the tile under the piece through CreateManager by the same x, y.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using PathologicalGames;
using UniRx;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Expects sibling components on the same object: HexaObjectAttribute always, and TopSpinBlock,
/// Pocket_Block, Lego_Block, Cushion_Block, PierotBlock, NormalBlockSelector, SpecialBlockSelector
/// or RandomBox_Block when the attribute's types call for them. GetComponent returns null for a
/// missing one, and the member access that follows it then throws.
/// </summary>
public class HexaObject : MonoBehaviour
{
    /// <summary>
    /// Holds the grid coordinates (x, y), the block, color, obstacle and layer types, and the able
    /// flags read and written throughout this class; Awake replaces any inspector value with the
    /// sibling component.
    /// </summary>
    [FormerlySerializedAs("blockAttribute")]
    public HexaObjectAttribute hexaObjectAttribute;
    /// <summary>
    /// Optional label written by SetDebugText; when it is unassigned the text is dropped.
    /// </summary>
    public EasyFontTextMesh debugLabel;

    /// <summary>
    /// Also refilled from the sibling component in Awake.
    /// </summary>
    [FormerlySerializedAs("blockMove")]
    public HexaObjectMoveController hexaObjectMoveController;
    /// <summary>
    /// ChangeColor looks the selectors up with GetComponent rather than reading these two fields.
    /// </summary>
    public NormalBlockSelector normalBlockSelector;
    public SpecialBlockSelector specialBlockSelector;

    //Block idle origin effect
    public GameObject IdleObj;
    //Block drop animation origin effect
    public GameObject DropAnimationObj;
    //Turn Ready Animation Object
    public GameObject ReadyAnimationObj;
    //Turn Ready Particle Object
    public GameObject ReaduParticleObj;

    /******* Obstacle Block Layer(Tick 1 - 2, Pouch 1 - 5) ********/
    public GameObject LayerObject;
    /// <summary>
    /// Hidden by Start, InitBlock and StartWildAni.
    /// </summary>
    public GameObject BubbleDropObj;

    /// <summary>
    /// Receives a copy of objImg's sprite in Start, in InitBlock for a Bubble layer, and in
    /// ChangeBubble.
    /// </summary>
    public SpriteRenderer BubbleBlockImg;
    /// <summary>
    /// Source sprite for BubbleBlockImg; its sprite is read without a null check whenever
    /// BubbleBlockImg is assigned.
    /// </summary>
    public SpriteRenderer objImg;
    public SpriteRenderer readyObjImg;
    /// <summary>
    /// Shows the current layer level; Start, InitBlock and SetLayerDelete fill it from ImageManager
    /// arrays with index = level - 1, e.g. Pack_4 uses packImage[3] and Tick_2 uses tickImage[1].
    /// </summary>
    public SpriteRenderer LayerImg;
    public bool isDeleteColorTile;

    /// <summary>
    /// Start resets it to None, while InitBlock copies the attribute's current colorType into it.
    /// </summary>
    public HexaObjectDefine.ColorType deletColorType = HexaObjectDefine.ColorType.None;

    /// <summary>
    /// Start sets it back to true; InitBlock leaves it as it is.
    /// </summary>
    public bool isRemoveTile = true;
    /// <summary>
    /// Re-entry guard for the Pack and Bubble branches of SetLayerDelete: while it is true those
    /// branches return at once. StopDeleteLayer and every Pack branch raise it, and a 0.5 s timer
    /// lowers it again.
    /// </summary>
    public bool isFlag;
    /// <summary>
    /// Raised by GotoDelete; cleared at once by Start, InitBlock and the Tick_1 peel, and by timers
    /// in SetLayerDelete after 0.5 s for Pack and Bubble layers or 0.767 s for Tick_2.
    /// </summary>
    public bool isDeleting;

    /// <summary>
    /// Runs once after Awake, so hexaObjectAttribute is already filled. It puts the piece into its
    /// idle state, resets the tile under it, and picks the layer sprite for the current
    /// obstacleLayerType. A TopSpin piece in nowState 1 shows its SencondIdle object instead of
    /// IdleObj.
    /// </summary>
    void Start()
    {
        isDeleting = false;

        if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin && GetComponent<TopSpinBlock>().nowState == 1)
        {
            GetComponent<TopSpinBlock>().SencondIdle.SetActive(true);
        }
        else
        {
            IdleObj.SetActive(true);
        }

        if (DropAnimationObj != null)
        {
            DropAnimationObj.SetActive(false);
        }
        if(ReadyAnimationObj != null)
        {
            ReadyAnimationObj.SetActive(false);
        }

        if(BubbleDropObj != null)
            BubbleDropObj.SetActive(false);

        if (BubbleBlockImg != null)
        {
            BubbleBlockImg.sprite = objImg.sprite;
        }
        
        // The tile is found by the same (x, y) as the piece; when no tile is returned the tile
        // reset is skipped.
        var tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);
        if (tileObject != null)
        {
            tileObject.SpecialEffectObj.SetActive(false);

            tileObject.InittDeleteTile();
        }

        // Each of the eight layer kinds turns LayerObject on at local z -3 and picks its sprite:
        // Tick_1 and Tick_2 use tickImage[0] and [1], Pack_1 to Pack_5 use packImage[0] to [4],
        // Bubble uses bubbleImage[0]. Any other value, None and the Jandi kinds included, hides
        // the layer.
        if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0,0,-3);
            }
            if(LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.tickImage[0];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2)
        {

            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.tickImage[1];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1 )
        {            
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[0];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[1];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[2];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4)
        {

            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[3];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
        {

            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[4];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.bubbleImage[0];

        }
        else
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }
        }

        // These resets run after the layer setup and do not depend on the layer kind.
        deletColorType = HexaObjectDefine.ColorType.None;
        isDeleteColorTile = false;
        isRemoveTile = true;

        // For the five Jandi layer kinds the whole piece gets z = -(y / 10), e.g. y = 7 gives z =
        // -0.7, so each row has its own depth; any other kind keeps the z it already has.
        if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5
            )
        {
            if(gameObject != null)
            {
                gameObject.transform.localPosition = new Vector3(
                    gameObject.transform.localPosition.x,
                    gameObject.transform.localPosition.y,
                    -(hexaObjectAttribute.y / 10f));
            }
        }
    }

    /// <summary>
    /// Switches the piece from idle to its ready animation. TopSpin and Cushion pieces return
    /// untouched. With isEffect false the ready particle is hidden and the animation shows without
    /// it; InitBlock later turns the idle visual back on and hides ReadyAnimationObj.
    /// </summary>
    public void StartWildAni(bool isEffect = true)
    {
        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin ||
            hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
        {
            return;
        }

        // IdleObj is used without a null check here, so it has to be assigned on every piece that
        // reaches this point.
        IdleObj.SetActive(false);
        if(DropAnimationObj != null)
        {
            DropAnimationObj.SetActive(false);
        }
        if (ReadyAnimationObj != null)
        {
            ReadyAnimationObj.SetActive(true);
        }

        if (BubbleDropObj != null)
            BubbleDropObj.SetActive(false);

        if (!isEffect)
        {
            if (ReaduParticleObj != null)
            {
                ReaduParticleObj.SetActive(false);
            }
        }
        else
        {
            if (ReaduParticleObj != null)
            {
                ReaduParticleObj.SetActive(true);
            }                
        }
    }
    

    /// <summary>
    /// Opens a 0.5 s window in which isFlag is true, so a SetLayerDelete call on a Pack or Bubble
    /// layer during it returns without peeling. Calling it again inside the window subscribes a
    /// second timer; the first one to fire clears the flag, e.g. calls at 0 s and 0.3 s leave the
    /// guard up only until 0.5 s.
    /// </summary>
    public void StopDeleteLayer()
    {
        isFlag = true;
        Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        isFlag = false;
                    }
        );
        
    }

    /// <summary>
    /// Only sets the mark; see isDeleting for the paths that clear it.
    /// </summary>
    public void GotoDelete()
    {
        isDeleting = true;
    }

    /// <summary>
    /// Brings a reused piece back to its resting look, mirroring Start with some differences: z is
    /// reset to 0 before the Jandi depth rule, deletColorType takes the attribute's colorType, and
    /// for a Bubble layer the piece sprite is copied into BubbleBlockImg. It must run after
    /// hexaObjectAttribute holds the piece's new x, y and types, because every step reads them.
    /// </summary>
    public void InitBlock()
    {
        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin && GetComponent<TopSpinBlock>().nowState == 1)
        {
            GetComponent<TopSpinBlock>().SencondIdle.SetActive(true);
        }
        else
        {
            IdleObj.SetActive(true);
        }


        isDeleting = false;
        if (DropAnimationObj != null)
        {
            DropAnimationObj.SetActive(false);
        }
        if (ReadyAnimationObj != null)
        {
            ReadyAnimationObj.SetActive(false);
        }

        if (BubbleDropObj != null)
            BubbleDropObj.SetActive(false);

        // Same tile reset as in Start, for the cell the piece now occupies.
        var tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

        if (tileObject != null)
        {
            tileObject.SpecialEffectObj.SetActive(false);
            tileObject.InittDeleteTile();
        }
           

        deletColorType = hexaObjectAttribute.colorType;
        isDeleteColorTile = false;
        // Clearing z first undoes offsets such as -12 from SetDeleteBlock or -1100 from
        // SetTutorialBlock; the Jandi rule further down then sets its own depth.
        gameObject.transform.localPosition = new Vector3(
            gameObject.transform.localPosition.x,
            gameObject.transform.localPosition.y,
            0);


        

        // Same sprite table as Start: index = level - 1 for Tick and Pack, bubbleImage[0] for
        // Bubble.
        if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.tickImage[0];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2)
        {

            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.tickImage[1];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[0];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[1];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[2];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4)
        {

            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[3];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
        {

            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[4];
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
        {
            if (LayerObject != null)
            {
                LayerObject.SetActive(true);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.bubbleImage[0];
            if (BubbleBlockImg != null)
            {
                BubbleBlockImg.sprite = objImg.sprite;
            }
        }
        else
        {
            // Unlike Start, the hidden layer is also moved back to local z -3.
            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
                LayerObject.transform.localPosition = new Vector3(0, 0, -3);
            }
        }

        if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
            || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5
            )
        {
            if (gameObject != null)
            {
                gameObject.transform.localPosition = new Vector3(
                    gameObject.transform.localPosition.x,
                    gameObject.transform.localPosition.y,
                    -(hexaObjectAttribute.y / 10f));
            }
        }
    }

    /// <summary>
    /// Peels one level from the obstacle layer per call, chosen by obstacleLayerType. Higher levels
    /// step down (Tick_2 to Tick_1, Pack_5 to Pack_4 and so on) and keep the layer; the last level
    /// of Tick, Pack or Bubble sets the layer to None and frees the attribute flags. Each branch
    /// adds score and plays a pooled effect that a UniRx timer despawns; Tick_1, Tick_2, Pack_1 and
    /// Bubble also mark the cell through MatchManager.AddChangedPosition. Any other layer kind,
    /// None and Jandi included, does nothing.
    /// </summary>
    public void SetLayerDelete()
    {
        
        // Final tick level: z returns to 0, the cell is marked changed and a Tick goal is reported
        // before the layer type becomes None.
        if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1)
        {
            if (gameObject != null)
            {
                gameObject.transform.localPosition = new Vector3(
                gameObject.transform.localPosition.x,
                gameObject.transform.localPosition.y,
                0);
            }

            MatchManager.Instance.AddChangedPosition(hexaObjectAttribute.x, hexaObjectAttribute.y);

            GoalManager.Instance.CollectCheck(HexaObjectDefine.BlockType.Blank, HexaObjectDefine.ColorType.None ,HexaObjectDefine.ObstacleType.Tick, this);

            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.None;

            // With the tick gone the piece may drop and swap again, and only Normal blocks regain
            // shuffling. An inactive PocketBall is locked back down, isRemoveAble included, so it
            // stays fixed after its tick is removed.
            hexaObjectAttribute.isDropAble = true;
            hexaObjectAttribute.isSwapAble = true;
            if (hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
            {
                hexaObjectAttribute.isShuffleAble = true;
            }

            if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
                && !GetComponent<Pocket_Block>().isActive)
            {
                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isSwapAble = false;
                hexaObjectAttribute.isRemoveAble = false;
            }
            isDeleting = false;

            // Counts toward the tick quest only on this final level; Tick_2 leaves the counter
            // alone.
            GameGlobalData.quest_tick_remove++;

            Transform spawn = null;
            // The FX_Rope effect is shown with both its Block and Rope sprites cleared; the Tick_2
            // branch fills Rope with tickImage[0] instead.
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Rope");

            spawn.Find("Block").GetComponent<SpriteRenderer>().sprite = null;
            spawn.Find("Rope").GetComponent<SpriteRenderer>().sprite = null;
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);

            AudioManager.PlayEffect(SoundCommon.DESTROY_TICK, false);
            ScoreManager.Instance.AddScore(100, this, true, null, false);

            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }
            if (LayerImg != null)
                LayerImg.sprite = null;

            // The spawned transform is captured by the closure; Despawn runs only while the pool
            // still lists it as spawned, so an instance already returned is not despawned a second
            // time.
            Observable.Timer(System.TimeSpan.FromSeconds(0.767))
                .Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                }
            );
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2)
        {
            // Tick_2 steps down to Tick_1: 100 points, the cell marked changed and the layer
            // sprite swapped to tickImage[0]. No goal or quest counter is touched at this level,
            // and isDeleting stays set until the 0.767 s timer fires.
            if (gameObject != null)
            {
                gameObject.transform.localPosition = new Vector3(
                gameObject.transform.localPosition.x,
                gameObject.transform.localPosition.y,
                0); 
            }
                ScoreManager.Instance.AddScore(100, this, true, null, false);
            MatchManager.Instance.AddChangedPosition(hexaObjectAttribute.x, hexaObjectAttribute.y);
            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.Tick_1;
            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Rope");

            spawn.Find("Block").GetComponent<SpriteRenderer>().sprite = null;
            spawn.Find("Rope").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.tickImage[0];
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0.02999997f);

            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.tickImage[0];

            Observable.Timer(System.TimeSpan.FromSeconds(0.767))
                        .Subscribe(_ =>
                        {
                            isDeleting = false;
                            if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                            {
                                PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                            }
                        }
            );


        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1)
        {
            // Refuses a second peel while an earlier one's 0.5 s timer, or a StopDeleteLayer
            // window, is still pending; the flag is raised here before any state changes.
            if (isFlag) return;

            AudioManager.PlayEffect(SoundCommon.SLIME_DELETE, false);
            isFlag = true;

            // Pack_1 is the last level, so the layer goes to None at once and quest_pack_remove
            // counts it.
            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.None;

            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }
            if (LayerImg != null)
                LayerImg.sprite = null;

            GameGlobalData.quest_pack_remove++;

            // What the piece may do afterwards depends on its obstacleType: PocketBall is freed
            // only when its Pocket_Block is active, TopSpin may drop and swap, Lego and Pierrot
            // stay fixed, Cushion may move but not be removed, a Pack piece is itself removed, and
            // any other type is fully freed.
            if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
            {
                if (GetComponent<Pocket_Block>().isActive)
                {

                    hexaObjectAttribute.isDropAble = true;
                    hexaObjectAttribute.isSwapAble = true;
                    hexaObjectAttribute.isRemoveAble = true;


                    GetComponent<Pocket_Block>().IdleEffect.SetActive(true);
                }
            }
            else if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
            {
                hexaObjectAttribute.isDropAble = true;
                hexaObjectAttribute.isSwapAble = true;

                // The component's own isFlag is held true and lowered by the 0.5 s timer below,
                // the same as for Lego and Pierrot.
                GetComponent<TopSpinBlock>().isFlag = true;
            }
            else if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego)
            {
                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isSwapAble = false;

                GetComponent<Lego_Block>().isFlag = true;
            }
            else if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
            {
                hexaObjectAttribute.isDropAble = true;
                hexaObjectAttribute.isSwapAble = true;
                hexaObjectAttribute.isRemoveAble = false;

                // Cushion_Block.SetCushion takes over this piece's next state.
                GetComponent<Cushion_Block>().SetCushion();
            }
            else if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
            {

                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isSwapAble = false;
                GetComponent<PierotBlock>().isFlag = true;
            }
            else if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pack)
            {

                // A Pack piece is removed outright through DestroyManager.DeleteImmediately, with
                // its own FX_Slimebear01 effect and 500 points; the 200 points added after this
                // branch still apply, so this path gives 700 in total.
                Transform spawn1 = null;
                spawn1 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Slimebear01");
                spawn1.localPosition = ObjectUtils.Instance.GetPosCollectFX(hexaObjectAttribute.x, hexaObjectAttribute.y);

                DestroyManager.Instance.DeleteImmediately(this);
                GameGlobalData.quest_bear_remove++;

                Observable.Timer(System.TimeSpan.FromSeconds(0.75))
                    .Subscribe(_ =>
                    {
                        if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn1))
                        {
                            PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn1);
                        }
                    }
                );
                ScoreManager.Instance.AddScore(500, this, true, null, false);
            }
            else
            {
                hexaObjectAttribute.isDropAble = true;
                hexaObjectAttribute.isSwapAble = true;
                hexaObjectAttribute.isRemoveAble = true;

                // For Normal blocks isFlag is lowered at once; every other type waits for the 0.5
                // s timer.
                if(hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
                {
                    hexaObjectAttribute.isShuffleAble = true;
                    isFlag = false;
                }                
            }
            // Runs for every obstacleType in this branch: the cell is marked changed and 200
            // points are scored.
            MatchManager.Instance.AddChangedPosition(hexaObjectAttribute.x, hexaObjectAttribute.y);

            ScoreManager.Instance.AddScore(200, this, true, null, false);

            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Slime01");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);

            // After 0.5 s every hold flag raised above is released and z returns to 0; the effect
            // is despawned separately at 0.833 s.
            Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                .Subscribe(_ =>
                {
                    if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                    {
                        GetComponent<TopSpinBlock>().isFlag = false;
                    }
                    if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Lego)
                    {

                        GetComponent<Lego_Block>().isFlag = false;
                    }
                    if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Pierrot)
                    {
                        GetComponent<PierotBlock>().isFlag = false;
                    }

                    isFlag = false;
                    isDeleting = false;
                    gameObject.transform.localPosition = new Vector3(
                    gameObject.transform.localPosition.x,
                    gameObject.transform.localPosition.y,
                    0);

                }
            );

            Observable.Timer(System.TimeSpan.FromSeconds(0.833))
                .Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }
                }
            );
        }
        else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2)
        {
            // Pack_2 to Pack_5 share one pattern: 200 points, a step down one level (here Pack_2
            // becomes Pack_1 showing packImage[0]), a FX_Slime0N effect, LayerObject hidden for
            // 0.833 s while the effect plays, and isFlag and isDeleting released after 0.5 s.
            // These levels do not mark the cell through MatchManager.
            if (isFlag) return;

            AudioManager.PlayEffect(SoundCommon.SLIME_DELETE, false);
            isFlag = true;
            ScoreManager.Instance.AddScore(200, this, true, null, false);

            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.Pack_1;
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[0];

            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Slime02");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);

            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }

            Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        // Only a TopSpin component's flag is released on these levels; Lego and
                        // Pierrot flags are raised only by the Pack_1 branch.
                        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            GetComponent<TopSpinBlock>().isFlag = false;
                        }
                        isFlag = false;
                        isDeleting = false;
                        gameObject.transform.localPosition = new Vector3(
                        gameObject.transform.localPosition.x,
                        gameObject.transform.localPosition.y,
                        0);

                    }
            );

            Observable.Timer(System.TimeSpan.FromSeconds(0.833))
                .Subscribe(_ =>
                {

                    // Showing LayerObject again restores the layer, now with the lower-level
                    // sprite set earlier.
                    if (LayerObject != null)
                    {
                        LayerObject.SetActive(true);
                    }

                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }


                }
            );

        }
        else if(hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3)
        {
            // Pack_3 becomes Pack_2 with packImage[1]; the rest is as for Pack_2.
            if (isFlag) return;

            AudioManager.PlayEffect(SoundCommon.SLIME_DELETE, false);
            isFlag = true;
            ScoreManager.Instance.AddScore(200, this, true, null, false);

            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.Pack_2;
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[1];

            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Slime03");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);

            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }

            Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            GetComponent<TopSpinBlock>().isFlag = false;
                        }
                        isFlag = false;
                        isDeleting = false;
                        gameObject.transform.localPosition = new Vector3(
                        gameObject.transform.localPosition.x,
                        gameObject.transform.localPosition.y,
                        0);

                    }
            );

            Observable.Timer(System.TimeSpan.FromSeconds(0.833))
                .Subscribe(_ =>
                {

                    if (LayerObject != null)
                    {
                        LayerObject.SetActive(true);
                    }

                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }


                }
            );

        }
        else if(hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4)
        {
            // Pack_4 becomes Pack_3 with packImage[2]; the rest is as for Pack_2.
            if (isFlag) return;

            AudioManager.PlayEffect(SoundCommon.SLIME_DELETE, false);
            isFlag = true;
            ScoreManager.Instance.AddScore(200, this, true, null, false);

            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.Pack_3;
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[2];

            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Slime04");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);

            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }

            Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            GetComponent<TopSpinBlock>().isFlag = false;
                        }
                        isFlag = false;
                        isDeleting = false;
                        gameObject.transform.localPosition = new Vector3(
                        gameObject.transform.localPosition.x,
                        gameObject.transform.localPosition.y,
                        0);

                    }
            );

            Observable.Timer(System.TimeSpan.FromSeconds(0.833))
                .Subscribe(_ =>
                {

                    if (LayerObject != null)
                    {
                        LayerObject.SetActive(true);
                    }

                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }


                }
            );

        }
        else if(hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
        {
            // Pack_5 becomes Pack_4 with packImage[3]. A fresh Pack_5 thus needs five accepted
            // calls to clear, 200 points each for 1000 in all, plus the extra 500 when the piece
            // is itself a Pack.
            if (isFlag) return;

            AudioManager.PlayEffect(SoundCommon.SLIME_DELETE, false);
            isFlag = true;

            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.Pack_4;
            if (LayerImg != null)
                LayerImg.sprite = ImageManager.Instance.packImage[3];

            ScoreManager.Instance.AddScore(200, this, true, null, false);

            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Slime05");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);

            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }

            Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            GetComponent<TopSpinBlock>().isFlag = false;
                        }

                        isFlag = false;
                        isDeleting = false;
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            gameObject.transform.localPosition.y,
                            0);
                    }
            );

            Observable.Timer(System.TimeSpan.FromSeconds(0.833))
                .Subscribe(_ =>
                {
                    if (LayerObject != null)
                    {
                        LayerObject.SetActive(true);
                    }

                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }


                }
            );
        }
        else if(hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
        {
            // A bubble pops in a single call: 50 points, a Bubble goal and quest count, and the
            // layer becomes None. The isFlag check lets a StopDeleteLayer window or a pending Pack
            // peel hold the pop off.
            if (isFlag) return;

            AudioManager.PlayEffect(SoundCommon.BUBBLE_POP, false);

            GameGlobalData.quest_bubble_remove++;
            GoalManager.Instance.CollectCheck(HexaObjectDefine.BlockType.Blank, HexaObjectDefine.ColorType.None, HexaObjectDefine.ObstacleType.Bubble, this);
            ScoreManager.Instance.AddScore(50, this, true, null, false);

            hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.None;

            MatchManager.Instance.AddChangedPosition(hexaObjectAttribute.x, hexaObjectAttribute.y);
            if (LayerObject != null)
            {
                LayerObject.SetActive(false);
            }
            if (LayerImg != null)
                LayerImg.sprite = null;

            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_BubblePop");
            spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);


            // After 0.5 s isDeleting is cleared; the FX_BubblePop instance is despawned at 0.833
            // s.
            Observable.Timer(System.TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin)
                        {
                            GetComponent<TopSpinBlock>().isFlag = false;
                        }
                        isDeleting = false;
                    }
            );

            Observable.Timer(System.TimeSpan.FromSeconds(0.833))
                .Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    {
                        PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                    }


                }
            );
        }
    }

    /// <summary>
    /// Asks the tile under this piece to show its hint, passing the six neighbour flags from
    /// HintArroundCheck.
    /// </summary>
    public void ShowHintMotion()
    {
        TileObject tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

        if(tileObject!=null)
        {
            tileObject.HintObjectSetActive(true, HintArroundCheck());
        }
    }

    /// <summary>
    /// Builds one flag per neighbour in the order Top, RightTop, RightDown, Down, LeftDown, LeftTop
    /// (indices 0 to 5). A flag turns false when that neighbour is in the current hint's
    /// hintAbleList, or is its moveBlock or targetBlock while that block's colorType differs from
    /// the hint color; empty or missing neighbours keep true. E.g. if only the piece above is in
    /// hintAbleList the result is false, true, true, true, true, true.
    /// HintManager.Instance.nowHintList must be set before the call.
    /// </summary>
    bool[] HintArroundCheck()
    {
        bool[] isArroundSame = new bool[] { true, true, true, true, true, true };

        HexaObject block = null;
        
           
        // Index 0, the piece above; a null position or an empty cell skips the test and leaves the
        // flag true.
        var posIndex = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.Top);
        if (posIndex != null)
        {
            block = CreateManager.Instance.SelectBlockData(posIndex.x, posIndex.y);
            if (block != null)
            {
                if (HintManager.Instance.nowHintList.hintAbleList.Contains(block) 
                    || (HintManager.Instance.nowHintList.moveBlock == block && HintManager.Instance.nowHintList.moveBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color)
                    || (HintManager.Instance.nowHintList.targetBlock == block && HintManager.Instance.nowHintList.targetBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color))
                {
                    isArroundSame[0] = false;
                }
                
            }
        }

        // Index 1, right-top neighbour, same test.
        posIndex = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.RightTop);
        if (posIndex != null)
        {
            block = CreateManager.Instance.SelectBlockData(posIndex.x, posIndex.y);
            if (block != null)
            {
                if (HintManager.Instance.nowHintList.hintAbleList.Contains(block)
                    || (HintManager.Instance.nowHintList.moveBlock == block && HintManager.Instance.nowHintList.moveBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color)
                    || (HintManager.Instance.nowHintList.targetBlock == block && HintManager.Instance.nowHintList.targetBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color))
                {
                    isArroundSame[1] = false;
                }
            }
        }
        // Index 2, right-down neighbour, same test.
        posIndex = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        if (posIndex != null)
        {
            block = CreateManager.Instance.SelectBlockData(posIndex.x, posIndex.y);
            if (block != null)
            {
                if (HintManager.Instance.nowHintList.hintAbleList.Contains(block)
                    || (HintManager.Instance.nowHintList.moveBlock == block && HintManager.Instance.nowHintList.moveBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color)
                    || (HintManager.Instance.nowHintList.targetBlock == block && HintManager.Instance.nowHintList.targetBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color))
                {
                    isArroundSame[2] = false;
                }
            }
        }

        // Index 3, the piece below, same test.
        posIndex = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        if (posIndex != null)
        {
            block = CreateManager.Instance.SelectBlockData(posIndex.x, posIndex.y);
            if (block != null)
            {
                if (HintManager.Instance.nowHintList.hintAbleList.Contains(block)
                    || (HintManager.Instance.nowHintList.moveBlock == block && HintManager.Instance.nowHintList.moveBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color)
                    || (HintManager.Instance.nowHintList.targetBlock == block && HintManager.Instance.nowHintList.targetBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color))
                {
                    isArroundSame[3] = false;
                }
            }
        }

        // Index 4, left-down neighbour, same test.
        posIndex = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        if (posIndex != null)
        {
            block = CreateManager.Instance.SelectBlockData(posIndex.x, posIndex.y);
            if (block != null)
            {
                if (HintManager.Instance.nowHintList.hintAbleList.Contains(block)
                    || (HintManager.Instance.nowHintList.moveBlock == block && HintManager.Instance.nowHintList.moveBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color)
                    || (HintManager.Instance.nowHintList.targetBlock == block && HintManager.Instance.nowHintList.targetBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color))
                {
                    isArroundSame[4] = false;
                }
            }
        }
        // Index 5, left-top neighbour, same test.
        posIndex = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.LeftTop);
        if (posIndex != null)
        {
            block = CreateManager.Instance.SelectBlockData(posIndex.x, posIndex.y);
            if (block != null)
            {
                if (HintManager.Instance.nowHintList.hintAbleList.Contains(block)
                    || (HintManager.Instance.nowHintList.moveBlock == block && HintManager.Instance.nowHintList.moveBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color)
                    || (HintManager.Instance.nowHintList.targetBlock == block && HintManager.Instance.nowHintList.targetBlock.hexaObjectAttribute.colorType != HintManager.Instance.nowHintList.color))
                {
                    isArroundSame[5] = false;
                }
            }
        }
        return isArroundSame;
        
    }


    /// <summary>
    /// Puts the piece back at its grid position from GetPos plus 0.03 on y, then tells the tile to
    /// hide its hint; no neighbour flags are needed for hiding, so null is passed.
    /// </summary>
    public void StopHintMotion()
    {
        gameObject.transform.localPosition 
            = ObjectUtils.Instance.GetPos(hexaObjectAttribute.x, hexaObjectAttribute.y) + new Vector2(0, 0.03f);

        TileObject tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

        if (tileObject != null)
        {
            tileObject.HintObjectSetActive(false, null);
        }
    }

    /// <summary>
    /// Lights the SpecialEffectObj of the tile under this piece; ItemMoveChecInit turns it off
    /// again. A PocketBall that cannot be removed is left unlit.
    /// </summary>
    public void ItemMoveCheck()
    {
        if (gameObject != null)
        {
            if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
                && !hexaObjectAttribute.isRemoveAble)
                return;

            TileObject tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

            if (tileObject != null)
            {
                tileObject.SpecialEffectObj.SetActive(true);

            }
        }
    }

    /// <summary>
    /// Counterpart of ItemMoveCheck; it has no PocketBall exception, so it always turns the effect
    /// off when the tile exists.
    /// </summary>
    public void ItemMoveChecInit()
    {
        if (gameObject != null)
        {
            TileObject tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

            if (tileObject != null)
            {
                tileObject.SpecialEffectObj.SetActive(false);
                
            }
        }
    }

    /// <summary>
    /// Marks the piece as about to be deleted: it moves to z -12 and the tile under it switches to
    /// its delete look. PogoStick_Start, PogoStick_End and BubbleFish_Sleep pieces are never
    /// marked, and an inactive PocketBall is skipped unless a layer other than Pack_1 still covers
    /// it, e.g. Pack_2 or a Tick layer.
    /// </summary>
    public void SetDeleteBlock()
    {
        if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_Start ||
            hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PogoStick_End ||
            hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_Sleep)
        {
            return;
        }

        if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
            && !GetComponent<Pocket_Block>().isActive)
        {
            if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None
                || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1)
            {
                return;
            }
        }


        if (gameObject != null)
        {
            // InitBlock and SetTutorialBlockInit put this z back to 0.
            gameObject.transform.localPosition = new Vector3(
                gameObject.transform.localPosition.x,
                gameObject.transform.localPosition.y,
                -12);

            TileObject tileObject = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

            if (tileObject != null)
            {
                tileObject.SpecialEffectObj.SetActive(true);
                tileObject.SetDeleteTile();
            }
                

        }
    }

    /// <summary>
    /// Shows or hides the idle visual and LayerObject together. The idle part is touched only when
    /// IdleObj is assigned, and a TopSpin piece in nowState 1 toggles SencondIdle instead.
    /// LayerObject follows isActive whatever the layer type is.
    /// </summary>
    public void SetActive(bool isActive)
    {
        if (IdleObj != null)
        {
            if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin 
                && GetComponent<TopSpinBlock>().nowState == 1)
            {
                GetComponent<TopSpinBlock>().SencondIdle.SetActive(isActive);
            }
            else
            {

                IdleObj.SetActive(isActive);
            }
        }

        if (LayerObject != null)
        {
            LayerObject.SetActive(isActive);
        }            

    }

    /// <summary>
    /// Forwards the new color to each visual component that applies; the checks are independent, so
    /// a piece matching several of them updates each one. Special blocks keep their blockType and
    /// change only color. The attribute's colorType is not written here.
    /// </summary>
    public void ChangeColor(HexaObjectDefine.ColorType color)
    {
        if (hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Normal)
        {
            GetComponent<NormalBlockSelector>().SetColor(color);
        }

        if (hexaObjectAttribute.isSpecialBlock)
        {
            GetComponent<SpecialBlockSelector>().SetTypeAndColor(hexaObjectAttribute.blockType, color);
        }
            

        if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall)
        {
            GetComponent<Pocket_Block>().SetColor(color);
        }

        if(hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.RandomBox)
        {
            GetComponent<RandomBox_Block>().SetColor(color);
        }
    }

    /// <summary>
    /// Covers this piece with a bubble sent from startBlock. The layer type switches to Bubble at
    /// once, before any animation, while GameGlobalData.isCheckingTurn stays true until
    /// ShowBubbleFX ends, about 0.2 s plus the flight time plus 0.5 s later.
    /// </summary>
    public void ChangeBubble(HexaObject startBlock)
    {

        hexaObjectAttribute.obstacleLayerType = HexaObjectDefine.ObstacleLayerType.Bubble;
        if (LayerObject != null)
        {
            LayerObject.SetActive(true);
            LayerObject.transform.localPosition = new Vector3(0, 0, -3);
        }
        if (BubbleBlockImg != null)
        {
            BubbleBlockImg.sprite = objImg.sprite;
        }

        GameGlobalData.isCheckingTurn = true;
        StartCoroutine(BubbleMoveAnimation(startBlock));
        AudioManager.PlayEffect(SoundCommon.BUBBLE_FISH_GENERATE, false);
    }

    /// <summary>
    /// Flies a bubble sprite from startBlock to this piece. The start point is shifted 0.751 left
    /// for BubbleFish_L and 0.751 right for BubbleFish_R, and the sprite grows from half to full
    /// size in 0.16 s.
    /// </summary>
    IEnumerator BubbleMoveAnimation(HexaObject startBlock)
    {
        yield return new WaitForSeconds(0.2f);

        Transform spawn = null;
        spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_BlockCollect");
        spawn.Find("Block").GetComponent<SpriteRenderer>().sprite = ImageManager.Instance.bubbleImage[0];
        spawn.localPosition = ObjectUtils.Instance.GetPosFX(startBlock.hexaObjectAttribute.x, startBlock.hexaObjectAttribute.y, 0f);
        if (startBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_L)
        {
            spawn.localPosition = new Vector3(spawn.localPosition.x - 0.751f, spawn.localPosition.y, spawn.localPosition.z);
        }
        else if (startBlock.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.BubbleFish_R)
        {
            spawn.localPosition = new Vector3(spawn.localPosition.x + 0.751f, spawn.localPosition.y, spawn.localPosition.z);
        }

        spawn.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        spawn.DOScale(new Vector3(1f, 1f, 1f), 0.16f);

        // Flight time grows with distance as distance / 8 + 0.3 s, measured between the two
        // pieces' transforms rather than the shifted start; e.g. pieces 4 units apart give 4 / 8 +
        // 0.3 = 0.8 s.
        float delay = (float)CalculateDistanceDestination(
            transform.position.x,
            transform.position.y,
            startBlock.transform.position.x,
            startBlock.transform.position.y) / 8 + 0.3f;

        // X and Y are tweened separately with different eases so the path bends while both share
        // the same duration; on the Y tween the ease set last, GoalManager.Instance.anim1, is the
        // one in effect.
        spawn.DOMoveX(transform.position.x, delay).SetEase(Ease.InSine);
        spawn.DOMoveY(transform.position.y, delay).SetEase(Ease.Linear).SetEase(GoalManager.Instance.anim1).OnComplete(() => {
          
        
            // When the Y tween ends the bubble goes back to the pool and ShowBubbleFX starts by
            // name on this component.
            if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
            {
                PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
            }
            StartCoroutine("ShowBubbleFX");
        });

    }

    /// <summary>
    /// Euclidean distance between (_x1, _y1) and (_x, _y), e.g. (0, 0) and (3, 4) give 5.
    /// </summary>
    double CalculateDistanceDestination(float _x1, float _y1, float _x, float _y)
    {
        return System.Math.Sqrt(System.Math.Pow(_x1 - _x, 2) + System.Math.Pow(_y1 - _y, 2));
    }

    /// <summary>
    /// Plays the pop effect on this piece, waits 0.5 s, then sets the bubble sprite on the layer,
    /// returns the effect to the pool and clears isCheckingTurn. When bubbles are a collection
    /// goal, GameManager.CheckBubbleFishSleep runs last.
    /// </summary>
    IEnumerator ShowBubbleFX()
    {
        Transform spawn = null;
        spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_BubbleFishBubble");
        spawn.localPosition = ObjectUtils.Instance.GetPosFX(hexaObjectAttribute.x, hexaObjectAttribute.y, 0f);
        AudioManager.PlayEffect(SoundCommon.BUBBLE_FISH_POP, false);

        yield return new WaitForSeconds(0.5f);


        if (LayerImg != null)
            LayerImg.sprite = ImageManager.Instance.bubbleImage[0];

        if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
        {
            PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
        }

        GameGlobalData.isCheckingTurn = false;

        if (GoalManager.Instance.hasBubbleCollect)
        {
            GameManager.Instance.CheckBubbleFishSleep();
        }
    }

    /// <summary>
    /// Moves the piece to z -1100 for a tutorial; SetTutorialBlockInit undoes it.
    /// </summary>
    public void SetTutorialBlock()
    {
        if (gameObject != null)
        {
            gameObject.transform.localPosition = new Vector3(
                gameObject.transform.localPosition.x,
                gameObject.transform.localPosition.y,
                -1100);
        }
    }

    /// <summary>
    /// Restores z to 0, then applies the Jandi depth -(y / 10) as Start and InitBlock do.
    /// </summary>
    public void SetTutorialBlockInit()
    {
        if(gameObject != null)
        {
            gameObject.transform.localPosition = new Vector3(
                gameObject.transform.localPosition.x,
                gameObject.transform.localPosition.y,
                0);

            if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_1
                || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_2
                || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_3
                || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_4
                || hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Jandi_5
                )
            {
                if (gameObject != null)
                {
                    gameObject.transform.localPosition = new Vector3(
                        gameObject.transform.localPosition.x,
                        gameObject.transform.localPosition.y,
                        -(hexaObjectAttribute.y / 10f));
                }
            }
        }
    }

    /// <summary>
    /// Runs before Start and fills both references from sibling components, replacing any inspector
    /// value; almost every other method reads hexaObjectAttribute, so a missing HexaObjectAttribute
    /// makes them throw.
    /// </summary>
    private void Awake()
    {
        hexaObjectAttribute = GetComponent<HexaObjectAttribute>();
        hexaObjectMoveController = GetComponent<HexaObjectMoveController>();
    }

    /// <summary>
    /// Writes text only when a debug label is assigned; otherwise the call has no effect.
    /// </summary>
    public void SetDebugText(string text)
    {
        if (debugLabel != null)
        {
            debugLabel.Text = text;
        }
    }
}
