/*
 * Fills one row of four level buttons in the level-select list. SetItem turns a 1-based row number
 * into four consecutive level numbers. Each button then gets one of three looks, based on
 * LocalDataManager.myLevel: locked, current, or cleared with a trophy sprite. Unlocked buttons get
 * a click handler that stores the level in GameGlobalData.NowPlayLevel and runs GotoGame. GotoGame
 * shows the lobby loading screen and then loads the GamePlay scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelBallList : MonoBehaviour {

    public Button[] levelButton;
    public Image[] levelImage;
    public Text[] levelText;

    public void SetItem(int levelList)
    {
        // Row n covers levels 4n-3 to 4n. For example, levelList 3 gives 9, 10, 11 and 12, and
        // levelList 1 gives 1 to 4.
        int level1 = (levelList-1) * 4 + 1;
        int level2 = (levelList-1) * 4 + 2;
        int level3 = (levelList-1) * 4 + 3;
        int level4 = (levelList-1) * 4 + 4;

        // Levels above myLevel are locked: the button is disabled and no trophy shows. The same
        // three-way test repeats below for slots 1 to 3.
        if (Singleton<LocalDataManager>.Instance.myLevel < level1)
        {
            levelButton[0].interactable = false;
            levelImage[0].gameObject.SetActive(false);
        }
        else if (Singleton<LocalDataManager>.Instance.myLevel == level1)
        {
            // A myLevel equal to this level marks it as the next one to play, so it can be clicked
            // but has no trophy yet.
            levelButton[0].interactable = true;
            levelImage[0].gameObject.SetActive(false);
            // Listeners are cleared before adding, so a row that is filled again does not run
            // GotoGame twice per click.
            levelButton[0].onClick.RemoveAllListeners();
            // The lambda captures its own local level1, so each button keeps its own level even
            // though the four handlers are otherwise the same.
            levelButton[0].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level1;
                StartCoroutine(GotoGame());
            });
        }
        else
        {
            levelButton[0].interactable = true;
            levelImage[0].gameObject.SetActive(true);
            // For a cleared level, GetUserTrophy is read as 1-based: a result of 1 selects
            // trophyImage[0], and 3 selects trophyImage[2].
            levelImage[0].sprite = Singleton<StageManager>.Instance.trophyImage[Singleton<LocalDataManager>.Instance.GetUserTrophy(level1) - 1];
            levelButton[0].onClick.RemoveAllListeners();
            levelButton[0].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level1;
                StartCoroutine(GotoGame());
            });
        }
        // The label shows the level number whatever state the button is in.
        levelText[0].text = level1.ToString();

        if (Singleton<LocalDataManager>.Instance.myLevel < level2)
        {
            levelButton[1].interactable = false;
            levelImage[1].gameObject.SetActive(false);
        }
        else if (Singleton<LocalDataManager>.Instance.myLevel == level2)
        {
            levelButton[1].interactable = true;
            levelImage[1].gameObject.SetActive(false);
            levelButton[1].onClick.RemoveAllListeners();
            levelButton[1].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level2;
                StartCoroutine(GotoGame());
            });
        }
        else
        {
            levelButton[1].interactable = true;
            levelImage[1].gameObject.SetActive(true);
            levelImage[1].sprite = Singleton<StageManager>.Instance.trophyImage[Singleton<LocalDataManager>.Instance.GetUserTrophy(level2) - 1];
            levelButton[1].onClick.RemoveAllListeners();
            levelButton[1].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level2;
                StartCoroutine(GotoGame());
            });
        }
        levelText[1].text = level2.ToString();

        if (Singleton<LocalDataManager>.Instance.myLevel < level3)
        {
            levelButton[2].interactable = false;
            levelImage[2].gameObject.SetActive(false);
        }
        else if (Singleton<LocalDataManager>.Instance.myLevel == level3)
        {
            levelButton[2].interactable = true;
            levelImage[2].gameObject.SetActive(false);
            levelButton[2].onClick.RemoveAllListeners();
            levelButton[2].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level3;
                StartCoroutine(GotoGame());
            });
        }
        else
        {
            levelButton[2].interactable = true;
            levelImage[2].gameObject.SetActive(true);
            levelImage[2].sprite = Singleton<StageManager>.Instance.trophyImage[Singleton<LocalDataManager>.Instance.GetUserTrophy(level3) - 1];
            levelButton[2].onClick.RemoveAllListeners();
            levelButton[2].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level3;
                StartCoroutine(GotoGame());
            });
        }
        levelText[2].text = level3.ToString();

        if (Singleton<LocalDataManager>.Instance.myLevel < level4)
        {
            levelButton[3].interactable = false;
            levelImage[3].gameObject.SetActive(false);
        }
        else if (Singleton<LocalDataManager>.Instance.myLevel == level4)
        {
            levelButton[3].interactable = true;
            levelImage[3].gameObject.SetActive(false);
            levelButton[3].onClick.RemoveAllListeners();
            levelButton[3].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level4;
                StartCoroutine(GotoGame());
            });
        }
        else
        {
            levelButton[3].interactable = true;
            levelImage[3].gameObject.SetActive(true);
            levelImage[3].sprite = Singleton<StageManager>.Instance.trophyImage[Singleton<LocalDataManager>.Instance.GetUserTrophy(level4) - 1];
            levelButton[3].onClick.RemoveAllListeners();
            levelButton[3].onClick.AddListener(() => {
                GameGlobalData.NowPlayLevel = level4;
                StartCoroutine(GotoGame());
            });
        }
        levelText[3].text = level4.ToString();
    }

    IEnumerator GotoGame()
    {
        Singleton<LobbyManager>.Instance.ShowLoading();
        // The 0.1 s wait gives the loading screen, switched on by ShowLoading, a few frames to
        // appear before the scene load.
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("GamePlay");
    }
}
