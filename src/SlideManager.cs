/*
 * Sequences the in-game transitions around a level's start, finale and failure with timed
 * callbacks, pooled effects and audio changes. Each path hands control on at its end. The finale
 * goes to GameManager.ShowFinaleReal, the start to the timeline's ReadyToStart event, and failure
 * to the level-fail popup. The finale and fail paths toggle the DestroyManager input blocker
 * around their effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UniRx;

public class SlideManager : Singleton<SlideManager>
{
	public enum SlideType
	{
        Bomb = 0,
    }

    public GameObject FailSkipObject;
    Transform failSpawn;

    public GameObject slide_Start;

    protected SlideManager()
    {
    }
    /// <summary>
    /// Input stays blocked for the whole 3.5 second effect. The callback restores the level's music
    /// and returns both effects to the pool. It then sets isFinale and lowers the blocker before
    /// calling ShowFinaleReal.
    /// </summary>
    public void ShowFinaleEffect()
    {
        AudioManager.StopAll();
        AudioManager.PlayEffect(SoundCommon.FINALE_TOYPARTY);

        Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(true);

        Transform fxFinaleShake = PoolManager.Pools["PoolManager_GameUI"].Spawn("FX_Finale_SA");
        Transform fxFinale = PoolManager.Pools["PoolManager_GameUI"].Spawn("FX_Finale");
        fxFinaleShake.localPosition = new Vector3(0.0f, 0.0f, -1300);
        fxFinale.localPosition = new Vector3(0.0f, 0.0f, -1000);
        fxFinaleShake.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        fxFinale.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        Observable.Timer(System.TimeSpan.FromSeconds(3.5f)).Subscribe(_ =>
        {

            if (GameGlobalData.isTreauseLevel) {
                AudioManager.PlayBGM(SoundCommon.INGAME_BGM_TREASURE, true);
            } else {
                AudioManager.PlayBGM(SoundCommon.INGAME_BGM, true);
            }

            if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(fxFinaleShake))
            {
                PoolManager.Pools["PoolManager_GameUI"].Despawn(fxFinaleShake);
            }

            if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(fxFinale))
            {
                PoolManager.Pools["PoolManager_GameUI"].Despawn(fxFinale);
            }

            GameGlobalData.isFinale = true;
            Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(false);
            Singleton<GameManager>.Instance.ShowFinaleReal();
        });
    }

    /// <summary>
    /// Timing from the call: the popup opens at 0.3 seconds and closes at 1.8. At 2.6 the music
    /// starts and ReadyToStart is sent, both skipped in challenge mode.
    /// </summary>
    public void ShowSlide_GameStart() {
        Singleton<ScoreManager>.Instance.AddScore(0, null, false, null, true);

        Observable.Timer(System.TimeSpan.FromSeconds(0.3f)).Subscribe(_ => {
            AudioManager.PlayEffect(SoundCommon.INGAME_START_POPUP);
            PopupSingleton<InGameStartPopup>.Instance.ShowPopup();
        });

        Observable.Timer(System.TimeSpan.FromSeconds(1.8f)).Subscribe(_ =>
        {
            AudioManager.PlayEffect(SoundCommon.POPUP_CLOSE);
            PopupSingleton<InGameStartPopup>.Instance.Close();
        });

        Observable.Timer(System.TimeSpan.FromSeconds(2.6f)).Subscribe(_ =>
        {

            if (GameGlobalData.isChallenge == false)
            {

                if (GameGlobalData.isTreauseLevel) {
                    AudioManager.PlayBGM(SoundCommon.INGAME_BGM_TREASURE, false);
                } else {
                    AudioManager.PlayBGM(SoundCommon.INGAME_BGM, false);
                }

                Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.ReadyToStart);
            }
            
        });
    }

    public void ShowFailEffect()
    {
        AudioManager.PlayEffect(SoundCommon.FAIL_ANIMATION);
        // Started by name so SkipFailAnimation can stop it with the same string; Unity stops a
        // name-started coroutine only that way.
        StartCoroutine("startFailAnimation");
    }

    IEnumerator startFailAnimation()
    {
        yield return new WaitForSeconds(0.1f);

        FailSkipObject.SetActive(false);
        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(failSpawn))
        {
            PoolManager.Pools["PoolManager_GameUI"].Despawn(failSpawn);
            failSpawn = null;
        }
        Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(false);

        AudioManager.StopAll();
        AudioManager.PlayBGM(SoundCommon.INGAME_FAIL_POPUP, false);
        PopupSingleton<LevelFailPopup>.Instance.ShowPopup();

    }

    /// <summary>
    /// Does the coroutine's work at once and cancels it so the popup is not shown twice. Unlike the
    /// coroutine, it does not call AudioManager.StopAll first.
    /// </summary>
    public void SkipFailAnimation()
    {
        FailSkipObject.SetActive(false);
        StopCoroutine("startFailAnimation");

        if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(failSpawn))
        {
            PoolManager.Pools["PoolManager_GameUI"].Despawn(failSpawn);
            failSpawn = null;
        }
        Singleton<DestroyManager>.Instance.BlockBlocker.SetActive(false);

        AudioManager.PlayBGM(SoundCommon.INGAME_FAIL_POPUP, false);
        PopupSingleton<LevelFailPopup>.Instance.ShowPopup();
    }
}
