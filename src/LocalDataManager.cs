using System;
using UnityEngine;

/// <summary>
/// 로컬 데이터 관리 클래스
/// </summary>
public class LocalDataManager : Singleton<LocalDataManager>
{
    // 내 level
    public int myLevel;
    // 내 Coin
    public int myCoin;

    // 철권마이크
    public int punchGunCount;
    // 을지로 삽
    public int sandShovelCount;
    // 회식 다트
    public int dartCount;
    // 대통령님 취조당하실때 쓰신 그물망 건
    public int netGunCount;
    // 카드 가위
    public int scissorCount;

    // Game Variables
    public GameVariables var;

    protected LocalDataManager() {}

    /// <summary>
    /// The fields are loaded once from PlayerPrefs. The Set methods for items add to these cached
    /// fields, so they depend on this having run.
    /// </summary>
    private void Start()
    {
        myLevel = GetMyLevelNum();
        myCoin = GetMyMyCoin();

        punchGunCount = GetMyPunchGun();
        sandShovelCount = GetMySandShovel();
        dartCount = GetMyDart();
        netGunCount = GetMyNetgun();
        scissorCount = GetMyScissor();
        
        // The settings are stored as ints. Only 1 means on, and a missing key defaults to 1, so
        // sound starts on for a new player.
        if (GetBGM() == 1)
        {
            GameGlobalData.isBGM = true;
        }
        else
        {
            GameGlobalData.isBGM = false;
        }

        if (GetEffect() == 1)
        {
            GameGlobalData.isEffect = true;
        }
        else
        {
            GameGlobalData.isEffect = false;
        }
    }

    /// <summary>
    /// 레벨
    /// </summary>
    public void SetMyLevelNum(int level)
    {
        PlayerPrefs.SetInt("LevelNum", level);
    }

    public int GetMyLevelNum()
    {
        return PlayerPrefs.GetInt("LevelNum",1);
    }

    /// <summary>
    /// This writes the current myCoin field, so callers change myCoin before calling it.
    /// </summary>
    public void SetMyMyCoin()
    {
        PlayerPrefs.SetInt("MyCoin", myCoin);
    }

    public int GetMyMyCoin()
    {
        // A new player starts with 60 coins.
        return PlayerPrefs.GetInt("MyCoin",60);
    }

    public void SetUserTrophy(int level, int trophy)
    {
        // Level 3 uses the key "TrophyLevel_3". An unset level reads as 1.
        PlayerPrefs.SetInt("TrophyLevel_" + level.ToString(), trophy);
    }

    public int GetUserTrophy(int level)
    {
        return PlayerPrefs.GetInt("TrophyLevel_" + level.ToString(), 1);
    }

    /// <summary>
    /// count is a delta, not a total. With 3 cached, count 2 stores 5 and count -1 stores 2. The
    /// same rule applies to the other item setters.
    /// </summary>
    public void SetMyPunchGun(int count)
    {
        this.punchGunCount += count;
        PlayerPrefs.SetInt("punchgun", punchGunCount);
    }

    public int GetMyPunchGun()
    {
        // A new player starts with 3 of each item.
        return PlayerPrefs.GetInt("punchgun", 3);
    }

    public void SetMySandShovel(int count)
    {
        this.sandShovelCount += count;
        PlayerPrefs.SetInt("sandshovel", sandShovelCount);
    }

    public int GetMySandShovel()
    {
        return PlayerPrefs.GetInt("sandshovel", 3);
    }

    public void SetMyDart(int count)
    {
        this.dartCount += count;
        PlayerPrefs.SetInt("dart", dartCount);
    }

    public int GetMyDart()
    {
        return PlayerPrefs.GetInt("dart", 3);
    }

    public void SetMyNetgun(int count)
    {
        this.netGunCount += count;
        PlayerPrefs.SetInt("netgun", netGunCount);
    }

    public int GetMyNetgun()
    {
        return PlayerPrefs.GetInt("netgun", 3);
    }

    public void SetMyScissor(int count)
    {
        this.scissorCount += count;
        PlayerPrefs.SetInt("scissor", scissorCount);
    }

    public int GetMyScissor()
    {
        return PlayerPrefs.GetInt("scissor", 3);
    }
    
    public void SetEffect(int count)
    {
        PlayerPrefs.SetInt("effect", count);
    }

    public int GetEffect()
    {
        return PlayerPrefs.GetInt("effect", 1);
    }

    public void SetBGM(int count)
    {
        PlayerPrefs.SetInt("bgm", count);
    }

    public int GetBGM()
    {
        return PlayerPrefs.GetInt("bgm", 1);
    }


    /// <summary>
    /// 해당 날짜에 무료 아이템을 받았는지
    /// 0 : 받기 전, 1 : 받은 후
    /// </summary>
    public int GetDailyItem()
    {
        // The key holds only the day of the month, for example "dailyItem5" on the 5th. 0 means
        // not yet claimed.
        return PlayerPrefs.GetInt("dailyItem" + System.DateTime.Now.Day, 0);
    }

    /// <summary>
    /// 해당 날짜에 무료 아이템을 받고 1로 세팅
    /// </summary>
    public void SetDailyItem()
    {
        PlayerPrefs.SetInt("dailyItem" + System.DateTime.Now.Day, 1);
    }
    
    /// <summary>
    /// 해당 날짜에 무료 아이템을 받았는지
    /// 세션으로 체크
    /// 1부터 시작
    /// </summary>
    public int GetDailySession()
    {
        return PlayerPrefs.GetInt("dailysession" + System.DateTime.Now.Day, 1);
    }

    /// <summary>
    /// 해당 날짜에 무료 아이템을 받고 +1
    /// 아이템 받을 때마다 올려주기
    /// </summary>
    public void SetDailySession()
    {
        // This reads and then writes back one higher. With no key saved, the first call stores 2.
        PlayerPrefs.SetInt("dailysession" + System.DateTime.Now.Day, GetDailySession() + 1);
    }

    /// <summary>
    /// 무료 아이템 세션 체크
    /// 1부터 시작
    /// </summary>
    public int GetAllSession()
    {
        return PlayerPrefs.GetInt("allSession", 1);
    }

    /// <summary>
    /// 무료 아이템을 받았을 때마다 올려주기
    /// </summary>
    public void SetAllSession()
    {
        PlayerPrefs.SetInt("allSession", GetAllSession() + 1);
    }

    /// <summary>
    /// 스타터팩 구매했는지 여부
    /// </summary>
    public int GetStarterPackBuy()
    {
        // 0 means not bought and 1 means bought. Nothing here resets it to 0.
        return PlayerPrefs.GetInt("starterpack", 0);
    }

    /// <summary>
    /// 스타터팩 구매 체크
    /// </summary>
    public void SetStarterPackBuy()
    {
        PlayerPrefs.SetInt("starterpack", 1);
    }

    /// <summary>
    /// 리뷰 팝업 출력 여부
    /// </summary>
    public int GetReviewpopup()
    {
        return PlayerPrefs.GetInt("reviewp", 0);
    }

    /// <summary>
    /// 리뷰 팝업 출력 체크
    /// </summary>
    public void SetReviewpopup()
    {
        PlayerPrefs.SetInt("reviewp", 1);
    }
}
