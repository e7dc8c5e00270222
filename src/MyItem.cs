/*
 * Serializable record pairing an iid with an item_cnt value.
 */
using UnityEngine;

[System.Serializable]
public class MyItem
{
    public int iid;
    public int item_cnt;
}
