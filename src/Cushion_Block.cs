/*
 * Removes a cushion block from the board when it is hit, unless the short guard window opened by
 * SetCushion is still running. SetCushion raises isFlag and a UniRx timer lowers it 0.5 seconds
 * later. Outside that window, and only when no obstacle layer covers the block, SetState deletes
 * the block, scores it, counts it for the quest and shows a pooled shield effect.
 */
using System;
using UnityEngine;
using PathologicalGames;
using UniRx;
using System.Collections;

public class Cushion_Block : MonoBehaviour
{
    public bool isFlag;

    public void SetCushion()
    {
        isFlag = true;
        Observable.Timer(System.TimeSpan.FromSeconds(0.5)).Subscribe(_ =>
        {
            isFlag = false;
        });
    }
    IEnumerator OnCompleteAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        isFlag = false;
    }


    public void SetState()
    {
        // Calls made within 0.5 seconds of SetCushion are dropped; the flag clears by itself, so
        // no caller has to reset it.
        if (isFlag) return;
        // 장애물로 사용하지 않는 경우에만 체크
        if (GetComponent<HexaObject>().hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
            GetComponent<HexaObject>().hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
        {
            Singleton<DestroyManager>.Instance.DeleteImmediately(GetComponent<HexaObject>());
            Singleton<ScoreManager>.Instance.AddScore(800, this.GetComponent<HexaObject>(), true);
            GameGlobalData.quest_shiled_remove++;
            // Create Tween Effect
            Transform sprite = null;
            sprite = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_Shield");
            sprite.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y);
            AudioManager.PlayEffect(SoundCommon.CUSHION_BLOCK, false);
            // After 0.75 seconds the effect goes back to its pool; the IsSpawned check skips the
            // despawn if the instance has already been returned.
            Observable.Timer(System.TimeSpan.FromSeconds(0.75f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(sprite))
                {
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(sprite);
                }
            });
        }
    }
}
