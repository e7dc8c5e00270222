/*
 * Drives a multi-level board obstacle whose level, jandiIndex, drops by one per SetState hit,
 * swapping its sprite and crush effect until it passes below zero and the block is collected and
 * despawned. A bunny can sit on the tile: ShowBunnyInAnimation marks it and adds it to
 * GameManager.BunnyObjects, ShowBunnyOutAnimation clears it, and SetState scores and collects it
 * together with the tile. The isFlag field is shared by SetImage and SetState as a half-second
 * lock, so a hit landing in that window is ignored. Visual cleanup and flag resets run on UniRx
 * timers, so state keeps changing after each call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using JsonFx.Json;
using PathologicalGames;
using UniRx;
using DG.Tweening;

public class Jandi_Block : MonoBehaviour {

    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Current level. Each effective SetState lowers it by one, and below zero the block is
    /// collected. When non-negative it indexes ImageManager.JandiImage directly, so it must stay
    /// inside that array.
    /// </summary>
    public int jandiIndex;
    /// <summary>
    /// Lock set on entry to SetImage and SetState and cleared by a 0.5 s timer; SetState does
    /// nothing while it is true.
    /// </summary>
    public bool isFlag = false;
    public bool isBunny;
    /// <summary>
    /// Set true only when the tile is at level 0 with a bunny on it; any other level clears it.
    /// </summary>
    public bool isAbleMoveBunny;
    public bool isOutBunnyAnimation;
    public bool isInBunnyAnimation;
    public GameObject BunnyIdleObject;
    /// <summary>
    /// Set true only by ShowBunnyInAnimation at level 0; SetImage and SetState clear it when they
    /// show the bunny at level 0.
    /// </summary>
    public bool isAbleToReady = false;

    /// <summary>
    /// Sets the level and sprite directly, with no score or effect. At level 0 with a bunny, the
    /// bunny idle object replaces the block's own idle object.
    /// </summary>
    public void SetImage(int index)
    {
        isFlag = true;
        jandiIndex = index;
        spriteRenderer.sprite = Singleton<ImageManager>.Instance.JandiImage[jandiIndex];
        BunnyIdleObject.SetActive(false);
        if(jandiIndex == 0)
        {
            if(isBunny)
            {
                isAbleMoveBunny = true;
                isAbleToReady = false;
                BunnyIdleObject.SetActive(true);
                if (GetComponent<HexaObject>().IdleObj != null)
                    this.GetComponent<HexaObject>().IdleObj.SetActive(false);
            }
            
        } else {
            isAbleMoveBunny = false;
        }
        // Holds the lock for 0.5 s, so a SetState call arriving right after setup is dropped.
        Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
        {
            isFlag = false;
        });
    }

    /// <summary>
    /// Applies one hit. Example: at level 2 the index becomes 1, the sprite becomes JandiImage[1],
    /// FX_BHCrush_Lv3 plays and the idle object returns after 1 s. At level 0 the index becomes -1
    /// and the tile is collected for 100 score, or 200 with a bunny.
    /// </summary>
    public void SetState()
    {
        if(!isFlag)
        {
            this.GetComponent<HexaObject>().InitBlock();
            isFlag = true;

            // A tile already below zero takes no further change from a hit.
            if (jandiIndex < 0)
                return;
            jandiIndex--;
            AudioManager.PlayEffect(SoundCommon.LEGO_BLOCK, false);
            if(GetComponent<HexaObject>().IdleObj != null)
                this.GetComponent<HexaObject>().IdleObj.SetActive(false);


            // The level passed below zero: the bunny, if present, is collected first, then the
            // tile itself is cleared and despawned.
            if (jandiIndex < 0)
            {
                if(isBunny)
                {
                    Singleton<GoalManager>.Instance.CollectCheck(this.GetComponent<HexaObject>().hexaObjectAttribute.blockType, this.GetComponent<HexaObject>().hexaObjectAttribute.colorType, this.GetComponent<HexaObject>().hexaObjectAttribute.obstacleType, this.GetComponent<HexaObject>());
                    GameGlobalData.quest_bunny_remove += 1;
                    isAbleMoveBunny = false;
                    // The Contains check keeps the removal harmless when the object is not listed,
                    // for example after ShowBunnyOutAnimation has already removed it.
                    if(Singleton<GameManager>.Instance.BunnyObjects.Contains(this.GetComponent<HexaObject>()))
                        Singleton<GameManager>.Instance.BunnyObjects.Remove(this.GetComponent<HexaObject>());
                    AudioManager.PlayEffect(SoundCommon.BLOCK_COLLECT, false);
                    Transform spawn1 = null;
                    spawn1 = PathologicalGames.PoolManager.Pools["PoolManager_GameEffect"].Spawn("FX_BHCollect_Lv1");
                    spawn1.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y, 0);
                    // Shifts the collect effect 40 units lower in z than the position ObjectUtils
                    // returned.
                    spawn1.localPosition = new Vector3(spawn1.localPosition.x, spawn1.localPosition.y, spawn1.localPosition.z - 40);
                    // After 0.833 s the collect effect goes back to the pool if it is still
                    // spawned.
                    Observable.Timer(TimeSpan.FromSeconds(0.433f + 0.4f)).Subscribe(_ =>
                    {
                        if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(spawn1))
                            PoolManager.Pools["PoolManager_GameEffect"].Despawn(spawn1);
                    });
                }
                this.GetComponent<HexaObject>().InitBlock();
                GameGlobalData.quest_jandi_remove += 1;
                Singleton<DestroyManager>.Instance.ShowDestroyEffectAndDespawnBlock(this.GetComponent<HexaObject>(), false);

            }else
            {
                // Reaching level 0 with a bunny makes the bunny visible and movable; any higher
                // level keeps it immovable.
                if(jandiIndex == 0)
                {
                    if (isBunny)
                    {
                        isAbleToReady = false;
                        isAbleMoveBunny = true;
                        AudioManager.PlayEffect(SoundCommon.JANDI_BUNNY_IN, false);
                        BunnyIdleObject.SetActive(true);
                    }
                } else {
                    isAbleMoveBunny = false;
                }
                spriteRenderer.sprite = Singleton<ImageManager>.Instance.JandiImage[jandiIndex];
            }
            // The effect is chosen from the new level; the Lv5 default also covers levels above 3.
            string animString = "FX_BHCrush_Lv5";
            bool isFX = true;

            if (jandiIndex == 3)
            {
                animString = "FX_BHCrush_Lv5";               
            }
            else if (jandiIndex == 2)
            {
                animString = "FX_BHCrush_Lv4";
            }
            else if (jandiIndex == 1)
            {
                animString = "FX_BHCrush_Lv3";
            }
            else if (jandiIndex == 0)
            {
                if(isBunny)
                {
                    animString = "FX_BHCrush_Lv2_1";
                } else
                {
                    animString = "FX_BHCrush_Lv2";
                }
            }
            else if (jandiIndex < 0)
            {
                // Final hit. A bunny tile scores 200 and skips the crush effect, leaving only the
                // collect effect spawned above; a plain tile scores 100.
                if(isBunny)
                {
                    isFX = false;
                    Singleton<ScoreManager>.Instance.AddScore(200, this.GetComponent<HexaObject>(), true);

                } else
                {
                    Singleton<ScoreManager>.Instance.AddScore(100, this.GetComponent<HexaObject>(), true);
                }
                animString = "FX_BHCrush_Lv1";
            }
            Transform spawn = null;
            if (isFX)
            {
                AudioManager.PlayEffect(SoundCommon.JANDI_BUNNY_POP, false);
                spawn = PoolManager.Pools["PoolManager_GameEffect"].Spawn(animString);
                spawn.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(GetComponent<HexaObject>().hexaObjectAttribute.x, GetComponent<HexaObject>().hexaObjectAttribute.y, 0);
            }
            // Releases the lock and the HexaObject's isDeleting flag after 0.5 s.
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
            {
                isFlag = false;
                GetComponent<HexaObject>().isDeleting = false;
            });

            // After 1 s the effect returns to the pool and the block's idle object is shown again.
            // The exceptions are level 0 with a bunny, where BunnyIdleObject stays in its place,
            // and below zero, where the block is already despawned.
            Observable.Timer(TimeSpan.FromSeconds(1f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(spawn))
                    PoolManager.Pools["PoolManager_GameEffect"].Despawn(spawn);

                if(jandiIndex == 0)
                {
                    if(isBunny)
                    {                       
                    } else
                    {
                        if (GetComponent<HexaObject>().IdleObj != null)
                            GetComponent<HexaObject>().IdleObj.SetActive(true);
                    }
                } else if(jandiIndex > 0)
                {
                    if (GetComponent<HexaObject>().IdleObj != null)
                        GetComponent<HexaObject>().IdleObj.SetActive(true);
                }
            });
        }
    }

    /// <summary>
    /// Removes the bunny. The obstacle type becomes None and the bunny flags clear at once. Removal
    /// from GameManager.BunnyObjects waits 1 s and happens only if the out effect is still spawned
    /// at that point.
    /// </summary>
    public void ShowBunnyOutAnimation()
    {
        GetComponent<HexaObject>().hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.None;
        isAbleMoveBunny = false;
        isBunny = false;
        BunnyIdleObject.SetActive(false);
        if (GetComponent<HexaObject>().IdleObj != null)
            GetComponent<HexaObject>().IdleObj.SetActive(false);

        Transform spawn = null;
        string effectString = "FX_BHOut_Lv1";

        spawn = PoolManager.Pools["PoolManager_GameEffect"].Spawn(effectString);
        spawn.SetParent(this.gameObject.transform);
        spawn.localPosition = new Vector3(0, 0, 0);
        Observable.Timer(TimeSpan.FromSeconds(1f)).Subscribe(_ =>
        {
            if(PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(spawn))
            {
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(spawn);
                Singleton<GameManager>.Instance.BunnyObjects.Remove(this.GetComponent<HexaObject>());
            }

            if (GetComponent<HexaObject>().IdleObj != null)
                GetComponent<HexaObject>().IdleObj.SetActive(true);
        }); 
    }

    /// <summary>
    /// Places a bunny. The obstacle type is marked at once, and the bunny is movable only at level
    /// 0. The effect spawns after 1 s, and the object joins BunnyObjects after 2 s, when
    /// isCheckingTurn is also cleared.
    /// </summary>
    public void ShowBunnyInAnimation()
    {        
        GetComponent<HexaObject>().hexaObjectAttribute.obstacleType = HexaObjectDefine.ObstacleType.Bunny;
        if (jandiIndex == 0)
        {
            isAbleMoveBunny = true;
            isAbleToReady = true;
        }
        else
        {
            isAbleMoveBunny = false;
        }
        isBunny = true;
        // Assigned inside the 1 s timer and read by the 2 s timer; both lambdas share this
        // captured variable.
        Transform spawn = null;
        string effectString = "FX_BHIn_Lv5";

        // Effect per level, e.g. level 3 gives FX_BHIn_Lv4; levels outside 0–4 keep FX_BHIn_Lv5.
        if(jandiIndex == 4)
        {
            effectString = "FX_BHIn_Lv5";
        } else if(jandiIndex == 3)
        {
            effectString = "FX_BHIn_Lv4";
        } else if(jandiIndex == 2)
        {
            effectString = "FX_BHIn_Lv3";
        } else if(jandiIndex == 1)
        {
            effectString = "FX_BHIn_Lv2";
        } else if(jandiIndex == 0)
        {
            effectString = "FX_BHIn_Lv1";
        }
        AudioManager.PlayEffect(SoundCommon.JANDI_BUNNY_IN, false);


        Observable.Timer(TimeSpan.FromSeconds(1f)).Subscribe(_ =>
        {
            spawn = PoolManager.Pools["PoolManager_GameEffect"].Spawn(effectString);
            spawn.SetParent(this.gameObject.transform);
            spawn.localPosition = new Vector3(0, 0, 0);
            // Level 0 plays JANDI_BUNNY_OUT; any other level plays JANDI_BUNNY_RUSTLE.
            if(jandiIndex == 0)
            {
                AudioManager.PlayEffect(SoundCommon.JANDI_BUNNY_OUT, false);
            } else
            {
                AudioManager.PlayEffect(SoundCommon.JANDI_BUNNY_RUSTLE, false);
            }
            if (GetComponent<HexaObject>().IdleObj != null)
                this.GetComponent<HexaObject>().IdleObj.SetActive(false);
        }); 

        Observable.Timer(TimeSpan.FromSeconds(2f)).Subscribe(_ =>
        {
            if (PoolManager.Pools["PoolManager_GameEffect"].IsSpawned(spawn))
                PoolManager.Pools["PoolManager_GameEffect"].Despawn(spawn);
            Singleton<GameManager>.Instance.BunnyObjects.Add(this.GetComponent<HexaObject>());
            // Level 0 shows the bunny idle object; other levels show the block's own idle object
            // instead.
            if (jandiIndex == 0)
                BunnyIdleObject.SetActive(true);
            else
            {
                if (GetComponent<HexaObject>().IdleObj != null)
                    GetComponent<HexaObject>().IdleObj.SetActive(true);
            }
            GameGlobalData.isCheckingTurn = false;
        });
    }

    public void ShowBunnyIdle()
    {
    }
}
