using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// One earned item flying to its counter (coin, heart, medal or a booster icon). It first drifts
/// to a random point around the start, then flies to the target, calls the arrive callback and
/// goes back to the goods pool.
/// </summary>
public class Goods : MonoBehaviour
{
    /// <summary>
    /// The sprite-based types come first: their values index ImageManager.earnItemImage.
    /// </summary>
    public enum Type
    {
        NET_GUN = 0,
        SAND_SHOVEL,
        CROSS_DART,
        PUNCH_GUN,
        UFO,
        TURTLE,
        MOVE_3,
        COIN,
        HEART,
        MEDAL,
    }

    // Around radius used by the sprite version, which is not given one.
    private const float DEFAULT_AROUND_RADIUS = 0.5f;

    private Action onArrive;

    /// <summary>
    /// Used by the coin, heart and medal prefabs, whose picture is part of the prefab.
    /// </summary>
    public void ShowEarnEffect(Vector3 from, Vector3 to, float moveAroundSpeed, float moveToSpeed, float aroundRadius, Action OnArrive)
    {
        onArrive = OnArrive;
        transform.DOKill();
        transform.position = from;

        Vector3 aroundPos = new Vector3(from.x + UnityEngine.Random.Range(-aroundRadius, aroundRadius), from.y + UnityEngine.Random.Range(-aroundRadius, aroundRadius), from.z);

        transform.DOMove(aroundPos, moveAroundSpeed).SetEase(Ease.OutQuart).OnComplete(() => {
            transform.DOMove(to, moveToSpeed).SetEase(Ease.InSine).OnComplete(Arrive);
        });
    }

    /// <summary>
    /// Used by the generic goods prefab, which shows the given sprite.
    /// </summary>
    public void ShowEarnEffect(Sprite sprite, Vector3 from, Vector3 to, float moveAroundSpeed, float moveToSpeed, Action OnArrive)
    {
        Image image = GetComponent<Image>();
        if (image != null)
            image.sprite = sprite;

        ShowEarnEffect(from, to, moveAroundSpeed, moveToSpeed, DEFAULT_AROUND_RADIUS, OnArrive);
    }

    /// <summary>
    /// Stops the flight without calling the arrive callback.
    /// </summary>
    public void Cancel()
    {
        onArrive = null;
        transform.DOKill();
        Despawn();
    }

    void Arrive()
    {
        Action callback = onArrive;
        onArrive = null;
        if (callback != null)
            callback();

        Despawn();
    }

    void Despawn()
    {
        if (PoolManager.Pools[GameConstant.POOL_GOODS].IsSpawned(transform))
            PoolManager.Pools[GameConstant.POOL_GOODS].Despawn(transform);
        else
            gameObject.SetActive(false);
    }
}
