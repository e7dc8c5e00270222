/*
 * ScriptableObject asset holding a list of string keys, each paired with an order value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OrderKVP
{
    public string key;
    public int order;
}

public class OrderInLayerData : ScriptableObject
{
    public List<OrderKVP> listOrders;
}
