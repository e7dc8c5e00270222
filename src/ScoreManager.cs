/*
 * Keeps the running score for a level and drives the score bar, the floating score numbers and the
 * medal display. Init must run first: it places the first two star markers from the star
 * thresholds and resets the medal images and the fill. Each AddScore applies the combo multiplier
 * and spawns a pooled number that rises and despawns. It then adds to currentScore, counts the
 * text up in a coroutine and updates the bar and the medal tier. Last, it checks once whether a
 * network mission may be granted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using PathologicalGames;
using UniRx;

public class ScoreManager : Singleton<ScoreManager>
{
    /// <summary>
    /// Sum of every nonzero score passed to AddScore after combo scaling; Init does not reset it.
    /// </summary>
    public int currentScore;

    [Header("Default Frame")]
    public GameObject defaultFrame;
    public Image fillImage;
    public RectTransform star1;
    public RectTransform star2;
    public RectTransform star3;
    public Text scoreText;


    public GameObject DefaultImage;
    public GameObject BronzeImage;
    public GameObject SilverImage;
    public GameObject GoldImage;
    public GameObject ThrophyFX;

    public Image bronzeMedal;
    public Image silverMedal;
    public Image goldMedal;


    /// <summary>
    /// Medal tier last reached: 0 after Init, 1 bronze, 2 silver, 3 gold. It stays unchanged while
    /// the score is below the first threshold.
    /// </summary>
    public int TrophyIndex;

    protected ScoreManager()
    {
    }

    public void Init()
    {
        TrophyIndex = 0;

        int p1_score = GameGlobalData.star_point_1;
        int p2_score = GameGlobalData.star_point_2;
        int p3_score = GameGlobalData.star_point_3;

        // Markers sit at 328 plus their share of star_point_3 times 140, e.g. thresholds 1000 and
        // 4000 put star1 at 328 + 35 = 363. star3 is not moved, and star_point_3 must be nonzero
        // or the division yields infinity or NaN.
        float star1_width = ((float)p1_score / (float)p3_score) * 140.0f;
        float star2_width = ((float)p2_score / (float)p3_score) * 140.0f;

        star1.anchoredPosition = new Vector2(328 + star1_width, star1.anchoredPosition.y);
        star2.anchoredPosition = new Vector2(328 + star2_width, star2.anchoredPosition.y);



        // Only the default image shows until a medal tier is reached.
        DefaultImage.SetActive(true);
        BronzeImage.SetActive(false);
        SilverImage.SetActive(false);
        GoldImage.SetActive(false);

        ThrophyFX.SetActive(false);
    
        fillImage.fillAmount = 0.0f;
    }
    
    /// <summary>
    /// Counts the text up in ten steps 0.05 seconds apart, each showing tmpScore plus (i+1) tenths
    /// of score, truncated. For example, 1000 and 250 show 1025, 1050 and so on up to 1250, so the
    /// last step shows the full sum. Overlapping calls each write the text independently.
    /// </summary>
    IEnumerator ShowScore(int tmpScore, int score)
    {
        int i = 0;
        
        while(i < 10)
        {
            yield return new WaitForSeconds(0.05f);
            scoreText.text = GameUtils.SetCommaText(tmpScore + (int)(score / 10.0f * (i + 1)));
    
            i++;
        }

        yield return new WaitForSeconds(0.6f);
    }

    public void AddScore(int score, HexaObject dest = null, bool isCollect = false, TileObject tile = null, bool isFake = false, int tileIndex = 0)
    {
        // A zero score returns before any popup, total or bar change.
        if (score == 0)
            return; 

        if(isCollect)
        {
        }
        else
        {
            // Only non-collect scores are scaled, and a combo of zero leaves the score as is. For
            // example, 50 with a combo of 3 becomes 150, and that scaled value picks the popup
            // size below.
            if(Singleton<GameManager>.Instance.ComboCount != 0)
            {
                score *= Singleton<GameManager>.Instance.ComboCount;
            }
        }

        if (dest == null)
        {
            
            Transform tmp = PoolManager.Pools["PoolManager_GameUI"].Spawn("Num_Score_Easy");
            if (isCollect == false)
            {
                // Size tiers: under 1000 stays 1.0, 1000 to 4999 is 1.1, 5000 to 9999 is 1.2, and
                // 10000 and up is 1.3. Collect scores always stay 1.0.
                if (score < 1000)
                {
                    tmp.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                else if (score >= 1000 && score < 5000)
                {
                    tmp.localScale = new Vector3(1.1f, 1.1f, 1.0f);
                }
                else if (score >= 5000 && score < 10000)
                {
                    tmp.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
                }
                else if (score >= 10000)
                {
                    tmp.localScale = new Vector3(1.3f, 1.3f, 1.0f);
                }
            }
            else 
            {
                tmp.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            
            
            // Without a tile the number appears at a fixed point. With a tile, tileIndex 1 to 6
            // places it around the tile clockwise from 1 above to 6 at the upper left, and any
            // other index centres it. Every branch uses z -1300.
            if (tile == null)
            {
                tmp.position = new Vector3 (0.0f + 193, 0.0f + 500, -1000.0f - 300.0f);
            }
            else
            {
                if (tileIndex == 1)
                {
                    tmp.position = new Vector3(tile.transform.position.x, tile.transform.position.y + 0.3f, -1000.0f - 300.0f);
                }
                else if (tileIndex == 2)
                {
                    tmp.position = new Vector3(tile.transform.position.x + 0.3f, tile.transform.position.y + 0.2f, -1000.0f - 300.0f);
                }
                else if (tileIndex == 3)
                {
                    tmp.position = new Vector3(tile.transform.position.x + 0.3f, tile.transform.position.y - 0.2f, -1000.0f - 300.0f);
                }
                else if (tileIndex == 4)
                {
                    tmp.position = new Vector3(tile.transform.position.x, tile.transform.position.y - 0.3f, -1000.0f - 300.0f);
                }
                else if (tileIndex == 5)
                {
                    tmp.position = new Vector3(tile.transform.position.x - 0.3f, tile.transform.position.y - 0.2f, -1000.0f - 300.0f);
                }
                else if (tileIndex == 6)
                {
                    tmp.position = new Vector3(tile.transform.position.x - 0.3f, tile.transform.position.y + 0.2f, -1000.0f - 300.0f);
                }
                else
                {
                    tmp.position = new Vector3(tile.transform.position.x, tile.transform.position.y, -1000.0f - 300.0f);
                }
            }

            // A fake score is moved to the fixed point (1930, 5000, 0) but still counts toward
            // currentScore below.
            if (isFake == true)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.909f, 0.250f, 0.2f);
                tmp.position = new Vector3(1826.0f + 104.0f, 5000, 0.0f);
            }

            tmp.GetComponent<EasyFontTextMesh>().Text = score.ToString();
            tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.545f, 0.603f, 0.650f);
            // The number rises 0.3 over 0.8 seconds and then returns to the pool. The IsSpawned
            // check skips the despawn if the number was already returned.
            tmp.DOMoveY(tmp.position.y + 0.3f, 0.8f).OnComplete(() =>
            {
                if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(tmp))
                {
                    PoolManager.Pools["PoolManager_GameUI"].Despawn(tmp);
                }
            });
        }
        else
        {
            Transform tmp = PoolManager.Pools["PoolManager_GameUI"].Spawn("Num_Score_Easy");

            if (isCollect == false)
            {
                if (score < 1000)
                {
                    tmp.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                else if (score >= 1000 && score < 5000)
                {
                    tmp.localScale = new Vector3(1.1f, 1.1f, 1.0f);
                }
                else if (score >= 5000 && score < 10000)
                {
                    tmp.localScale = new Vector3(1.2f, 1.2f, 1.0f);
                }
                else if (score >= 10000)
                {
                    tmp.localScale = new Vector3(1.3f, 1.3f, 1.0f);
                }
            }
            else
            {
                tmp.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }

            tmp.position = new Vector3(dest.transform.position.x, dest.transform.position.y, -1000.0f - 300.0f);
            tmp.GetComponent<EasyFontTextMesh>().Text = score.ToString();
            // Outline follows the destination block's color. Any unlisted color, including None,
            // gets the same grey used for positionless scores.
            if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.909f, 0.250f, 0.2f);
            }
            else if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(1, 0.529f, 0.0f);
            }
            else if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.894f, 0.694f, 0.0f);
            }
            else if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.478f, 0.678f, 0.0f);
            }
            else if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.0f, 0.568f, 1.0f);
            }
            else if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.835f, 0.141f, 1.0f);
            }
            else if (dest.hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink)
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(1.0f, 0.329f, 0.913f);
            }
            else
            {
                tmp.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.545f, 0.603f, 0.650f);
            }
            tmp.DOMoveY(tmp.position.y + 0.3f, 0.8f).OnComplete(() =>
            {
                if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(tmp))
                {
                    PoolManager.Pools["PoolManager_GameUI"].Despawn(tmp);
                }
            });
        }

        // preScore is taken before the add so the count-up starts from the old total.
        int preScore = currentScore;
        currentScore += score;
        StartCoroutine(ShowScore(preScore, score));
        
        if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_SCORE)
        {
            Singleton<GoalManager>.Instance.SetScoreModeText(currentScore);
        }

        // Fill is 0.875 of the score's share of star_point_3, capped at 1. Reaching star_point_3
        // exactly gives 0.875, and the bar is full only from about 1.14 times that threshold.
        float plusValue = 0.875f;
        float resultValue = plusValue * ((float)currentScore / (float)GameGlobalData.star_point_3);
        
        if (resultValue > 1.0f)
            resultValue = 1.0f;

        fillImage.DOFillAmount(resultValue, 0.5f);
     
        // The tier is chosen from the new total alone, so a jump from below star_point_1 past
        // star_point_3 runs only the gold branch. Each branch plays its effect only while its own
        // image is inactive, so it fires once per tier until Init resets the images.
        if(currentScore >= GameGlobalData.star_point_1 && currentScore < GameGlobalData.star_point_2)
        {
            TrophyIndex = 1;

            if (BronzeImage.activeSelf == false)
            {
                ThrophyFX.SetActive(true);
                BronzeImage.SetActive(true);
                // Bronze hides the default image at once, while silver and gold hide it in their
                // 0.5 second timer.
                DefaultImage.SetActive(false);

                // The medal effect shows the tier's sprite, is parented to its star marker and
                // raised 30 units. After 0.5 seconds the other tier images and the flash hide, and
                // after 0.75 seconds the effect returns to the pool.
                Transform medalFX = PoolManager.Pools["PoolManager_GameUI"].Spawn("FX_Score");
                medalFX.Find("Icon_Score").GetComponent<Image>().sprite = bronzeMedal.sprite;
                medalFX.SetParent(star1.transform);
                medalFX.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 30.0f, 0.0f);
                medalFX.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                
                AudioManager.PlayEffect(SoundCommon.GET_BRONZE);

                Observable.Timer(System.TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                    SilverImage.SetActive(false);
                    GoldImage.SetActive(false);

                    ThrophyFX.SetActive(false);
                });

                Observable.Timer(System.TimeSpan.FromSeconds(0.75f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(medalFX))
                    {
                        PoolManager.Pools["PoolManager_GameUI"].Despawn(medalFX);
                    }
                });
            }
        }
        else if(currentScore >= GameGlobalData.star_point_2 && currentScore < GameGlobalData.star_point_3)
        {
            TrophyIndex = 2;
            if (SilverImage.activeSelf == false)
            {
                ThrophyFX.SetActive(true);
                SilverImage.SetActive(true);
                AudioManager.PlayEffect(SoundCommon.GET_SILVER);

                Transform medalFX = PoolManager.Pools["PoolManager_GameUI"].Spawn("FX_Score");
                medalFX.Find("Icon_Score").GetComponent<Image>().sprite = silverMedal.sprite;
                medalFX.SetParent(star2.transform);
                medalFX.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 30.0f, 0.0f);
                medalFX.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                Observable.Timer(System.TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                    DefaultImage.SetActive(false);
                    BronzeImage.SetActive(false);
                    GoldImage.SetActive(false);

                    ThrophyFX.SetActive(false);
                });

                Observable.Timer(System.TimeSpan.FromSeconds(0.75f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(medalFX))
                    {
                        PoolManager.Pools["PoolManager_GameUI"].Despawn(medalFX);
                    }
                });
            }
        }
        else if(currentScore >= GameGlobalData.star_point_3)
        {
            TrophyIndex = 3;

            if (GoldImage.activeSelf == false)
            {
                ThrophyFX.SetActive(true);
                GoldImage.SetActive(true);
                AudioManager.PlayEffect(SoundCommon.GET_GOLD);

                Transform medalFX = PoolManager.Pools["PoolManager_GameUI"].Spawn("FX_Score");
                medalFX.Find("Icon_Score").GetComponent<Image>().sprite = goldMedal.sprite;
                medalFX.SetParent(star3.transform);
                medalFX.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 30.0f, 0.0f);
                medalFX.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                Observable.Timer(System.TimeSpan.FromSeconds(0.5f)).Subscribe(_ => {
                    DefaultImage.SetActive(false);
                    BronzeImage.SetActive(false);
                    SilverImage.SetActive(false);
                    GoldImage.SetActive(true);

                    ThrophyFX.SetActive(false);
                });

                Observable.Timer(System.TimeSpan.FromSeconds(0.75f)).Subscribe(_ =>
                {
                    if (PoolManager.Pools["PoolManager_GameUI"].IsSpawned(medalFX))
                    {
                        PoolManager.Pools["PoolManager_GameUI"].Despawn(medalFX);
                    }
                });
            }
        }

        CheckJoyceMission();
    }

    /// <summary>
    /// Set on the first check that passes the score and network test and never cleared here. The
    /// mission roll therefore happens at most once per manager, even when the level and session
    /// conditions then fail.
    /// </summary>
    private bool isCheckMission = false;
    void CheckJoyceMission()
    {
        if (currentScore >= GameGlobalData.star_point_1 && isCheckMission == false && Application.internetReachability != NetworkReachability.NotReachable)
        {
            isCheckMission = true;

            if(Singleton<NetworkManager>.Instance.userInfo.game_level > 5 && GameGlobalData.sessionPlayCount > 2)
            {
                // Random.Range with int bounds excludes the upper one, so randNum is 0 or 1. Play
                // counts 3 and 4 grant the mission with half chance, and 5 and above always grant
                // it.
                int randNum = UnityEngine.Random.Range(0, 2);

                if(GameGlobalData.sessionPlayCount == 3)
                {
                    if(randNum == 0)
                        SetMission3ForJoyce();
                }
                else if(GameGlobalData.sessionPlayCount == 4)
                {
                    if (randNum == 0)
                        SetMission3ForJoyce();
                }
                else
                {
                    SetMission3ForJoyce();
                }
            }
        }
    }

    void SetMission3ForJoyce()
    {
        if (Singleton<NetworkManager>.Instance.joyceHppyInfo != null && Singleton<NetworkManager>.Instance.userInfo.game_level > 5)
        {
        }
    }
}
