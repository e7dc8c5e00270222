/*
 * Looks up order values by key in an assigned OrderInLayerData asset and relays change notices.
 * UpdateLayer does not modify the asset; it only passes the pair to each subscribed handler.
 */
using System;
using UnityEngine;
using System.Linq;

public class OrderInLayerManager : Singleton<OrderInLayerManager>
{
    public OrderInLayerData data;

    public Action<OrderKVP> OnChangeSubscribes = delegate { };

    protected OrderInLayerManager()
    {
    }

    public int GetOrderInLayer(string key)
    {
        // The first pair with a matching key wins; -1 means no pair; data must be assigned, or
        // this throws.
        OrderKVP kvp = data.listOrders.FirstOrDefault(x => x.key == key);

        if (kvp == null)
            return -1;
        else
            return kvp.order;
    }

    public void SubscribeOrderChanged(Action<OrderKVP> OnChange)
    {
        OnChangeSubscribes += OnChange;
    }

    public void UnsubscribeOrderChanged(Action<OrderKVP> OnChange)
    {
        OnChangeSubscribes -= OnChange;
    }

    public void UpdateLayer(OrderKVP kvp)
    {
        if (OnChangeSubscribes != null)
            OnChangeSubscribes(kvp);
    }
}
