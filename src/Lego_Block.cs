/*
 * Drives a wooden multi-hit block whose level, legoIndex, is read from the attribute's modeIndex
 * and drops by one per SetState call. Each hit swaps the sprite and plays a wood effect. The hit
 * that takes the level below zero counts the quest, checks goals, despawns the block and adds 300
 * score. isFlag locks out further hits until a 0.5 s timer clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JsonFx.Json;
using PathologicalGames;
using UniRx;
using DG.Tweening;

public class Lego_Block : MonoBehaviour
{

    public SpriteRenderer spriteRenderer;
    public int legoIndex;
    /// <summary>
    /// Lock shared by SetImage, SetState and ShowAnimation; while it is true, hits are ignored.
    /// </summary>
    public bool isFlag = false;
 
    public void SetImage()
    {
        isFlag = true;
        legoIndex = GetComponent<HexaObjectAttribute>().modeIndex;
        spriteRenderer.sprite = Singleton<ImageManager>.Instance.LegoBlock[legoIndex];
        Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
        {
            isFlag = false;
        });
    }

    /// <summary>
    /// isDuple skips the InitBlock call at entry. Example: level 1 becomes 0, with sprite
    /// LegoBlock[0] and FX_WoodBlock04; level 0 becomes -1, plays FX_WoodBlock05 and destroys the
    /// block.
    /// </summary>
    public void SetState(bool isDuple = false)
    {
        if(!isFlag)
        {
            if (!isDuple)
            {
                this.GetComponent<HexaObject>().InitBlock();
            }
            isFlag = true;
            // A block already below zero takes no further change from a hit.
            if (legoIndex < 0)
                return;
            legoIndex--;
            AudioManager.PlayEffect(SoundCommon.LEGO_BLOCK, false);
            if (legoIndex < 0)
            {
                GameGlobalData.quest_legoblock_remove += 1;
                this.GetComponent<HexaObject>().InitBlock();
                Singleton<GoalManager>.Instance.CollectCheck(this.GetComponent<HexaObject>().hexaObjectAttribute.blockType, this.GetComponent<HexaObject>().hexaObjectAttribute.colorType, this.GetComponent<HexaObject>().hexaObjectAttribute.obstacleType, this.GetComponent<HexaObject>());
                Singleton<DestroyManager>.Instance.ShowDestroyEffectAndDespawnBlock(this.GetComponent<HexaObject>(), false);
                Singleton<ScoreManager>.Instance.AddScore(300, this.GetComponent<HexaObject>(), true);
            }
            else
            {
                spriteRenderer.sprite = Singleton<ImageManager>.Instance.LegoBlock[legoIndex];
            }
            // The FX_WoodBlock01 default also covers levels above 3.
            string animString = "FX_WoodBlock01";
            if (legoIndex == 3)
            {
                animString = "FX_WoodBlock01";
            }
            else if (legoIndex == 2)
            {
                animString = "FX_WoodBlock02";
            }
            else if (legoIndex == 1)
            {
                animString = "FX_WoodBlock03";
            }
            else if (legoIndex == 0)
            {
                animString = "FX_WoodBlock04";
            }
            else if (legoIndex < 0)
            {
                animString = "FX_WoodBlock05";
            }            
            Transform spawn = null;
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn(animString);
            spawn.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(GetComponent<HexaObject>().hexaObjectAttribute.x, GetComponent<HexaObject>().hexaObjectAttribute.y, 0);
            // Rotates the effect 270 degrees about x after it is placed.
            spawn.Rotate(new Vector3(270,0,0));
            // The lock and isDeleting are released together with the effect's despawn after 0.5 s.
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                isFlag = false;
                GetComponent<HexaObject>().isDeleting = false;
            });
        }

    }
    /// <summary>
    /// Coroutine form of the lock release: waits 0.5 s, then clears isFlag.
    /// </summary>
    IEnumerator ShowAnimation()
    {
        if (legoIndex < 0)
        {
        }
        yield return new WaitForSeconds(0.5f);
        isFlag = false;
    }




}
