/*
 * Drives the lobby scene: startup setup, the popup queue, the coin display, banner ads and the
 * back key. Start marks the scene, clears the queue, loads local game data and the level list, and
 * decides which popups to queue. The static GameGlobalData.isShowFirst tells the first lobby visit
 * of a run apart from a return after play. Update then shows one queued popup whenever none is
 * displayed, so queued popups open one after another.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using Dorteria.Ads;

public class LobbyManager : Singleton<LobbyManager> {

    public Text CoinText;

    public Transform PopupTrans;

    public GameObject PopupBlocker;

    /// <summary>
    /// This is set once the banner is shown, so CheckBanner asks for it only once per lobby
    /// instance even though it runs every frame.
    /// </summary>
    private bool isCheckBanner = false;

    public GameObject LoadingObject;

    public GameObject GotoLoading;
    public GameObject[] loadingidx;

    public bool isGotLevel = false;

    protected LobbyManager() { }

    void CheckBanner(){
        if (!isCheckBanner && AdmobManager.IsBannerLoaded ()) {
            AdmobManager.ShowBanner("bottom");
            isCheckBanner = true;
        }

    }

    // Use this for initialization
    void Start()
    {
        GameGlobalData.CURRENT_SCENE = GameGlobalData.LOBBY_SCENE;
        // The queue is cleared on each lobby start, so popups queued in another scene are dropped.
        POPUP_DEFINE.Clear();
        POPUP_DEFINE.POPUP_STATE = POPUP_DEFINE.PopupState.None;

        ParseLocalGameData();

        Singleton<StageManager>.Instance.InitLevelball();

        Debug.Log("banner load? " + AdmobManager.IsBannerLoaded());

        LoadingObject.SetActive(false);

        AudioManager.PlayBGM(SoundCommon.LOBBY_BGM);

        // isShowFirst is static, so this block runs once per app run; later lobby visits take the
        // else branch.
        if (!GameGlobalData.isShowFirst)
        {
            GameGlobalData.isShowFirst = true;

            // Start-up server check (version, auth, options); a newer version opens the update popup.
            Singleton<NetworkManager>.Instance.proxy.send_check_version_auth_option().Subscribe(code => {
                // The update popup opens only on a successful reply whose forceUpdate version is
                // newer than this build's. Errors are ignored.
                if (code == NETWORK_ERROR_CODE.SUCCESS && Singleton<NetworkManager>.Instance.forceUpdate != null && Singleton<NetworkManager>.Instance.forceUpdate.version > Singleton<Version_TP>.Instance.GetVersion())
                    Singleton<PopupManager>.Instance.Showpopup(POPUP_DEFINE.POPUP_FORCEUPDATE);
            }, e => {});

            //Daily Reward Popup
            if (Singleton<LocalDataManager>.Instance.GetAllSession() % 2 == 0 && Singleton<LocalDataManager>.Instance.GetDailyItem() == 0)
            {
                // This is reached when the session count is even and the daily-item flag is 0.
                // SetDailyItem changes the flag so the reward is not queued again. Example: a
                // count of 6 queues this and the starter pack, daily first; a count of 4 queues
                // only this.
                POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_DAILYTUTORIAL);
                Singleton<LocalDataManager>.Instance.SetDailyItem();
            }

            //Starter Pack Popup
            if (Singleton<LocalDataManager>.Instance.GetAllSession() % 3 == 0 && Singleton<LocalDataManager>.Instance.GetStarterPackBuy() == 0)
            {
                // The starter pack is queued every third session while it has not been bought.
                POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_STARTERPACK);
            }

            Singleton<LocalDataManager>.Instance.SetAllSession();
        }
        else
        {
            if (Singleton<LocalDataManager>.Instance.myLevel >= 30)
            {
                if (GameGlobalData.isClear == true)
                {
                    // The review popup is queued once, on the first cleared return at level 30 or
                    // above.
                    if (Singleton<LocalDataManager>.Instance.GetReviewpopup() == 0)
                    {
                        Singleton<LocalDataManager>.Instance.SetReviewpopup();
                        POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_REVIEW);
                    }
                }

                // isClear is reset only inside this level check, so below level 30 it keeps its
                // value.
                GameGlobalData.isClear = false;
            }
        }
    }

    void Update()
    {
        // The coin text is refreshed every frame, so any change to myCoin shows without further
        // calls.
        CoinText.text = Singleton<LocalDataManager>.Instance.myCoin.ToString();
        CheckBanner();

        if (!POPUP_DEFINE.IsDisplayed() && !POPUP_DEFINE.IsEmpty()) {
			// One popup is taken per frame, and only while IsDisplayed is false, so the queue
			// empties one popup at a time.
			int POPUP_ID = POPUP_DEFINE.GetNextPopup ();
			if (POPUP_ID == POPUP_DEFINE.POPUP_COINSHOP) {
				PopupSingleton<InGameCoinShopPopup>.Instance.ShowPopup ();
			} else if (POPUP_ID == POPUP_DEFINE.POPUP_DAILYTUTORIAL) {
				PopupSingleton<DailyRewardPopup>.Instance.ShowPopup ();
            }
            else if (POPUP_ID == POPUP_DEFINE.POPUP_INGAMEOPTION)
            { 
                PopupSingleton<InGameOptionPopup>.Instance.ShowPopup();
            }
            else if (POPUP_ID == POPUP_DEFINE.POPUP_REVIEW)
            {
                PopupSingleton<ReviewPopup>.Instance.ShowPopup();
            }
            else if (POPUP_ID == POPUP_DEFINE.POPUP_STARTERPACK)
            {
                PopupSingleton<InGameStarterPackPopup>.Instance.ShowPopup();
            }
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back presses are ignored while a network request is running.
            if (Singleton<NetworkManager>.Instance.isNetWorking)
            {
                return;
            }

            if (POPUP_DEFINE.IsDisplayed())
            {
                int POPUP_ID = POPUP_DEFINE.GetNowPopupState();
                if (POPUP_ID == POPUP_DEFINE.POPUP_COINSHOP)
                {
                    PopupSingleton<InGameCoinShopPopup>.Instance.Close();
                }
                else if (POPUP_ID == POPUP_DEFINE.POPUP_DAILYTUTORIAL)
                {
                    PopupSingleton<DailyRewardPopup>.Instance.Close();
                }
                else if (POPUP_ID == POPUP_DEFINE.POPUP_INGAMEOPTION)
                {
                    PopupSingleton<InGameOptionPopup>.Instance.Close();
                }
                else if (POPUP_ID == POPUP_DEFINE.POPUP_REVIEW)
                {
                    PopupSingleton<ReviewPopup>.Instance.Close();
                }
                else if (POPUP_ID == POPUP_DEFINE.POPUP_STARTERPACK)
                {
                    PopupSingleton<InGameStarterPackPopup>.Instance.Close(false);
                }
            }
            else
            {
                PopupSingleton<InGameOptionPopup>.Instance.ShowPopup();
            }
        }
    }

    public void ClickStarLevel()
    {
        GameGlobalData.NowPlayLevel = 342;
        SceneManager.LoadScene("GamePlay");
    }

    void ParseLocalGameData()
    {
        // Init data comes from a bundled text asset under Resources.
        TextAsset data = Resources.Load("InitData/HexaGameInit_first") as TextAsset;
        Singleton<NetworkManager>.Instance.GetGameInitDatas(data.text);
    }

    public void ClickCoinShop()
    {
        POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_COINSHOP);

        // The starter pack is queued behind the coin shop and opens after it closes, unless it has
        // already been bought.
        if (Singleton<LocalDataManager>.Instance.GetStarterPackBuy() == 0)
        {
            POPUP_DEFINE.Add(POPUP_DEFINE.POPUP_STARTERPACK);
        }
    }

    public void ClickOption()
    {
        PopupSingleton<InGameOptionPopup>.Instance.ShowPopup();
    }

    public void ClickAdButton()
    {
        AdmobManager.ShowReward(delegate(float reward) { onRewardResult(reward); });
    }

    void onRewardResult(float reward){
        Debug.LogError ("reward + " + reward);
        // Only a reward value of exactly 100 grants coins: 10 are added and saved. Any other value
        // is only logged.
        if (reward == 100) {
            Singleton<LocalDataManager>.Instance.myCoin += 10;
            Singleton<LocalDataManager>.Instance.SetMyMyCoin();
        }
    }

    public void ShowLoading(){
        GotoLoading.SetActive(true);
        // Integer Random.Range excludes its upper bound, so any loadingidx entry can be picked.
        loadingidx[UnityEngine.Random.Range(0, loadingidx.Length)].SetActive(true);
    }
}
