/*
 * Tracks popups waiting to be shown as a static list of integer ids and defines those ids. The
 * list works as a stack: GetNextPopup and PeekPopup read its last entry, so whatever is appended
 * last is shown first, while Insert can place an id lower down. POPUP_STATE is separate shared
 * state for what is on screen, and IsDisplayed compares it with PopupState.None. Every member is
 * static, so all callers share one queue.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class POPUP_DEFINE
{
    /// <summary>
    /// Add, AddAndRemove and AddFirst keep each id in the list at most once, but Insert does no
    /// duplicate check.
    /// </summary>
    private static List<int> listPopup = new List<int>();
    /// <summary>
    /// Nothing in this class changes it after start-up; GetNowPopupState and IsDisplayed only read
    /// it.
    /// </summary>
    public static int POPUP_STATE = PopupState.None;

    /// <summary>
    /// The POPUP_STATE value for "no popup shown".
    /// </summary>
    public static class POPUP_LAYER {
        public const int NONE = 0;
    }
    public static class PopupState {
        public const int None = 0;
    }

    // 우선순위 숫자의 역순으로 Hide되어야 한다.
    public static int POPUP_NONE = -1; 
	/// <summary>
	/// The ids run from 1 to 90 without gaps, so each list entry names exactly one popup.
	/// </summary>
	public static int POPUP_LEVELINFO = 1;
	public static int POPUP_ASKMOVE = 2;
	public static int POPUP_COINSHOP = 3;
	public static int POPUP_CONNECTION = 4;
	public static int POPUP_INVITE = 5;
	public static int POPUP_ITEMUNLOCK = 6;
	public static int POPUP_LIFESHOP = 7;
    public static int POPUP_LOADING = 8;
	public static int POPUP_LOBBYITEMSHOP = 9;
	public static int POPUP_MESSAGE = 10;
	public static int POPUP_LOBBYOPTION = 11;
	public static int POPUP_RANKING = 12;
	public static int POPUP_SENDLIFE = 13;
	public static int POPUP_SENDMOVE = 14;
	public static int POPUP_ASKLIFE = 15;
	public static int POPUP_CONTINUE = 16;
	public static int POPUP_INGAMEOPTION = 17;
	public static int POPUP_INGAMEITEMSHOP = 18;
	public static int POPUP_ITEMUSE = 19;
	public static int POPUP_LEVELCLEAR = 20;
	public static int POPUP_LEVELFAIL = 21;
	public static int POPUP_FACEBOOKSUCCESS = 22;
    public static int POPUP_FULLLIFE = 23;
    public static int POPUP_INGAMESTART = 24;
	public static int POPUP_FACEBOOKLOGIN = 25;
	public static int POPUP_FREELIFE = 26;
	public static int POPUP_LEAGUERANKING = 27;
    public static int POPUP_LEAGUESTARTINFORM = 28;
    public static int POPUP_LEAGUEREWARDINFORM = 29;
    public static int POPUP_LEAGUETIERSTEPINFORM = 30;
    public static int POPUP_LEAGUEREWARD = 31;
    public static int POPUP_LEAGUERESULT = 32;
    public static int POPUP_LEAGUEREJOIN = 33;
    public static int POPUP_LEAGUEREWARDINFROM_NONBEGINNER = 34;
    public static int POPUP_LEAGUETIERSTEPINFORM_NONBEGINNER = 35;
    public static int POPUP_QUEST = 36;
    public static int POPUP_QUESTCONINUE = 37;
    public static int POPUP_BUNNYQUEST = 38;
    public static int POPUP_STARTERPACK = 39;
    public static int POPUP_REVIEW = 40;
    public static int POPUP_REVIEW_SORRY = 41;
    public static int POPUP_CROSSPROMOTION = 42;
    public static int POPUP_AD_REWARD = 43;
    public static int POPUP_AD_EXHAUSTED = 44;
    public static int POPUP_QUIT = 45;
    public static int POPUP_FORCEUPDATE = 46;
    public static int POPUP_MINIMAP = 47;
    public static int POPUP_TROPHYCONTEST = 48;
    public static int POPUP_ITEMRECOMMEND = 49;
    public static int POPUP_COINSALEINFO = 50;
    public static int POPUP_TREASURELEVELINFO = 51;
    public static int POPUP_TREASUREOPEN = 52;
    public static int POPUP_TREASURELEVELCLEAR = 53;
    public static int POPUP_TREASURELEVELFAIL = 54;
    public static int POPUP_TREASUREREWARDINFO = 55;
    public static int POPUP_TREASUREREWARD = 56;
    public static int POPUP_TREASURECONNECTION = 57;
    public static int POPUP_TREASUREEND = 58;
    public static int POPUP_JOYCEHAPPINESS = 59;
    public static int POPUP_FINDTOY = 60;
    public static int POPUP_JOYCETUTORIAL = 61;
    public static int POPUP_DAILYTUTORIAL = 62;
    public static int POPUP_COINSHOP_AD = 63;
    public static int POPUP_QUESTREWARDMORE = 64;
    public static int POPUP_WELCOMEBACK = 65;
    public static int POPUP_TREASURECONTINUE = 66;
    public static int POPUP_ONE_CLEAR = 67;
    public static int POPUP_NOTICE = 68;
    public static int POPUP_IAP_FAIL = 69;
    public static int POPUP_IOS_PUSH_ASK = 70;
    public static int POPUP_GACHA = 71;
    public static int POPUP_COSTUME = 72;
    public static int POPUP_GACHA_TUTORIAL = 73;
    public static int POPUP_WELCOMEBACK_OVER7DAYS_REWARD = 74;
    public static int POPUP_WELCOMEBACK_OVER7DAYS_INFORM = 75;
    public static int POPUP_INVITEFRIENDS = 76;
    public static int POPUP_SHAREINTRO = 77;
    public static int POPUP_SHAREREWARD = 78;
    public static int POPUP_AWS_CHALLENGE_INFO = 79;
    public static int POPUP_AWS_CHALLENGE_PROGRESS = 80;
    public static int POPUP_AWS_CHALLENGE_REWARD = 81;
    public static int POPUP_PLAYTUTORIAL = 82;
    public static int POPUP_EVENT_SALE = 83;
    public static int POPUP_EVENT_SALE_COMPLETE = 84;
    public static int POPUP_OPTIMOVE_TARGETING = 85;
    public static int POPUP_CROWN_COMINGSOON = 86;
    public static int POPUP_CROWN_INFO = 87;
    public static int POPUP_CROWN_REWARD = 88;
    public static int POPUP_CROWN_RANKING = 89;
    public static int POPUP_SUCCESS_SHARE = 90;

    public static int GetPopupCount()
    {
        return listPopup.Count;
    }

    public static void Add(int popupID)
    {
        // An id already present keeps its old position; AddAndRemove instead moves it to the top.
        if (listPopup.Contains(popupID))
            return;

        listPopup.Add(popupID);
	}

    public static void AddAndRemove(int popupID)
    {
        // With [5, 9, 12], AddAndRemove(9) gives [5, 12, 9], so 9 is shown next.
        if (listPopup.Contains(popupID))        
            listPopup.Remove(popupID);

        listPopup.Add(popupID);
    }

    /// <summary>
    /// 큐에 넣을떄 가장 마지막에 오는 놈을 가장 위로 띄울때 사용한다.
    /// 가장 늦게 터지고, 가장 빨리 폭발함.
    /// </summary>
    public static void AddFirst(int popupID)
    {
        if (listPopup.Contains(popupID))
            listPopup.Remove(popupID);

        // Inserting at Count appends, so this behaves like AddAndRemove: the id becomes the last
        // entry, which GetNextPopup returns first.
        listPopup.Insert(listPopup.Count, popupID);
    }

    public static void Insert(int index, int popupID)
	{
		// index counts from the bottom, so 0 places the id where it is shown last; an index
		// greater than Count throws ArgumentOutOfRangeException.
		listPopup.Insert(index, popupID);
	}

	public static bool IsEmpty()
	{
        return listPopup.Count == 0;
	}

	public static bool IsDisplayed()
	{
		// Reads POPUP_STATE only, not the list, so it can be false while ids wait and true while
		// the list is empty.
		return !(POPUP_STATE == PopupState.None);
	}

    public static bool IsContain(int popupID)
    {
        return listPopup.Contains(popupID);
    }

    public static void Log()
    {
        // Index 0 is the bottom of the stack and is shown last.
        for(int i = 0; i < listPopup.Count; ++i)
        {
            Debug.LogFormat("[POPUP_QUEUE] {0}  ID : {1}", i, listPopup[i]);
        }
    }

    public static int GetIndex(int popupID)
    {
        // Returns -1 when absent; a higher index is shown sooner.
        return listPopup.IndexOf(popupID);
    }

	public static void Remove(int popupID)
	{
		// Removes only the first occurrence, and a missing id is ignored.
		listPopup.Remove(popupID);
	}

	public static void Clear()
	{
        // Leaves POPUP_STATE unchanged.
        listPopup.Clear();
	}

	public static int GetNowPopupState()
	{
		return POPUP_STATE;
	}

	/// <summary>
	/// Works as a stack: the last entry added is shown first. Returns -1 when empty, which is
	/// POPUP_NONE's value.
	/// </summary>
	public static int GetNextPopup()
	{
        if (listPopup.Count == 0)
            return -1;

        // With [3, 20, 7], this returns 7 and leaves [3, 20].
        int popup = listPopup[listPopup.Count - 1];

        listPopup.RemoveAt(listPopup.Count - 1);

        return popup;
	}

    public static int PeekPopup()
    {
        if (listPopup.Count == 0)
            return -1;

        // Same entry that GetNextPopup would return, but the list is left unchanged.
        return listPopup[listPopup.Count - 1];
    }
}
