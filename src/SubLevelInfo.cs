/*
 * Serializable sub-level record: two int ids, five data strings, an int gameMode and a bool
 * isDrop.
 */
using UnityEngine;

[System.Serializable]
public class SubLevelInfo
{
    public int gid;
    public int oid;
    public string blockData;
    public string tileData;
    public string dropRate;
    public string blockDataAdd;
    public string collectData;
    public int gameMode;
    public bool isDrop;
}
