/*
 * Drives a pocket ball block through two states. While isActive is false, SetActive or SetColor
 * moves the block's colour from its attribute into nowColor, clears the attribute colour to None
 * and locks the block so it shows only its index. Once isActive is true, the same calls give the
 * block its colour, picture, text tint and swap, drop and remove flags, chosen by the obstacle
 * layer over it. DeleteEffectPocketBall scores the ball once per spawn and flies a pooled copy of
 * its picture to GameGlobalData.PocketBallDestinationPosition. On arrival the goal text and the
 * top bar react.
 */
using System;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using UniRx;

/// <summary>
/// 포켓볼 - 건너온 포켓볼 
/// </summary>

public class Pocket_Block : MonoBehaviour
{
    /// <summary>
    /// Copied from the attribute's modeIndex on the inactive paths. On activation the value 1 is
    /// handled apart: its cell is not passed to MatchManager, it plays no collect effect and its
    /// idle effect is hidden at once.
    /// </summary>
    public int pocketballIndex;
    /// <summary>
    /// Chooses which half of SetActive and SetColor runs. False keeps the block locked and showing
    /// its index; true applies the colour and the layer rules.
    /// </summary>
    public bool isActive;

    public GameObject IdleEffect;

    /// <summary>
    /// The four text meshes always receive the same tint together.
    /// </summary>
    public TextMesh indexText;
    public TextMesh indexText1;

    public TextMesh indexText2;
    public TextMesh indexText3;
    private SpriteRenderer spriteRenderer;    // 차있는 상태 
    private SpriteRenderer dropRenderer;   //드롭상태
    private HexaObjectAttribute hexaObjectAttribute;    // 기본 속성
    /// <summary>
    /// Holds the ball's colour while the attribute colour is None in the inactive state; activation
    /// through SetActive copies it back into the attribute.
    /// </summary>
    public HexaObjectDefine.ColorType nowColor;

    private SpriteRenderer ReadyRenderer;

    /// <summary>
    /// anim2 is the ease curve for the shrink during the flight to the destination.
    /// </summary>
    public AnimationCurve anim1;
    public AnimationCurve anim2;

    /// <summary>
    /// Latches DeleteEffectPocketBall so score, quest count and goal effects fire at most once per
    /// spawn; OnEnable clears it when the pool hands the ball out again.
    /// </summary>
    private bool isDelete;
    public bool isEndEffect;

    /// <summary>
    /// Caches the three renderers of the HexaObject on this GameObject. Every later picture change
    /// writes all three, so the idle, drop and ready views stay alike; SetActive and SetColor rely
    /// on this having run.
    /// </summary>
    void Awake()
    {
        spriteRenderer = GetComponent<HexaObject>().IdleObj.GetComponent<SpriteRenderer>();
        hexaObjectAttribute = GetComponent<HexaObjectAttribute>();

        dropRenderer = this.GetComponent<HexaObject>().objImg.GetComponent<SpriteRenderer>();
        ReadyRenderer = this.GetComponent<HexaObject>().readyObjImg.GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
        isDelete = false;
    }


