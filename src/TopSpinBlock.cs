/*
 * Handles a two-hit tile. The first hit moves nowState from 0 to 1 and swaps in the second sprite.
 * The second hit deletes the tile, adds 500 score and counts the removal. When
 * GameGlobalData.TopSpinDestinationPosition is set, it also plays pooled effects that fly to that
 * point and then update the goal text. isFlag blocks hits for 0.5 seconds after setup or after the
 * first hit. A UniRx timer clears it and also resets HexaObject.isDeleting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UniRx;

public class TopSpinBlock : MonoBehaviour
{
    public AnimationCurve anim1;
    public AnimationCurve anim2;

    /// <summary>
    /// 0 means the next hit only changes the look. Any value above 0 means the next hit removes the
    /// tile.
    /// </summary>
    public int nowState = 0;

    /// <summary>
    /// Hit lock. SetState does nothing while it is true.
    /// </summary>
    public bool isFlag = false;
    public GameObject SencondIdle;
    public SpriteRenderer idleImage;
    

    /// <summary>
    /// Sets the starting state from modeIndex: 0 gives the first look, and 1 gives the second look,
    /// where the next hit removes the tile. Other values leave the state and sprites untouched but
    /// still start the 0.5-second lock.
    /// </summary>
    public void SetTopSpin()
    {
        isFlag = false;

        if (GetComponent<HexaObject>().hexaObjectAttribute.modeIndex == 0)
        {
            nowState = 0;
            idleImage.sprite = Singleton<ImageManager>.Instance.SpinBlock[0];
            GetComponent<HexaObject>().objImg.sprite= Singleton<ImageManager>.Instance.SpinBlock[0];
            GetComponent<HexaObject>().IdleObj.SetActive(true);
            SencondIdle.SetActive(false);
		}else if(GetComponent<HexaObject>().hexaObjectAttribute.modeIndex == 1)
		{
            nowState = 1;
            SencondIdle.SetActive(true);
            GetComponent<HexaObject>().IdleObj.SetActive(false);
            idleImage.sprite = Singleton<ImageManager>.Instance.SpinBlock[1];
            GetComponent<HexaObject>().objImg.sprite = Singleton<ImageManager>.Instance.SpinBlock[1];
        }

        isFlag = true;
        // Clears the lock and isDeleting after 0.5 seconds, so a hit right after setup is ignored.
        UniRx.Observable.Timer(System.TimeSpan.FromSeconds(0.5))
            .Subscribe(_ =>
            {
			    {
			        isFlag = false;
                    this.gameObject.GetComponent<HexaObject>().isDeleting = false;
                    
			    }
            });
	}

    /// <summary>
    /// Returns the tile to state 0, stops transform tweens without completing them, and restores
    /// unit scale.
    /// </summary>
    private void resetState()
    {
        nowState = 0;
        transform.DOKill(false);
        transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Handles a single hit on the tile.
    /// </summary>
    public void SetState()
    {
        // A tile under any obstacle layer other than None or Blank ignores hits, so the layer
        // has to be cleared first.
        if (GetComponent<HexaObject>().hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.None
            && GetComponent<HexaObject>().hexaObjectAttribute.obstacleLayerType != HexaObjectDefine.ObstacleLayerType.Blank)
        {
            return;
        }

        if (nowState == 0)
        {
            if (isFlag == false)
            {
                // The first hit advances the state and sets the lock, then swaps the visuals to
                // the second look.
                nowState++;
                AudioManager.PlayEffect(SoundCommon.TOP_INTRO);
                isFlag = true;
                GetComponent<HexaObject>().IdleObj.SetActive(false);
                SencondIdle.SetActive(true);
                idleImage.sprite = Singleton<ImageManager>.Instance.SpinBlock[1];
                GetComponent<HexaObject>().objImg.sprite = Singleton<ImageManager>.Instance.SpinBlock[1];

				// Releases the lock after 0.5 seconds, so a quick second hit cannot remove the
				// tile.
				UniRx.Observable.Timer(System.TimeSpan.FromSeconds(0.5))
					.Subscribe(_ =>
					{
						isFlag = false;
                        this.gameObject.GetComponent<HexaObject>().isDeleting = false;
                        
					});

			}
        }
        else
        {
            // The removal path. Nothing in this branch clears isFlag again, so later calls do
            // nothing.
            if (nowState > 0 && isFlag == false)
            {
                isFlag = true;
                // Stops running scale tweens and resets the scale before the tile is deleted.
                transform.DOKill(false);
                this.transform.localScale = new Vector3(1, 1, 1);
				Singleton<DestroyManager>.Instance.DeleteImmediately(GetComponent<HexaObject>());
				Singleton<ScoreManager>.Instance.AddScore(500, GetComponent<HexaObject>());
                GameGlobalData.quest_topspin_remove++;

				// Without a destination, the tile is still deleted and scored, but there is no
				// flight effect and no goal-text update.
				if (GameGlobalData.TopSpinDestinationPosition == null)
					return;

                Transform PocketBallAni1 = null;
                Transform PocketBallAni2 = null;

                // The first effect plays at the tile's grid position and is replaced after 0.333
                // seconds.
                PocketBallAni1 = PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_TopB01");
                PocketBallAni1.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(GetComponent<HexaObject>().hexaObjectAttribute.x, GetComponent<HexaObject>().hexaObjectAttribute.y);

                AudioManager.PlayEffect(SoundCommon.TOP_COLLECT);

                Transform spawn1 = null;

                UniRx.Observable.Timer(System.TimeSpan.FromSeconds(0.333f))
                .Subscribe(_ =>
                {
                  if (PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(PocketBallAni1))
                        PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Despawn(PocketBallAni1);

                    PocketBallAni2 = PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_TopB02");
                    PocketBallAni2.localPosition = Singleton<ObjectUtils>.Instance.GetPosCollectFX(GetComponent<HexaObject>().hexaObjectAttribute.x, GetComponent<HexaObject>().hexaObjectAttribute.y);

                    // The flight time is the distance divided by 8. For example, a tile at (0,0)
                    // with the destination at (3,4) gives a distance of 5, so the flight takes
                    // 0.625 seconds.
                    float moveDuration = (float)CalculateDistanceDestination() / 8;

                    PocketBallAni2.localScale = new Vector3(1, 1, 1);

                    // Scale, X and Y are separate tweens of the same length with different eases,
                    // so the path bends instead of running straight.
                    PocketBallAni2.DOScale(new Vector3(0.7f, 0.7f, 0.7f), moveDuration).SetEase(anim2);
                    PocketBallAni2.DOMoveX(GameGlobalData.TopSpinDestinationPosition.position.x, moveDuration).SetEase(Ease.InSine);
                    PocketBallAni2.DOMoveY(GameGlobalData.TopSpinDestinationPosition.position.y, moveDuration).SetEase(Ease.Linear).SetEase(anim1).OnComplete(() =>
                    {
                        if (PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(PocketBallAni2))
                            PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Despawn(PocketBallAni2);
						// The destination is checked again because it may have been cleared during
						// the flight.
						if (GameGlobalData.TopSpinDestinationPosition != null)
						{
						    spawn1 = PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Spawn("FX_JackInTheBoxCollet");
						    spawn1.position = new Vector3(GameGlobalData.TopSpinDestinationPosition.position.x, GameGlobalData.TopSpinDestinationPosition.position.y, GameGlobalData.TopSpinDestinationPosition.position.z);
						}

						// The goal text and top UI shake update only after the effect arrives.
						Singleton<GoalManager>.Instance.ChangeGoalTextForTopSpin();
						Singleton<GamePlay>.Instance.ShakeTopUI();

                    });

                });

				// Despawns the arrival effect 3 seconds after the hit. spawn1 is captured by the
				// closure and is set only once the flight completes.
				UniRx.Observable.Timer(System.TimeSpan.FromSeconds(3))
						.Subscribe(_ =>
						{
						    if (PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].IsSpawned(spawn1))
						        PathologicalGames.PoolManager.Pools["PoolManager_CollectEffect"].Despawn(spawn1);
						});

			}
        }
    }

    /// <summary>
    /// Returns the straight-line distance in the XY plane from this tile to the destination,
    /// ignoring z. TopSpinDestinationPosition must be non-null when this is called.
    /// </summary>
    private double CalculateDistanceDestination()
    {
        double _distance;

        _distance = System.Math.Sqrt(System.Math.Pow(transform.position.x - GameGlobalData.TopSpinDestinationPosition.position.x, 2) + (System.Math.Pow(transform.position.y - GameGlobalData.TopSpinDestinationPosition.position.y, 2)));

        return _distance;
    }

    /// <summary>
    /// A coroutine that clears isFlag after 0.5 seconds. Unlike the timers in SetState, it does not
    /// reset isDeleting.
    /// </summary>
    IEnumerator OnCompleteAnimation()
    {
        yield return new WaitForSeconds(.5f);
        isFlag = false;

    }

}
