/*
 * Animates earned goods flying from one point to another as a batch of pooled Goods objects.
 * ShowEarnEffect picks the route: coin, heart and medal use their own prefabs through
 * ShowEarnEffectPrefab, and other types use a shared prefab showing a sprite from ImageManager.
 * Both routes stop the running emission coroutine and divide the total emission time by count to
 * get the gap between spawns. They then start a coroutine that spawns the items and records them
 * in listSpawnedGoods. Only one emission runs at a time, and CancelEarnEffect stops it and cancels
 * the goods of the latest batch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class GoodsEarnManager : Singleton<GoodsEarnManager>
{
	/// <summary>
	/// The emission coroutine currently running; starting another emission stops it, halting any
	/// further spawning from it.
	/// </summary>
	private Coroutine curoutineEffect;

	#region Properties

	/// <summary>
	/// Holds the most recent batch only, because each emission clears it before spawning, so
	/// CancelEarnEffect cannot reach goods from earlier batches.
	/// </summary>
	private List<Goods> listSpawnedGoods = new List<Goods>();
	#endregion

	protected GoodsEarnManager() {}

	/// <summary>
	/// Clamps 0.01 s per item into the 0.1 to 0.3 s range: 5 items give 0.1, 20 give 0.2, 50 give
	/// 0.3.
	/// </summary>
	public float GetTotalEmmisionTime(int count)
	{
		float emissionTime = count * 0.01f;

		if(emissionTime < 0.1f)
		{
			emissionTime = 0.1f;
		}
		else if(emissionTime > 0.3f)
		{
			emissionTime = 0.3f;
		}
		return emissionTime;
	}

	public void ShowEarnEffect(Transform itemParent, Goods.Type type, int count, float scale, Vector3 from, Vector3 to, float totalEmissionTime, float moveAroundSpeed = 0.15f, float moveToSpeed = 1.0f)
	{
		// Only the listed item types get an acquire sound, and only the sprite route receives it;
		// coin, heart and medal sounds are chosen inside earnEffectPrefab instead.
		System.Action OnAquire = null;
		if(type == Goods.Type.NET_GUN ||
		   type == Goods.Type.SAND_SHOVEL ||
		   type == Goods.Type.CROSS_DART ||
		   type == Goods.Type.PUNCH_GUN ||
		   type == Goods.Type.UFO ||
		   type == Goods.Type.TURTLE ||                   
		   type == Goods.Type.MOVE_3)
        {
            OnAquire = () => {
                PlayAquireSound(SoundCommon.GET_LIFE_UI);
            };
		}

		if(type == Goods.Type.COIN)
		{
			ShowEarnEffectPrefab(itemParent, GameConstant.GOODS_PREFAB_COIN, count, scale, from, to, totalEmissionTime, moveAroundSpeed, moveToSpeed);
		}
		else if(type == Goods.Type.HEART)
		{
			ShowEarnEffectPrefab(itemParent, GameConstant.GOODS_PREFAB_HEART, count, scale, from, to, totalEmissionTime, moveAroundSpeed, moveToSpeed);
		}
		else if(type == Goods.Type.MEDAL)
		{
			ShowEarnEffectPrefab(itemParent, GameConstant.GOODS_PREFAB_MEDAL, count, scale, from, to, totalEmissionTime, moveAroundSpeed, moveToSpeed);
		}
		else
		{
			// The sprite is taken from earnItemImage at the enum's integer value, so that array
			// has to follow Goods.Type order.
			ShowEarnEffect(itemParent, Singleton<ImageManager>.Instance.earnItemImage[(int)type], count, scale, from, to, totalEmissionTime, moveAroundSpeed, moveToSpeed, OnAquire);
		}
	}

	/// <summary>
	/// 프리팹으로 아이템 획득 효과 보이기
	/// 코인, 하트, 메달 용
	/// </summary>
	public void ShowEarnEffectPrefab(Transform itemParent, string prefabName, int count, float scale, Vector3 from, Vector3 to, float totalEmissionTime, float moveAroundSpeed = 0.15f, float moveToSpeed = 1.0f)
	{
		if(null != curoutineEffect)
		{
			StopCoroutine(curoutineEffect);
		}

		// Gap between spawns; a count of 0 yields an infinite float gap, but the loop then spawns
		// nothing.
		float emmisionTime = totalEmissionTime / count;

		curoutineEffect = StartCoroutine(earnEffectPrefab(itemParent, prefabName, count, scale, emmisionTime, from, to, moveAroundSpeed, moveToSpeed));
	}	

	IEnumerator earnEffectPrefab(Transform itemParent, string prefabName, int count, float scale, float emmisionTime, Vector3 from, Vector3 to, float moveAroundSpeed, float moveToSpeed)
	{
		int spawnPerLoop = 1;

		//총 모션 시간이 0.01초 미만인 경우 처리
		if (emmisionTime < 0.01f)
		{
			// When the gap is below 0.01 s, several items are spawned per wait instead, e.g. 100
			// items over 0.3 s give a 0.003 s gap and 3 items per wait.
			spawnPerLoop = (int)(0.01f / emmisionTime);
			if (spawnPerLoop < 0)
				spawnPerLoop = 1;
		}

		WaitForSeconds wait = new WaitForSeconds (emmisionTime);
		listSpawnedGoods.Clear ();

		int spawned = spawnPerLoop;
		for (int i = 0; i < count; i++)
		{
			Goods goods = PoolManager.Pools[GameConstant.POOL_GOODS].Spawn(prefabName).GetComponent<Goods>();
			goods.transform.SetParent(itemParent);
			goods.transform.localScale = Vector3.one * scale;

			// Each item is shifted one unit further along z at both ends, so the batch is layered
			// in depth.
			Vector3 vecDepth = Vector3.forward * (1 * i);

			if(prefabName.Equals(GameConstant.GOODS_PREFAB_HEART) && GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
				goods.GetComponent<Canvas>().overrideSorting = true; 


			goods.ShowEarnEffect(from + vecDepth, to + vecDepth, moveAroundSpeed, moveToSpeed, Singleton<LocalDataManager>.Instance.var.EarnAroundRadius, () => 
				                     {
					// Callback handed to each Goods: it spawns the acquire effect at the unshifted
					// target, using GOODS_PREFAB_ACQUIRE_S in the in-game scene, then plays the
					// sound for this prefab and, in-game, pulses the matching heart or coin alpha
					// on GamePlay.
					string acquirePrefab = GameConstant.GOODS_PREFAB_ACQUIRE;
					if(GameGlobalData.CURRENT_SCENE == GameGlobalData.INGAME_SCENE)
						acquirePrefab = GameConstant.GOODS_PREFAB_ACQUIRE_S;

					Transform acquireEffect = PoolManager.Pools[GameConstant.POOL_GOODS].Spawn(acquirePrefab);
					acquireEffect.SetParent(itemParent);
					acquireEffect.position = to;

					if(prefabName.Equals(GameConstant.GOODS_PREFAB_HEART))
					{
						PlayAquireSound(SoundCommon.GET_LIFE_UI);
						if(GameGlobalData.CURRENT_SCENE == GameGlobalData.INGAME_SCENE)
						{
							Singleton<GamePlay>.Instance.HeartAlphaInEffect(Singleton<LocalDataManager>.Instance.var.EarnHeartAlpha);
							Singleton<GamePlay>.Instance.HeartAlphaOutEffect();
						}
					}
					else if(prefabName.Equals(GameConstant.GOODS_PREFAB_COIN))
					{
						PlayAquireSound(SoundCommon.GET_COIN_UI);
						if(GameGlobalData.CURRENT_SCENE == GameGlobalData.INGAME_SCENE)
						{
							Singleton<GamePlay>.Instance.CoinAlphaInEffect(Singleton<LocalDataManager>.Instance.var.EarnCoinAlpha);
							Singleton<GamePlay>.Instance.CoinAlphaOutEffect();
						}
					}
					else if(prefabName.Equals(GameConstant.GOODS_PREFAB_MEDAL))
					{
						PlayAquireSound(SoundCommon.GET_MEDAL_UI);
					}
				                     });
		
			listSpawnedGoods.Add(goods);		
			// Counts down the current group; after every spawnPerLoop items the coroutine yields
			// once, reusing the same WaitForSeconds.
			spawned--;
			if(spawned <= 0)
			{
				yield return wait;

				spawned = spawnPerLoop;
			}
		}
	}

    private void PlayAquireSound(string soundID)
    {
        AudioManager.PlayEffect(soundID, false);
    }

    
    public void ShowEarnEffect(Transform itemParent, Sprite sprite, int count, float scale, Vector3 from, Vector3 to, float totalEmissionTime, float moveAroundSpeed = 0.15f, float moveToSpeed = 1.0f, Action OnAquire = null)
	{
		if(null != curoutineEffect)
		{
			StopCoroutine(curoutineEffect);
		}
		
		float emmisionTime = totalEmissionTime / count;
		
		curoutineEffect = StartCoroutine(earnEffect(itemParent, sprite, count, scale, emmisionTime, from, to, moveAroundSpeed, moveToSpeed, OnAquire));
	}	

	public void CancelEarnEffect()
	{
		if(null != curoutineEffect)
		{
			StopCoroutine(curoutineEffect);
		}

		// Cancels each goods of the latest batch that still exists and is active.
		foreach(Goods goods in listSpawnedGoods)
		{
			if(goods != null && goods.gameObject.activeSelf)
				goods.Cancel();
		}
	}

	IEnumerator earnEffect(Transform itemParent, Sprite sprite, int count, float scale, float emmisionTime, Vector3 from, Vector3 to, float moveAroundSpeed, float moveToSpeed, Action OnAquire)
	{
		WaitForSeconds wait = new WaitForSeconds(emmisionTime);

		listSpawnedGoods.Clear();

		for(int i = 0; i < count; i++)
		{
            // Unlike the prefab route, this spawns one item per wait, with no grouping for very
            // short gaps.
            Goods goods = PoolManager.Pools[GameConstant.POOL_GOODS].Spawn(GameConstant.PREFAB_GOODS).GetComponent<Goods>();
            goods.transform.SetParent(itemParent);
            goods.transform.localScale = Vector3.one * scale;

			goods.ShowEarnEffect(sprite, from, to, moveAroundSpeed, moveToSpeed, OnAquire);
			listSpawnedGoods.Add(goods);
			
			yield return wait;
		}
	}
}