    /// <summary>
    /// Handles three cases. With no colour and not active, only the index is shown. Not active with
    /// a colour, that colour is stored and hidden. When active, nowColor is restored, the
    /// obstacle-layer rules are applied and, for balls other than 1 outside a pack layer, a collect
    /// effect plays and the block is reinitialised after 0.5 seconds.
    /// </summary>
    public void SetActive()
    {
        // 드롭인 경우 인덱스만 표시한다. (An activated ball's colour waits in nowColor.)
        if (hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None && !isActive)
        {
            IdleEffect.SetActive(false);
            pocketballIndex = hexaObjectAttribute.modeIndex;
            indexText.text = hexaObjectAttribute.modeIndex.ToString();
            indexText1.text = hexaObjectAttribute.modeIndex.ToString();
            indexText2.text = hexaObjectAttribute.modeIndex.ToString();
            indexText3.text = hexaObjectAttribute.modeIndex.ToString();
            // Black is the only tint used while no colour is held; the coloured tints are set only
            // in the active branch.
            indexText.color = new Color(0, 0, 0);
            indexText1.color = new Color(0, 0, 0);
            indexText2.color = new Color(0, 0, 0);
            indexText3.color = new Color(0, 0, 0);
            return;
        }

        if (isActive)
        {
            // Ball 1 loses its idle effect here. For other balls the collect timer below hides it,
            // or the pack-layer branch hides it at once.
            if (pocketballIndex == 1)
            {
                IdleEffect.SetActive(false);
            }

            bool isPackLayer = false;

            // The colour's enum value is used directly as the picture index, so nowColor must lie
            // within PoketBlock's bounds.
            spriteRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];
            dropRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];
            ReadyRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];


            // Under a tick layer the ball can be removed but not swapped or dropped. Its colour is
            // written back to the attribute, and for balls other than 1 its cell is passed to
            // MatchManager.AddChangedPosition.
            if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1 ||
                hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2)
            {
                hexaObjectAttribute.isSwapAble = false;
                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isRemoveAble = true;
                hexaObjectAttribute.colorType = this.nowColor;
                if (pocketballIndex != 1)
                {
                    Singleton<MatchManager>.Instance.AddChangedPosition(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y);
                }
            }
            else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
            {
                hexaObjectAttribute.isSwapAble = false;
                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isRemoveAble = false;
                hexaObjectAttribute.colorType = nowColor;
                

                isPackLayer = true;
                IdleEffect.SetActive(false);
            }
            else
            {
                hexaObjectAttribute.isSwapAble = true;
                hexaObjectAttribute.isDropAble = true;
                hexaObjectAttribute.isRemoveAble = true;
                hexaObjectAttribute.colorType = this.nowColor;
                if (pocketballIndex != 1)
                {
                    Singleton<MatchManager>.Instance.AddChangedPosition(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y);
                }
            }

            // 모체에서 획득시 액티브가 된다. 
            // 이펙트 처리 한다.
            string EffectCollect = "FX_PocketballAR";

            // Each of the seven colours sets one tint and one effect name. Any other colour leaves
            // the tint as it was and keeps the default FX_PocketballAR name.
            if (nowColor == HexaObjectDefine.ColorType.Red)
            {
                indexText.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                indexText1.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                indexText2.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                indexText3.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                EffectCollect = "FX_PocketballAR";
            }
            else if (nowColor == HexaObjectDefine.ColorType.Orange)
            {
                indexText.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                indexText1.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                indexText2.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                indexText3.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                EffectCollect = "FX_PocketballAO";
            }
            else if (nowColor == HexaObjectDefine.ColorType.Yellow)
            {
                indexText.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                indexText1.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                indexText2.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                indexText3.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                EffectCollect = "FX_PocketballAY";
            }
            else if (nowColor == HexaObjectDefine.ColorType.Green)
            {
                indexText.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                indexText1.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                indexText2.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                indexText3.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                EffectCollect = "FX_PocketballAG";
            }
            else if (nowColor == HexaObjectDefine.ColorType.Blue)
            {
                indexText.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                indexText1.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                indexText2.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                indexText3.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                EffectCollect = "FX_PocketballAB";
            }
            else if (nowColor == HexaObjectDefine.ColorType.Purple)
            {
                indexText.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                indexText1.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                indexText2.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                indexText3.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                EffectCollect = "FX_PocketballAV";
            }
            else if (nowColor == HexaObjectDefine.ColorType.Pink)
            {
                indexText.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                indexText1.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                indexText2.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                indexText3.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                EffectCollect = "FX_PocketballAP";
            }

            // The effect is parented to the block at its local origin so it follows the block. The
            // idle, drop and ready objects are hidden while it plays.
            if (pocketballIndex != 1 && isPackLayer == false)
            {
                Transform tween = PoolManager.Pools["PoolManager_CollectEffect"].Spawn(EffectCollect);
                tween.SetParent(transform);
                tween.localPosition = new Vector3(0, 0, 0);

                GetComponent<HexaObject>().IdleObj.SetActive(false);
                if (this.GetComponent<HexaObject>().DropAnimationObj != null)
                    this.GetComponent<HexaObject>().DropAnimationObj.SetActive(false);

                if (this.GetComponent<HexaObject>().ReadyAnimationObj != null)
                    this.GetComponent<HexaObject>().ReadyAnimationObj.SetActive(false);

                // After 0.5 seconds the effect is despawned if the pool still counts it as
                // spawned. The idle object is then shown again with the drop and ready objects
                // hidden, and InitBlock runs last, after these views are set.
                Observable.Timer(System.TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
                 {
                     IdleEffect.SetActive(false);
                     if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(tween))
                     {
                         PoolManager.Pools["PoolManager_CollectEffect"].Despawn(tween);
                     }

                     this.GetComponent<HexaObject>().IdleObj.SetActive(true);
                     if (this.GetComponent<HexaObject>().DropAnimationObj != null)
                         this.GetComponent<HexaObject>().DropAnimationObj.SetActive(false);

                     if (this.GetComponent<HexaObject>().ReadyAnimationObj != null)
                         this.GetComponent<HexaObject>().ReadyAnimationObj.SetActive(false);

                     GetComponent<HexaObject>().InitBlock();
                 });
            }
        }
        else
        {
            // The colour moves into nowColor and the attribute is cleared to None. A repeat call
            // before activation therefore takes the first branch and keeps nowColor instead of
            // overwriting it.
            nowColor = hexaObjectAttribute.colorType;
            IdleEffect.SetActive(false);
            pocketballIndex = hexaObjectAttribute.modeIndex;
            indexText.text = hexaObjectAttribute.modeIndex.ToString();
            indexText1.text = hexaObjectAttribute.modeIndex.ToString();
            indexText2.text = hexaObjectAttribute.modeIndex.ToString();
            hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            // The drop and ready renderers show the coloured picture, while the idle renderer
            // shows entry 8 of PoketBlock.
            dropRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];
            ReadyRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];

            spriteRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[8];
            // A stored ball cannot be swapped, dropped or removed until it is activated.
            hexaObjectAttribute.isSwapAble = false;
            hexaObjectAttribute.isDropAble = false;
            hexaObjectAttribute.isRemoveAble = false;
        }
    }

    // 포켓볼 획득 이펙트 처리 
    public void DeleteEffectPocketBall()
    {
        // Works in stages. Score and quest count apply at once; the goal check and a first effect
        // appear at the ball's cell; after 0.333 seconds a second effect flies to the destination;
        // on arrival a burst appears there and the goal text and top bar update.
        if (isDelete == true)
            return;

        isDelete = true;
        // 점수 획득
        Singleton<ScoreManager>.Instance.AddScore(500, this.GetComponent<HexaObject>(), true);
        GameGlobalData.quest_pocketball_remove++;

        // Without a destination the score and quest count still apply, but the goal check and the
        // flight are skipped. isDelete stays set, so a later call does not retry them.
        if (GameGlobalData.PocketBallDestinationPosition == null)
            return;

        // 포켓볼 체크
        Singleton<GoalManager>.Instance.CollectCheck(this.GetComponent<HexaObject>().hexaObjectAttribute.blockType, this.GetComponent<HexaObject>().hexaObjectAttribute.colorType, this.GetComponent<HexaObject>().hexaObjectAttribute.obstacleType, this.GetComponent<HexaObject>());

        // Create Tween Effect
        Transform PocketBallAni1 = null;
        Transform PocketBallAni2 = null;
        Transform sprite2 = null;
        // The first effect borrows the ball's drop picture and sits at the GetPosFX position for
        // the ball's cell.
        PocketBallAni1 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_PocketballB01");
        PocketBallAni1.Find("Pocketball").GetComponent<SpriteRenderer>().sprite = this.GetComponent<HexaObject>().objImg.sprite;
        PocketBallAni1.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y);
        AudioManager.PlayEffect(SoundCommon.POCKET_BLOCK, false);
        // After 0.333 seconds the first effect gives way to the second, which is placed at the
        // GetPosCollectFX position instead.
        Observable.Timer(System.TimeSpan.FromSeconds(0.333f)).Subscribe(_ =>
        {
            if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(PocketBallAni1))
            {
                PoolManager.Pools["PoolManager_CollectEffect"].Despawn(PocketBallAni1);
            }
            PocketBallAni2 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_PocketballB02");
            PocketBallAni2.Find("Pocketball").GetComponent<SpriteRenderer>().sprite = this.GetComponent<HexaObject>().objImg.sprite;
            PocketBallAni2.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y);
            // Flight time grows with distance at 8 units per second, measured from the block
            // itself. Example: a block 3 across and 4 up from the destination is 5 away, so the
            // flight lasts 0.625 seconds.
            float flightDuration = (float)CalculateDistanceDestination() / 8f;
            PocketBallAni2.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // The effect shrinks from 0.8 to 0.6 over the same time as the move, eased by anim2.
            PocketBallAni2.DOScale(new Vector3(0.6f, 0.6f, 0.6f), flightDuration).SetEase(anim2);
            // X eases in on a sine while Y moves linearly, so the path bends. Both share one
            // duration and end together, and only the Y tween carries the arrival callback.
            PocketBallAni2.DOMoveX(GameGlobalData.PocketBallDestinationPosition.position.x, flightDuration).SetEase(Ease.InSine);

            PocketBallAni2.DOMoveY(GameGlobalData.PocketBallDestinationPosition.position.y, flightDuration).SetEase(Ease.Linear).OnComplete(() =>
             {
                 if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(PocketBallAni2))
                 {
                     PoolManager.Pools["PoolManager_CollectEffect"].Despawn(PocketBallAni2);
                 }
                 // The destination is read again on arrival. If it is null by then, no burst is
                 // spawned, but the goal text and top bar still update.
                 if (GameGlobalData.PocketBallDestinationPosition != null)
                 {
                     sprite2 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxCollet");
                     sprite2.position = new Vector3(GameGlobalData.PocketBallDestinationPosition.position.x, GameGlobalData.PocketBallDestinationPosition.position.y, GameGlobalData.PocketBallDestinationPosition.position.z);

                 }

                 // 루나 골 표시 처리 
                 Singleton<GoalManager>.Instance.ChangeGoalTextForPockeBall();

                 // 상단 바는 잠시 흔들기
                 Singleton<GamePlay>.Instance.ShakeTopUI();
             });
            return;
        });

        // This 3-second count starts when the method runs, not when the burst appears. A
        // 0.625-second flight therefore leaves the burst on screen for about 3 minus 0.333 minus
        // 0.625, roughly 2.04 seconds.
        Observable.Timer(System.TimeSpan.FromSeconds(3f)).Subscribe(_ =>
          {
              if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(sprite2))
              {
                  PoolManager.Pools["PoolManager_CollectEffect"].Despawn(sprite2);
              }
          });
    }

    // 포켓볼 위치의 거리 계산 
    double CalculateDistanceDestination()
    {
        // Gives the straight-line distance in the XY plane between this block and the destination,
        // ignoring z. For example, offsets of 3 and 4 give 5. The destination must be non-null,
        // which DeleteEffectPocketBall checks before reaching this.
        double distance;
        double rangeTemp1;
        double rangeTemp2;
        float distanceX;
        float distanceY;

        distanceX = this.transform.position.x - GameGlobalData.PocketBallDestinationPosition.position.x;
        distanceY = this.transform.position.y - GameGlobalData.PocketBallDestinationPosition.position.y;
        rangeTemp1 = System.Math.Pow(distanceX, 2);
        rangeTemp2 = System.Math.Pow(distanceY, 2);
        distance = System.Math.Sqrt(rangeTemp1 + rangeTemp2);
        return distance;
    }

    /// <summary>
    /// Writes the given colour to the attribute first, then follows SetActive's split. When active,
    /// it sets pictures, flags and tints from that colour, but leaves nowColor unchanged, does not
    /// report the cell and plays no effect. When inactive, it moves the colour into nowColor and
    /// clears the attribute.
    /// </summary>
    public void SetColor(HexaObjectDefine.ColorType color)
    {
        hexaObjectAttribute.colorType = color;
        if (isActive)
        {
            IdleEffect.SetActive(false);

            spriteRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)color];
            dropRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)color];
            ReadyRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)color];

            // Same layer rules as SetActive, except the attribute colour has already been set
            // above.
            if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_1 ||
                hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Tick_2)
            {
                hexaObjectAttribute.isSwapAble = false;
                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isRemoveAble = true;
            }
            else if (hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_1 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_2 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_3 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_4 ||
                      hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Pack_5)
            {
                hexaObjectAttribute.isSwapAble = false;
                hexaObjectAttribute.isDropAble = false;
                hexaObjectAttribute.isRemoveAble = false;
                IdleEffect.SetActive(false);
            }
            else
            {
                hexaObjectAttribute.isSwapAble = true;
                hexaObjectAttribute.isDropAble = true;
                hexaObjectAttribute.isRemoveAble = true;
            }


            // Tints follow the given colour; a colour outside the seven leaves them unchanged.
            if (color == HexaObjectDefine.ColorType.Red)
            {
                indexText.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                indexText1.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                indexText2.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
                indexText3.color = new Color(169 / 255.0f, 21 / 255.0f, 21 / 255.0f);
            }
            else if (color == HexaObjectDefine.ColorType.Orange)
            {
                indexText.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                indexText1.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                indexText2.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
                indexText3.color = new Color(223 / 255.0f, 73 / 255.0f, 14 / 255.0f);
            }
            else if (color == HexaObjectDefine.ColorType.Yellow)
            {
                indexText.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                indexText1.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                indexText2.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
                indexText3.color = new Color(212 / 255.0f, 138 / 255.0f, 0 / 255.0f);
            }
            else if (color == HexaObjectDefine.ColorType.Green)
            {
                indexText.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                indexText1.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                indexText2.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
                indexText3.color = new Color(101 / 255.0f, 148 / 255.0f, 2 / 255.0f);
            }
            else if (color == HexaObjectDefine.ColorType.Blue)
            {
                indexText.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                indexText1.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                indexText2.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
                indexText3.color = new Color(30 / 255.0f, 117 / 255.0f, 210 / 255.0f);
            }
            else if (color == HexaObjectDefine.ColorType.Purple)
            {
                indexText.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                indexText1.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                indexText2.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
                indexText3.color = new Color(147 / 255.0f, 41 / 255.0f, 191 / 255.0f);
            }
            else if (color == HexaObjectDefine.ColorType.Pink)
            {
                indexText.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                indexText1.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                indexText2.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
                indexText3.color = new Color(200 / 255.0f, 85 / 255.0f, 147 / 255.0f);
            }
        }
        else
        {
            // Here nowColor takes the colour just passed in. Passing None makes nowColor None, and
            // its enum value is then used as the picture index below.
            nowColor = hexaObjectAttribute.colorType;
            IdleEffect.SetActive(false);
            pocketballIndex = hexaObjectAttribute.modeIndex;
            indexText.text = hexaObjectAttribute.modeIndex.ToString();
            indexText1.text = hexaObjectAttribute.modeIndex.ToString();
            indexText2.text = hexaObjectAttribute.modeIndex.ToString();
            hexaObjectAttribute.colorType = HexaObjectDefine.ColorType.None;
            dropRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];
            ReadyRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[(int)nowColor];

            spriteRenderer.sprite = Singleton<ImageManager>.Instance.PoketBlock[8];
            hexaObjectAttribute.isSwapAble = false;
            hexaObjectAttribute.isDropAble = false;
            hexaObjectAttribute.isRemoveAble = false;
        }
    }
}
