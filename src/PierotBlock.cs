/*
 * Plays a clearable block's removal. SetState spawns an opening effect and checks goals, then
 * flies a second effect to GameGlobalData.PierrotDestinationPosition, scoring 300 and updating the
 * goal text on arrival. ShowEffect is a coroutine variant that staggers each block by
 * GameManager.jackBlockDeleteCount and may restart input through initGames. ShowIDleAni plays a
 * one-second idle animation. Timing runs on UniRx timers, DOTween tweens or coroutine waits, and
 * isFlag guards SetState against a second entry.
 */
using UnityEngine;
using System.Collections;
using UniRx;
using System;
using DG.Tweening;
using PathologicalGames;

public class PierotBlock : MonoBehaviour
{
    private HexaObjectAttribute hexaObjectAttribute;
    public AnimationCurve anim1;
    public AnimationCurve anim2;
    /// <summary>
    /// Guard for SetState; cleared by both the 0.2 s and 0.617 s timers and by ShowEffect.
    /// </summary>
    public bool isFlag = false;
    HexaObjectDefine.ColorType nowColor;
    void Awake()
    {
        this.hexaObjectAttribute = this.GetComponent<HexaObjectAttribute>();
    }

    
    /// <summary>
    /// Swaps the idle image for the ready animation for 1 s. The swap back happens only if the
    /// ready object is still active, while GameManager.resetJackIdle is called either way.
    /// </summary>
    public void ShowIDleAni()
    {
        this.GetComponent<HexaObject>().IdleObj.SetActive(false);
        this.GetComponent<HexaObject>().ReadyAnimationObj.SetActive(true);
        AudioManager.PlayEffect(SoundCommon.JACK_IDLE, false);

        Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            if (this.GetComponent<HexaObject>().ReadyAnimationObj.activeSelf)
            {
                this.GetComponent<HexaObject>().IdleObj.SetActive(true);
                this.GetComponent<HexaObject>().ReadyAnimationObj.SetActive(false);
            }
            Singleton<GameManager>.Instance.resetJackIdle();
        });
    }

    



    public void SetState()
    {
        if(!isFlag)
        {
            isFlag = true;
            AudioManager.PlayEffect(SoundCommon.JACK_INTHE_BOX, false);
            GameGlobalData.quest_jack_remove += 1;
            Transform spawn = null;
            Transform spawn1 = null;
            Transform spawn2 = null;

            spawn2 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxA");
            spawn2.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y, 0);
            spawn2.localScale = new Vector3(1, 1, 1);
            // Vibration happens only for users at game_level 1.
            if (Singleton<NetworkManager>.Instance.userInfo.game_level == 1)
            {
                Singleton<GamePlay>.Instance.vibratePhone();
            }
            // After 0.2 s the lock is released and goal collection is checked, before the flying
            // effect starts.
            Observable.Timer(TimeSpan.FromSeconds(0.2f)).Subscribe(_ =>
            {
                isFlag = false;
                Singleton<GoalManager>.Instance.CollectCheck(this.GetComponent<HexaObject>().hexaObjectAttribute.blockType, this.GetComponent<HexaObject>().hexaObjectAttribute.colorType, this.GetComponent<HexaObject>().hexaObjectAttribute.obstacleType, this.GetComponent<HexaObject>());
            });
            Observable.Timer(TimeSpan.FromSeconds(0.617f)).Subscribe(_ =>
            {
                isFlag = false;
                this.GetComponent<HexaObject>().isDeleting = false;
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn2))
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn2);
                // Without a destination, the block gets no score and no flying effect.
                if (GameGlobalData.PierrotDestinationPosition == null)
                {
                    return;
                }
                Singleton<ScoreManager>.Instance.AddScore(300, this.GetComponent<HexaObject>(), true);

                if (GameGlobalData.PierrotDestinationPosition != null)
                {
                    spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxB");
                    spawn.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y, 0);
                     
                    // Flight time scales with distance at 8 units per second, e.g. a distance of 4
                    // units gives 0.5 s.
                    float time = (float)CalculateDistanceDestination() / 8.0f;
                    spawn.localScale = new Vector3(1, 1, 1);
                    // Scale shrinks from 1 to 0.7 over the flight on the anim2 curve.
                    spawn.DOScale(new Vector3(0.7f, 0.7f, 0.7f), time).SetEase(anim2);
                    spawn.DOMoveX(GameGlobalData.PierrotDestinationPosition.position.x, time).SetEase(Ease.InSine);
                    // Y aims one unit below the destination. The later SetEase(anim1) replaces
                    // Linear, so the curve governs y while x eases InSine.
                    spawn.DOMoveY(GameGlobalData.PierrotDestinationPosition.position.y - 1, time).SetEase(Ease.Linear).SetEase(anim1).OnComplete(() =>
                    {
                        if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
                            PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
                        if (GameGlobalData.PierrotDestinationPosition != null)
                        {
                            spawn1 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxCollet");
                            spawn1.position = new Vector3(GameGlobalData.PierrotDestinationPosition.position.x, GameGlobalData.PierrotDestinationPosition.position.y, GameGlobalData.PierrotDestinationPosition.position.z);

                        }
                        Singleton<GoalManager>.Instance.ChangeGoalTextForJack();
                        Singleton<GamePlay>.Instance.ShakeTopUI();

                    });
                }
            });
            // spawn1 is the variable assigned in OnComplete above; this 3 s timer despawns
            // whatever it holds at that moment.
            Observable.Timer(TimeSpan.FromSeconds(3f)).Subscribe(_ =>
            {
                if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn1))
                    PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn1);
            });
        }
    }

    /// <summary>
    /// Straight-line distance using x and y only, ignoring z; requires PierrotDestinationPosition
    /// to be set. Example: from (0,0) to (3,4) gives 5.
    /// </summary>
    double CalculateDistanceDestination()
    {
        double distance;
        distance = System.Math.Sqrt(System.Math.Pow((this.transform.position.x - GameGlobalData.PierrotDestinationPosition.position.x),2) + (System.Math.Pow((this.transform.position.y - GameGlobalData.PierrotDestinationPosition.position.y), 2)));
        return distance;
    }

    /// <summary>
    /// Coroutine variant of removal. The start delay is jackBlockDeleteCount / 10 seconds, e.g. a
    /// count of 3 waits 0.3 s. The count rises for each block that flies, so later blocks start
    /// later.
    /// </summary>
    IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(Singleton<GameManager>.Instance.jackBlockDeleteCount / 10.0f);

        this.GetComponent<HexaObject>().IdleObj.SetActive(false);
        this.GetComponent<HexaObject>().ReadyAnimationObj.SetActive(true);
        Transform spawn = null;
        Transform spawn1 = null;
        AudioManager.PlayEffect(SoundCommon.JACK_INTHE_BOX, false);
        yield return new WaitForSeconds(0.5f);
        isFlag = false;
        GetComponent<HexaObject>().isDeleting = false;
        // About 1.27 s after the stagger, the score is added and the block is reset to its idle
        // image.
        yield return new WaitForSeconds(0.767f);
        Singleton<ScoreManager>.Instance.AddScore(300, this.GetComponent<HexaObject>(), true);
        this.GetComponent<HexaObject>().IdleObj.SetActive(true);
        this.GetComponent<HexaObject>().ReadyAnimationObj.SetActive(false);
        this.GetComponent<HexaObject>().InitBlock();
        if (GameGlobalData.PierrotDestinationPosition != null)
        {
            spawn = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxB");
            spawn.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y, 0);
            // Fixed 0.817 s flight to one unit above the destination, matched by the wait below
            // before the despawn.
            spawn.DOMoveX(GameGlobalData.PierrotDestinationPosition.position.x, 0.817f).SetEase(Ease.InOutBack);
            spawn.DOMoveY(GameGlobalData.PierrotDestinationPosition.position.y + 1, 0.817f).SetEase(Ease.InBack);
            Singleton<GameManager>.Instance.jackBlockDeleteCount += 1;
            Singleton<GoalManager>.Instance.CollectCheck(this.GetComponent<HexaObject>().hexaObjectAttribute.blockType, this.GetComponent<HexaObject>().hexaObjectAttribute.colorType, this.GetComponent<HexaObject>().hexaObjectAttribute.obstacleType, this.GetComponent<HexaObject>());
            // The game reinitializes and the stagger counter resets to 0 only while the timeline
            // waits for input during play.
            if (Singleton<TimelineManager>.Instance.currentEventTypeRxProp.Value == TimelineManager.EventType.ReadyInput && GameGlobalData.INGAME_STATE == GameGlobalData.GAME_PLAY)
            {
                    Singleton<GameManager>.Instance.initGames();
                    Singleton<GameManager>.Instance.jackBlockDeleteCount = 0;
            }
        }
        yield return new WaitForSeconds(0.817f);
        if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn))
            PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn);
        if (GameGlobalData.PierrotDestinationPosition != null)
        {
            spawn1 = PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxCollet");
            spawn1.position = new Vector3(GameGlobalData.PierrotDestinationPosition.position.x, GameGlobalData.PierrotDestinationPosition.position.y, GameGlobalData.PierrotDestinationPosition.position.z);

        }
        // The shake runs even when there is no destination.
        Singleton<GamePlay>.Instance.ShakeTopUI();
        yield return new WaitForSeconds(1f);        
        if (PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn1))
            PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn1);


    }





}
