/*
 * Serializable player record: two uid strings, name and image text, int counters such as
 * gameLevel, life and coin, and a MyItem list.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserInfo
{
    public string ca_uid;
    public string fb_uid;
    public int gameLevel;
    public int starPoint;
    public int goldPoint;
    public int life;
    public int coin;
    public int honor_point;
    public int leagueRank;
    public string fbImgsrc;
    public string fname;
    public string name;
    public int sendAbleTime;
    public List<MyItem> myItemList;
}
