/*
 * Static helpers shared across the game, gathered on a singleton. They cover Unix-time conversion,
 * a frame-polling wait coroutine, number and duration formatting, level-to-stage arithmetic, and
 * analytics strings built from NetworkManager's cached user data. They also handle scene-dependent
 * UI toggles, cached UI prefab instantiation, item icon lookup, local item counts and unlock
 * checks by level. The duration and currency formatters share one static StringBuilder, and
 * CreateUI keeps a static cache of loaded prefabs. Helpers that depend on the scene read
 * GameGlobalData.CURRENT_SCENE and treat anything other than the lobby as in-game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using PathologicalGames;

public class GameUtils : Singleton<GameUtils>
{
	/// <summary>
	/// Pool prefab keys for effects; they are readonly instance fields rather than const, so they
	/// are read through Singleton&lt;GameUtils&gt;.Instance.
	/// </summary>
	public readonly string PREFAB_EFFECT_MOVER = "EffectMover";
	public readonly string PREFAB_DUMMY_BLOCK = "DummyBlock";

	public readonly string PREFAB_BASIC_BLOCK_MATCH     = "FX_BlockCrush";
	public readonly string PREFAB_BASIC_BLOCK_HINT      = "FX_Hint";
	public readonly string PREFAB_BLOCK_SPECIAL_GLOW    = "FX_BlockSpecialGlow";

	public readonly string PREFAB_BLOCK_2X2_CREATION    = "FX_Block2x2Creation";
	public readonly string PREFAB_BLOCK_2X2_ACTION      = "FX_Block2x2ActionA";
	public readonly string PREFAB_BLOCK_2X2_ACTION_TAIL = "FX_Block2x2ActionTail";
	public readonly string PREFAB_BLOCK_2X2_ACTION_BOOM = "FX_Block2x2Boom";

	public readonly string PREFAB_ROCKET_CREATION       = "FX_BlockRocketCreation";
	public readonly string PREFAB_ROCKET_CREATION_LEFT  = "FX_BlockRocketCreationL";
	public readonly string PREFAB_ROCKET_CREATION_RIGHT = "FX_BlockRocketCreationR";

	public readonly string PREFAB_ROCKET_ACTION         = "FX_BlockRocketAction";
	public readonly string PREFAB_ROCKET_ACTION_LEFT    = "FX_BlockRocketActionL";
	public readonly string PREFAB_ROCKET_ACTION_RIGHT   = "FX_BlockRocketActionR";
	public readonly string PREFAB_ROCKET_TRAIL          = "FX_BlockRocetTail";

	public readonly string PREFAB_TNT_CREATION          = "FX_BlockTNTCreation";
	public readonly string PREFAB_TNT_ACTION_BOOM       = "FX_BlockTNTActionBoom";
	public readonly string PREFAB_TNT_ACTION_A_RED      = "FX_BlockTNTActionAR";
	public readonly string PREFAB_TNT_ACTION_A_ORANGE   = "FX_BlockTNTActionAO";
	public readonly string PREFAB_TNT_ACTION_A_YELLOW   = "FX_BlockTNTActionAY";
	public readonly string PREFAB_TNT_ACTION_A_GREEN    = "FX_BlockTNTActionAG";
	public readonly string PREFAB_TNT_ACTION_A_BLUE     = "FX_BlockTNTActionAB";
	public readonly string PREFAB_TNT_ACTION_A_VIOLET   = "FX_BlockTNTActionAV";
	public readonly string PREFAB_TNT_ACTION_A_PINK     = "FX_BlockTNTActionAP";
	public readonly string PREFAB_TNT_ACTION_B_RED      = "FX_BlockTNTActionBR";
	public readonly string PREFAB_TNT_ACTION_B_ORANGE   = "FX_BlockTNTActionBO";
	public readonly string PREFAB_TNT_ACTION_B_YELLOW   = "FX_BlockTNTActionBY";
	public readonly string PREFAB_TNT_ACTION_B_GREEN    = "FX_BlockTNTActionBG";
	public readonly string PREFAB_TNT_ACTION_B_BLUE     = "FX_BlockTNTActionBB";
	public readonly string PREFAB_TNT_ACTION_B_VIOLET   = "FX_BlockTNTActionBV";
	public readonly string PREFAB_TNT_ACTION_B_PINK     = "FX_BlockTNTActionBP";

	public readonly string PREFAB_TURTLE_CREATION_RED    = "FX_BlockTurtleCreationR";
	public readonly string PREFAB_TURTLE_CREATION_ORANGE = "FX_BlockTurtleCreationO";
	public readonly string PREFAB_TURTLE_CREATION_YELLOW = "FX_BlockTurtleCreationY";
	public readonly string PREFAB_TURTLE_CREATION_GREEN  = "FX_BlockTurtleCreationG";
	public readonly string PREFAB_TURTLE_CREATION_BLUE   = "FX_BlockTurtleCreationB";
	public readonly string PREFAB_TURTLE_CREATION_VIOLET = "FX_BlockTurtleCreationV";
	public readonly string PREFAB_TURTLE_CREATION_PINK   = "FX_BlockTurtleCreationP";
	public readonly string PREFAB_TURTLE_ACTION_A        = "FX_BlockTurtleActionA";
	public readonly string PREFAB_TURTLE_ACTION_B        = "FX_BlockTurtleActionB";

	public readonly string PREFAB_WILD_CREATION         = "FX_BlockWildCreation";
	public readonly string PREFAB_WILD_ACTION_A       = "FX_BlockWildActionA";
	public readonly string PREFAB_WILD_LINE       = "FX_BlockWildLine";
	public readonly string PREFAB_WILD_READY       = "FX_BlockReady";
	public readonly string PREFAB_WILD_BOOM       = "FX_BlockWildBoom";


	public readonly string PREFAB_ROCKLET_ROCKETACTionA       = "FX_BlockRocketxRocketActionA";
	public readonly string PREFAB_ROCKLET_ROCKETACTionB       = "FX_BlockRocketxRocketActionB";
	public readonly string PREFAB_ROCKLET_ROCKETACTionR       = "FX_BlockRocetxRocetActionR";
	public readonly string PREFAB_TNT_TURTLE_A       = "FX_BlockTNTxTurtleAction";
	public readonly string PREFAB_ROCKLET_TURTLEACTion       = "FX_BlockRocketxTurtleAction";
	public readonly string PREFAB_ROCKLET_TURTLEACTionL       = "FX_BlockRocketxTurtleActionL";
	public readonly string PREFAB_ROCKLET_TURTLEACTionR       = "FX_BlockRocketxTurtleActionR";
	public readonly string PREFAB_TNT_TNT_A       = "FX_BlockTNTxTNTAction";
	public readonly string PREFAB_TNT_TNT_B       = "FX_BlockTNTxTNTActionBoom";
	public readonly string PREFAB_TURTLE_TURTLE       = "FX_BlockTurtlexTurtleAction";

    public readonly string PREFAB_ONE_TRY_IN_GAME = "FX_OneTryIngame";

	/// <summary>
	/// Starts as an empty delegate so it can be invoked before anything subscribes, without a null
	/// check.
	/// </summary>
	public static Action lastCostumeIIDResetNotification = () => { };

	protected GameUtils() {}

	/// <summary>
	/// Make UNIX Time.
	/// </summary>
	private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	/// <summary>
	/// DateTime subtraction ignores Kind, so the count is taken as if value and the UTC epoch were
	/// on the same clock; the cast truncates, e.g. 90.7 s after the epoch gives 90, and dates far
	/// enough ahead exceed int range.
	/// </summary>
	public static int ConvertToTimestamp(DateTime value)
	{
		var elapsedTime = value - Epoch;
		return (int)elapsedTime.TotalSeconds;
	}
	/// <summary>
	/// Same as ConvertToTimestamp but in whole hours, truncated: 1 h 59 min after the epoch gives
	/// 1.
	/// </summary>
	public static int ConvertToTimestampHours(DateTime value)
	{
		var elapsedTime = value - Epoch;
		return (int)elapsedTime.TotalHours;
	}
	public static float ConvertToTimestampDouble(DateTime value)
	{
		var elapsedTime = value - Epoch;
		return (float)elapsedTime.TotalSeconds;
	}

	/// <summary>
	/// Unix script class to DateTime
	/// </summary>
	/// <returns>The time stamp to date time.</returns>
	/// <param name="unixTimeStamp">Unix time stamp.</param>
	public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
	{
		// Unix timestamp is seconds past epoch
		// AddSeconds rounds to the nearest millisecond. The result is already Utc-kind, so
		// ToUniversalTime leaves it unchanged.
		return Epoch.AddSeconds(unixTimeStamp).ToUniversalTime();
	}

	/// <summary>
	/// Coroutine that ends only after Action has returned true on every frame for more than delay
	/// seconds of unscaled time; a single false resets the count to zero, so scattered true results
	/// never add up. Unscaled time keeps it counting while Time.timeScale is zero.
	/// </summary>
	public static IEnumerator WaitFor(Func <bool> Action, float delay) {
		float time = 0;

		while(time <= delay)
		{
			if (Action())
				time += Time.unscaledDeltaTime;
			else
				time = 0;
			yield return null;
		}

		yield break;
	}

#region Strings and Numbers
	/// <summary>
	/// Scratch buffer shared by the formatters below; each clears it by setting Length to 0 before
	/// appending, and ToString returns a new string, so a result already returned is unaffected by
	/// later calls.
	/// </summary>
	public static StringBuilder tempStringBuilder = new StringBuilder();
	/// <summary>
	/// Group separators from the current culture and no decimals, e.g. 1234567 becomes 1,234,567
	/// under a culture that groups with commas.
	/// </summary>
	private static string strCurrencyHeader = "{0:#,0}";
	public static string GetCurrencyNumberString(int number)
	{
		tempStringBuilder.Length = 0;
		tempStringBuilder.AppendFormat(strCurrencyHeader, number);
		return tempStringBuilder.ToString();
	}
	public static string GetCurrencyNumberString(uint number)
	{
		tempStringBuilder.Length = 0;
		tempStringBuilder.AppendFormat(strCurrencyHeader, number);
		return tempStringBuilder.ToString();
	}

	/// <summary>
	/// Make randow shuffle list order.
	/// </summary>
	/// <param name="list">List.</param>
	public static void Shuffle<T>(IList<T> list)
	{
		if (list == null)
		{
			return;
		}

		// Shuffles in place from the end: each pass picks k in [0, count) and swaps it into the
		// last unshuffled slot, so for 3 items slot 2 is filled first, then slot 1, and slot 0
		// keeps what remains; lists of 0 or 1 items are left as they are.
		int count = list.Count;
		System.Random rng = new System.Random();  
		while(count > 1)
		{
			int k = rng.Next(0, count) % count;
			count--;
			T value = list[k];
			list[k] = list[count];
			list[count] = value;
		}
	}
		
	/// <summary>
	/// Walks the digits from the right, prepending each and putting a comma before every completed
	/// group of three, so 1234567 becomes 1,234,567 and 999 stays 999; the separator is always a
	/// comma, whatever the culture.
	/// </summary>
	public static string SetCommaText(int _num)
	{
		const char comma = ',';
		string str = _num.ToString();
		char[] strArr = str.ToCharArray();
		int digitCount = 0;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		for(int i=strArr.Length-1; i>=0; i--)
		{
			if(digitCount>0 && (digitCount % 3) == 0)
				sb.Insert(0, comma);
			sb.Insert(0, strArr[i]);
			digitCount++;
		}
		return sb.ToString();
	}

	/// <summary>
	/// Hours do not wrap at a day and D2 only pads, so 3725 gives 01:02:05 and 360000 gives
	/// 100:00:00.
	/// </summary>
	public static string MakeHourTimeString(int restTime)
	{
		int minute = restTime / 60;
		int hour = minute / 60;

		int second = restTime % 60;
		minute = minute % 60;

		return hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
	}


	#endregion


	#region Game Dependent

	/// <summary>
	/// level을 stage 숫자로 변환
	/// </summary>
	/// <returns>The to stage.</returns>
	/// <param name="level">Level.</param>
	public static int LevelToStage(int level)
	{
		// Stages hold 15 levels each, counted from 1: levels 1–15 give stage 1 and 16–30 give
		// stage 2; the decrement pulls exact multiples such as 15 back from 2 to 1, and level 0
		// gives 0.
		int stage = level / 15 + 1;
		if(level%15 == 0)
			stage--;

		return stage;
	}

	#endregion

	public static int GetPlayerHoursSinceLastSession()
	{
		return -100;
	}

	public static int GetPlayerDaysSinceLastSession()
	{
		return -100;
	}

	public static string GetAppEventPlayerUID()
	{
		string uidStr = "N/A"; //Not Available
		return uidStr;
	}

	/// <summary>
	/// 결제 시도 여부 구함
	/// </summary>
	/// <returns>The app event pay count.</returns>
	public static string GetAppEventPayCount()
	{
		// Reports only whether the cached pay_count is nonzero, as YES or NO, not the count
		// itself.
		return Singleton<NetworkManager>.Instance.pay_count != 0 ? "YES" : "NO";
	}

	public static int GetAppEventCurrentLife()
	{
		return 1;
	}

	public static string GetAppEventNowDayOfWeek()
	{
		// Uses UTC, so near midnight the weekday can differ from the player's local day.
		string dayOfWeekStr = string.Empty;
		DateTime dt = DateTime.UtcNow;
		switch(dt.DayOfWeek)
		{
		case DayOfWeek.Monday:    dayOfWeekStr = "MON"; break;
		case DayOfWeek.Tuesday:   dayOfWeekStr = "TUE"; break;
		case DayOfWeek.Wednesday: dayOfWeekStr = "WED"; break;
		case DayOfWeek.Thursday:  dayOfWeekStr = "THU"; break;
		case DayOfWeek.Friday:    dayOfWeekStr = "FRI"; break;
		case DayOfWeek.Saturday:  dayOfWeekStr = "SAT"; break;
		case DayOfWeek.Sunday:    dayOfWeekStr = "SUN"; break;
		}
		return dayOfWeekStr;
	}

	public static string SecToMinSec(int rawSec)
	{
		// Minutes are not folded into hours, and D2 pads each field to at least two digits.
		int minute = (int)(rawSec / GameConstant.ONE_MINUTE);
		int second = rawSec % GameConstant.ONE_MINUTE;

		tempStringBuilder.Length = 0;
		tempStringBuilder.AppendFormat("{0:D2}:{1:D2}", minute, second);
		return tempStringBuilder.ToString();
	}

	public static string SecToDHMS(int rawSec)
	{
		// Peels off days, then hours, then minutes, keeping only the remainder in rawSec after
		// each, so each field holds what the larger units left; the day prefix appears only when
		// at least one full day remains.
		int day  = (int)(rawSec / GameConstant.ONE_DAY);
		rawSec %= GameConstant.ONE_DAY;
		int hour = (int)(rawSec / GameConstant.ONE_HOUR);
		rawSec %= GameConstant.ONE_HOUR;
		int minute = (int)(rawSec / GameConstant.ONE_MINUTE);
		int second = rawSec % GameConstant.ONE_MINUTE;

		tempStringBuilder.Length = 0;
		if(day>0)
			tempStringBuilder.AppendFormat("{0}D {1:D2}:{2:D2}:{3:D2}", day, hour, minute, second);
		else
			tempStringBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
		return tempStringBuilder.ToString();
	}
	public static string SecToHM(int rawSec)
	{
		// Leftover seconds are dropped, not rounded, and hours are not wrapped at a day.
		int hour   = (int)(rawSec / GameConstant.ONE_HOUR);
		rawSec %= GameConstant.ONE_HOUR;
		int minute = (int)(rawSec / GameConstant.ONE_MINUTE);

		tempStringBuilder.Length = 0;

		tempStringBuilder.AppendFormat("{0:D2}:{1:D2}", hour, minute);
		return tempStringBuilder.ToString();
	}
	public static string SecToHour(int rawSec)
	{
		int hour = (int)(rawSec / GameConstant.ONE_HOUR);

		tempStringBuilder.Length = 0;

		tempStringBuilder.AppendFormat("{0}Hour", hour);
		return tempStringBuilder.ToString();
	}


	public static string GetAppEventNowTime()
	{
		// Rounds the current UTC time down to its half hour, e.g. 14:47 becomes 14:30 and 14:12
		// becomes 14:00.
		int hour = DateTime.UtcNow.Hour;
		int min  = DateTime.UtcNow.Minute;

		if(min >= 30)
			min = 30;
		else
			min = 0;

		return string.Format("{0:D2}:{1:D2}", hour, min);
	}
	public static string GetAppEventNowLocalTime()
	{
		// Same half-hour rounding on the device's local clock.
		int hour = DateTime.Now.Hour;
		int min  = DateTime.Now.Minute;

		if(min >= 30)
			min = 30;
		else
			min = 0;

		return string.Format("{0:D2}:{1:D2}", hour, min);
	}

	public static int GetAppEventHighestLevel()
	{
		return Singleton<NetworkManager>.Instance.userInfo.game_level + 1;
	}
	public static string GetAppEventHighestStage()
	{
		// Formats as stage-part with parts numbered 1 to 15: a cached game_level of 29 gives level
		// 30, stage 2, remainder 0 turned into part 15, so 02-15; game_level 30 gives 03-1.
		int highestLevel = GetAppEventHighestLevel();
		int stage = LevelToStage(highestLevel);
		int part  = highestLevel % 15;

		if(part == 0)
			part = 15;

		return string.Format("{0:D2}-{1}", stage, part);
	}

	public static bool IsValidCAUID(string cauid)
	{
		// False for null or empty and for either of the two GameConstant sentinel values; anything
		// else counts as valid.
		if(string.IsNullOrEmpty(cauid) || GameConstant.EMPTY_CA_UID == cauid || GameConstant.OFF_CA_UID == cauid)
			return false;

		return true;
	}

    public static void ShowPopupBlocker(bool bShow)
    {
        // Outside the lobby the blocker is taken from GameManager.
        if(GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
        {
            Singleton<LobbyManager>.Instance.PopupBlocker.SetActive(bShow);
        }
        else
        {
            Singleton<GameManager>.Instance.popUpBlocker.SetActive(bShow);
        }
    }

	public static void ShowLoading(bool bShow)
	{
		// Unlike ShowPopupBlocker, outside the lobby the loading blocker is taken from GamePlay.
		if(GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
		{
			Singleton<LobbyManager>.Instance.LoadingObject.SetActive(bShow);
		}	
		else
		{
			Singleton<GamePlay>.Instance.LoadingBlocker.SetActive(bShow);
		}
	}

    public static bool IsLobbyScene()
    {
        if (GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
            return true;
        return false;
    }

    public static bool IsUserReachedMaxLevel()
    {
        // Strictly greater, so a game_level equal to GameMaxLevel still returns false.
        return Singleton<NetworkManager>.Instance.userInfo.game_level > GameGlobalData.GameMaxLevel;
    }

    #region CreateUI

    /// <summary>
    /// Caches loaded prefab assets by name, not instances, and being static it outlives scene
    /// changes; only successful loads are stored, so a missing name calls Resources.Load again on
    /// each request.
    /// </summary>
    private static Dictionary<string, GameObject> dicUIPrefabPool = new Dictionary<string, GameObject>();

    public static T CreateUI<T>(string prefabName) where T : MonoBehaviour
    {
        GameObject prefab = null;
        // On a cache miss the prefab is loaded from Resources and cached when found. If it cannot
        // be loaded, an error is logged and null is returned.
        if(!dicUIPrefabPool.TryGetValue(prefabName, out prefab))
        {
            prefab = Resources.Load<GameObject>(prefabName);
            if (prefab != null)
                dicUIPrefabPool.Add(prefabName, prefab);
        }

        if (prefab != null)
        {
            // Each call creates a new instance from the cached asset; if it has no T component,
            // null is returned while the new object stays in the scene.
            GameObject current = Instantiate(prefab);
            if (current == null)
                return null;
            return current.GetComponent<T>();
        }

        GameUtils.LogError("[TP UI] Create UI failed!! - " + prefabName);
        return null;
    }

    public static GameObject CreateFX(string prefabName)
    {
        GameUtils.LogError("[TP FX] Create FX failed!! - " + prefabName);
        return null;
    }

    #endregion

    /// <summary>
    /// Maps an item iid to a slot in ImageManager.ItemIconImage, with several iids sharing a slot,
    /// e.g. 16, 18 and 20 all use slot 11; an unlisted iid such as 13 logs an error and falls back
    /// to slot 0, the icon for iid 1.
    /// </summary>
    public static Sprite GetItemIcon(int iid)
    {
		int imgIndex = 0;
		switch(iid)
		{
		case 1 : imgIndex = 0; break;
		case 2 : imgIndex = 1; break;
		case 3 : imgIndex = 2; break;
		case 4 : imgIndex = 3; break;
		case 5 : imgIndex = 4; break;
		case 6 : imgIndex = 5; break;
		case 7 : imgIndex = 6; break;
		case 8 : imgIndex = 7; break;
		case 9 : 
		case 22: imgIndex = 8; break;
		case 10:
		case 11:
		case 12: imgIndex = 9; break;
		case 15: imgIndex = 10; break;
		case 16:
		case 18:
		case 20: imgIndex = 11; break;
		case 17:
		case 19:
		case 21: imgIndex = 12; break;
		default:
			{
				Logerror("[ERROR] Critical Error item icon for iid[{0}] is not exist!!", iid); break;
			}
		}

		return Singleton<ImageManager>.Instance.ItemIconImage[imgIndex];
     }

	public static string RewardCountToString(int rewardCount)
	{
		// Below 1800 the value is shown as a count (5 gives x5), from 1800 up to ONE_HOUR as whole
		// minutes, and from ONE_HOUR up as whole hours truncated, e.g. 7200 gives 2hr and 5400
		// gives 1hr.
		if(rewardCount < 1800)
		{
			return "x" + rewardCount.ToString();
		}
		else if(rewardCount < GameConstant.ONE_HOUR)
		{
			int min = rewardCount/GameConstant.ONE_MINUTE;
			return min.ToString() + "min";
		}
		else
		{
			return (rewardCount/60/60).ToString() + "hr";
		}
	}

	/// <summary>
	/// The heart, infinity, medal, crown box, limited pack, costume and random box iids leave local
	/// data untouched. Any other iid adds count to the first entry with that iid in the cached
	/// myItemList. An iid the player has no entry for is ignored, and only the in-memory userInfo
	/// changes here.
	/// </summary>
	public static void EarnItemByIID(int iid, int count)
	{
		if(iid == (int)ItemList_Json.ITEM_ID.HEART)
		{
            //스테미너, 인피니트 하트 수령은 서버에서!
            return;
		}
		else if(iid == (int)ItemList_Json.ITEM_ID.INFINITY_1 ||
		        iid == (int)ItemList_Json.ITEM_ID.INFINITY_2 ||
		        iid == (int)ItemList_Json.ITEM_ID.INFINITY_3)
		{
            //스테미너, 인피니트 하트 수령은 서버에서!
            return;
        }
		else if(iid == (int)ItemList_Json.ITEM_ID.MEDAL ||
            iid == (int)ItemList_Json.ITEM_ID.CROWN_RANDOM_BOX ||
            iid == (int)ItemList_Json.ITEM_ID.CROWN_RANDOM_BOX_2)
		{
			return;
		}
		else if (iid == (int)ItemList_Json.ITEM_ID.LIMITED_PACK ||
               iid == (int)ItemList_Json.ITEM_ID.LIMITED_PACK_2 ||
               iid == (int)ItemList_Json.ITEM_ID.LIMITED_PACK_3 ||
               iid == (int)ItemList_Json.ITEM_ID.COSTUME_CAT ||
               iid == (int)ItemList_Json.ITEM_ID.COSTUME_COW ||
               iid == (int)ItemList_Json.ITEM_ID.COSTUME_DINO)
        {
            return;
        }
        else if (iid == (int)ItemList_Json.ITEM_ID.RANDOM_BOX ||
               iid == (int)ItemList_Json.ITEM_ID.RANDOM_BOX_2)
        {
            return;
        }
	
		else
		{
			MyItem_Json myItmeData = Singleton<NetworkManager>.Instance.userInfo.myItemList.Find((MyItem_Json Item) =>
			                                                                                     {
				return Item.iid == iid;
			});

			if(myItmeData != null)
				myItmeData.item_cnt += count;
		}

		return;
	}


	#region Item Lock

	/// <summary>
	/// 타격총 잠금상태 확인
	/// </summary>
	/// <returns><c>true</c>, if punch gun is locked, <c>false</c> otherwise.</returns>
	public static bool IsPunchGunLocked()
	{
		// Each lock check below passes its own fixed iid to IsItemLocked.
		return IsItemLocked(2);
	}

	/// <summary>
	/// 모래삽 잠금상태 확인
	/// </summary>
	/// <returns><c>true</c>, if shovel is locked, <c>false</c> otherwise.</returns>
	public static bool IsShovelLocked()
	{
		return IsItemLocked(3);
	}

	/// <summary>
	/// 다트 잠금상태 확인
	/// </summary>
	/// <returns><c>true</c>, if dart is locked, <c>false</c> otherwise.</returns>
	public static bool IsDartLocked()
	{
		return IsItemLocked(4);
	}

	/// <summary>
	/// 그물총 잠금상태 확인
	/// </summary>
	/// <returns><c>true</c>, if net gun is locked, <c>false</c> otherwise.</returns>
	public static bool IsNetGunLocked()
	{
		return IsItemLocked(5);
	}

	public static bool IsUFOLocked()
	{
		return IsItemLocked(37);
	}

	public static bool IsTurtleLocked()
	{
		return IsItemLocked(39);
	}

	public static bool IsScissorsLocked()
    {
        return IsItemLocked(15);
	}

	public static bool IsItemLocked(int iid)
	{
		// Locked while the cached game_level is strictly below the unlock_level of the first
		// itemList entry with this iid, so reaching unlock_level exactly unlocks the item.
		return Singleton<NetworkManager>.Instance.userInfo.game_level < Singleton<NetworkManager>.Instance.itemList.Find((ItemList_Json item) => {
			return item.iid == iid;
		}).unlock_level;
	}

    public static bool IgnoreStartPack()
    {
        return false;
    }


	#endregion


	/// <summary>
	/// Logs the message.
	/// </summary>
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	/// <summary>
	/// Logs the message.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="args">Arguments.</param>
	public static void Log(string format, params object[] args)
	{
		UnityEngine.Debug.LogFormat(format, args);
	}

	/// <summary>
	/// Logs the error.
	/// </summary>
	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}

	/// <summary>
	/// Logerror the specified format and args.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="args">Arguments.</param>
	public static void Logerror(string format, params object[] args)
	{
		UnityEngine.Debug.LogErrorFormat(format, args);
	}
}
