/*
 * Manages the current language and its string table for the UI. Awake picks the saved code, else
 * the system language, then loads embedded English into a fallback table and the chosen language
 * into the main table. Setting LocaleCode also chooses the font index and saves the code to
 * PlayerPrefs. Initialize, Initialize_v2 and ChangeLocale rebuild the main table through
 * setupLocale, which ends in OnFinished: it clears inProgress, sets loaded and notifies
 * subscribers. A coroutine download path with a timeout and retries writes received text to
 * persistent storage and falls back to the embedded asset when it gives up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LocaleManager : Singleton<LocaleManager>
{
    /// <summary>
    /// UpdateFont indexes this array with fontIndex, which is 0 or 1, so it needs two entries
    /// whenever ko, ja, ru or zh is chosen.
    /// </summary>
    public Font[] fonts;
    int fontIndex;

    /// <summary>
    /// ParsingServerVersion(LocaleVersions) copies each field into dicServerVersion; lang_nl_ver
    /// has no LOCALE_CODE and is not copied.
    /// </summary>
    [Serializable]
    public class LocaleVersions
    {
        public int lang_en_ver;
        public int lang_de_ver;
        public int lang_it_ver;
        public int lang_fr_ver;
        public int lang_pt_ver;
        public int lang_ru_ver;
        public int lang_es_ver;
        public int lang_ja_ver;
        public int lang_nl_ver;
        public int lang_ko_ver;
        public int lang_zh_ver;
    }

    [Header("Default Locale")]
    [SerializeField] TextAsset embededLocale_EN;
    [SerializeField] TextAsset embededLocale_DE;
    [SerializeField] TextAsset embededLocale_IT;
    [SerializeField] TextAsset embededLocale_FR;
    [SerializeField] TextAsset embededLocale_PT;
    [SerializeField] TextAsset embededLocale_RU;
    [SerializeField] TextAsset embededLocale_ES;
    [SerializeField] TextAsset embededLocale_JA;
    [SerializeField] TextAsset embededLocale_KR;
    [SerializeField] TextAsset embededLocale_ZH;

    /// <summary>
    /// Starts as UNKNOWN; LoadDefaultLocale sets it, which also picks the font.
    /// </summary>
    LOCALE_CODE _localeCode = LOCALE_CODE.UNKNOWN;
    /// <summary>
    /// Every assignment, UNKNOWN included, updates fontIndex and writes the code's name to
    /// PlayerPrefs; it does not reload the string table.
    /// </summary>
    public LOCALE_CODE LocaleCode
    {
        get
        {
            return _localeCode;
        }

        set
        {
            _localeCode = value;
            SetFontIndex();
            SaveLocaleCode();
        }
    }

    /// <summary>
    /// GetStr checks dicLocale first. Only LoadDefaultLocale fills dicEmbededLocale, and it fills
    /// it with English, so that table is the fallback for keys missing from the current language.
    /// </summary>
    Dictionary<string, string> dicLocale = new Dictionary<string, string>();
    Dictionary<string, string> dicEmbededLocale = new Dictionary<string, string>();
    /// <summary>
    /// Filled by either ParsingServerVersion overload and read by GetServerLanguageVersion.
    /// </summary>
    Dictionary<LOCALE_CODE, int> dicServerVersion = new Dictionary<LOCALE_CODE, int>();
    /// <summary>
    /// WriteLocaleFileToDevice saves this value as the device version after a successful write.
    /// </summary>
    int serverVersion = GameConstant.LOCALE_NOT_EXIST;
    /// <summary>
    /// Nothing here resets this counter, so the retry limit counts every retry for the life of this
    /// object.
    /// </summary>
    int downRetryCount = 0;

    /// <summary>
    /// Initialize, Initialize_v2 and GetAllLangVersionFromServer set it and return at once while it
    /// is set; only OnFinished clears it.
    /// </summary>
    bool inProgress = false;
    public bool InProgress { get { return inProgress; } }

    bool loaded = false;
    public bool Loaded { get { return loaded; } }

    /// <summary>
    /// Starting with an empty delegate lets OnFinished invoke it with no subscribers and no null
    /// check, even after every handler has been removed.
    /// </summary>
    Action OnChangeSubscribes = delegate { };

    /// <summary>
    /// ToString of these names is what PlayerPrefs stores and what the file path and URL formats
    /// receive.
    /// </summary>
    public enum LOCALE_CODE
    {
        UNKNOWN = -1,
        en = 0,
        de,
        it,
        fr,
        pt,
        ru,
        es,
        ja,
        ko,
        zh
    }

    protected LocaleManager()
    {
    }

    void SetFontIndex()
    {
        // ko, ja, ru and zh use fonts[1]; every other code, UNKNOWN included, uses fonts[0].
        if (_localeCode == LOCALE_CODE.ko ||
            _localeCode == LOCALE_CODE.ja ||
            _localeCode == LOCALE_CODE.ru ||
            _localeCode == LOCALE_CODE.zh)
        {
            fontIndex = 1;
        }
        else
            fontIndex = 0;
    }

    void Awake()
    {
        LoadDefaultLocale(); // 강제로 포기가 되더라도, 적어도 영어는 나와야 한다.
    }

    void LoadDefaultLocale()
    {
        // Falls back from the saved code to the system language and then to English.
        LOCALE_CODE deviceSaved = LoadLocaleCode();

        if (deviceSaved == LOCALE_CODE.UNKNOWN)
            deviceSaved = GetSystemLanguageCode();

        if (deviceSaved == LOCALE_CODE.UNKNOWN)
            deviceSaved = LOCALE_CODE.en;

        LoadEmbededLocale(ref dicEmbededLocale, LOCALE_CODE.en); // 반드시 한번은 로케일로드 해야함 
        LoadEmbededLocale(ref dicLocale, deviceSaved);
        // Assigned last, so the chosen code is saved to PlayerPrefs even when it came from the
        // system language.
        LocaleCode = deviceSaved;
    }

    /// <summary>
    ///  여기는 다운로드 실패할때 빌트인되어있는 ~~~것을 사용해야해서 따로 빼둔다.
    /// </summary>
    TextAsset GetEmbededTextAsset(LOCALE_CODE code)
    {
        // default shares the en case, so UNKNOWN or any value outside the enum gets the English
        // asset.
        switch (code)
        {
            default:
            case LOCALE_CODE.en:
                return embededLocale_EN;
            case LOCALE_CODE.de:
                return embededLocale_DE;
            case LOCALE_CODE.it:
                return embededLocale_IT;
            case LOCALE_CODE.fr:
                return embededLocale_FR;
            case LOCALE_CODE.pt:
                return embededLocale_PT;
            case LOCALE_CODE.ru:
                return embededLocale_RU;
            case LOCALE_CODE.es:
                return embededLocale_ES;
            case LOCALE_CODE.ja:
                return embededLocale_JA;
            case LOCALE_CODE.ko:
                return embededLocale_KR;
            case LOCALE_CODE.zh:
                return embededLocale_ZH;
        }
    }

    /// <summary>
    /// Handlers run from OnFinished after each table rebuild; a handler added twice runs twice and
    /// needs two unsubscribe calls.
    /// </summary>
    public void SubscribeLocaleChange(Action OnChange)
    {
        OnChangeSubscribes += OnChange;
    }

    public void UnsubscribeLocaleChange(Action OnChange)
    {
        OnChangeSubscribes -= OnChange;
    }

    public void UpdateFont(Text uiText)
    {
        if (uiText == null)
            return;

        // Assigns only when the font differs, so calling it again on a Text that already matches
        // leaves it unchanged.
        if (uiText.font != fonts[fontIndex])
        {
            uiText.font = fonts[fontIndex];
        }
    }

    /// <summary>
    /// Precondition: uiText must not be null; UpdateFont skips null, but the text assignment after
    /// it does not.
    /// </summary>
    public void SetString(Text uiText, string key)
    {
        UpdateFont(uiText);

        uiText.text = GetStr(key);
    }

    public string GetStr(string key)
    {
        string value = string.Empty;

        // TryGetValue leaves value null on a miss, so a missing key and an empty value are both
        // treated as absent by the checks below.
        dicLocale.TryGetValue(key, out value);

        if (string.IsNullOrEmpty(value))
            dicEmbededLocale.TryGetValue(key, out value);

        // Falls back to the key itself, so a string missing from both tables shows its key. Found
        // values have every three-character sequence of backslash, backslash, n turned into one
        // newline.
        if (string.IsNullOrEmpty(value))
            value = key;
        else
            value = value.Replace("\\\\n", "\n");

        return value;
    }

    /// <summary>
    /// Unlike GetStr, this returns string.Empty when the key is absent (LocalPushManager compares
    /// with it) and does not convert newline escapes.
    /// </summary>
    public string GetStringLocalPush(string key)
    {
        string value = string.Empty;

        dicLocale.TryGetValue(key, out value);

        if (string.IsNullOrEmpty(value))
            dicEmbededLocale.TryGetValue(key, out value);

        return value ?? string.Empty;
    }

    public void ChangeLocale(LOCALE_CODE newCode, bool checkServer = false)
    {
        // The code is assigned and saved before any table work, so font and PlayerPrefs change
        // even if the rebuild is delayed.
        LocaleCode = newCode;

        if (checkServer)
        {
            GetAllLangVersionFromServer(
                () => {
                    setupLocale();
                },
                () => {
                    // 강제로 이미 결정된 neLocaleCode에 따른 초기화를 진행한다.
                    setupLocale();
                }
            );
        }
        else
            setupLocale();
    }

    public void GetAllLangVersionFromServer(Action OnSuccess = null, Action OnFail = null)
    {
        if (inProgress)
            return;

        inProgress = true;
    }

    void ParsingServerVersion(JSONObject json)
    {
        if (json == null || json.list == null)
            return;

        dicServerVersion.Clear();

        for (int i = 0; i < json.list.Count; ++i)
        {
            // The key's second underscore-separated part names the language: "lang_en_ver" splits
            // into "lang", "en" and "ver", and "en" parses to LOCALE_CODE.en.
            string[] splited = json.keys[i].Split('_');

            LOCALE_CODE key = LOCALE_CODE.UNKNOWN;

            try
            {
                // A key with no underscore or with an unknown code throws inside this try, so it
                // is logged and skipped.
                key = (LOCALE_CODE)Enum.Parse(typeof(LOCALE_CODE), splited[1]);
            }
            catch (Exception ex)
            {
                Debug.LogWarning(string.Format("[TP_LOCALE] Error occured when {0} to enum : {1}", json.keys[i], ex.Message));
            }

            if (key == LOCALE_CODE.UNKNOWN)
                continue;

            // The i-th value pairs with the i-th key; a code that appears twice keeps the last
            // value.
            int value = int.Parse(json.list[i].str);

            if (dicServerVersion.ContainsKey(key))
                dicServerVersion[key] = value;
            else
                dicServerVersion.Add(key, value);
        }
    }

    void ParsingServerVersion(LocaleVersions vers)
    {
        if (vers == null)
            return;

        // Clearing first keeps the ten Add calls below from hitting an existing key.
        dicServerVersion.Clear();

        dicServerVersion.Add(LOCALE_CODE.en, vers.lang_en_ver);
        dicServerVersion.Add(LOCALE_CODE.de, vers.lang_de_ver);
        dicServerVersion.Add(LOCALE_CODE.it, vers.lang_it_ver);
        dicServerVersion.Add(LOCALE_CODE.fr, vers.lang_fr_ver);
        dicServerVersion.Add(LOCALE_CODE.pt, vers.lang_pt_ver);
        dicServerVersion.Add(LOCALE_CODE.ru, vers.lang_ru_ver);
        dicServerVersion.Add(LOCALE_CODE.es, vers.lang_es_ver);
        dicServerVersion.Add(LOCALE_CODE.ja, vers.lang_ja_ver);
        dicServerVersion.Add(LOCALE_CODE.ko, vers.lang_ko_ver);
        dicServerVersion.Add(LOCALE_CODE.zh, vers.lang_zh_ver);
    }

    public void Initialize_v2(LocaleVersions versions)
    {
        if (inProgress)
            return;

        loaded = false;
        inProgress = true;

        // The setter saves this value, including UNKNOWN, until the line below replaces it.
        LocaleCode = LoadLocaleCode();

        if (LocaleCode == LOCALE_CODE.UNKNOWN) // In case of first initiation or data lost
            LocaleCode = GetSystemLanguageCode();

        // setupLocale ends in OnFinished, which clears inProgress again, so a later Initialize is
        // accepted.
        setupLocale();
    }

    public void Initialize(JSONObject json)
    {
        if (inProgress)
            return;

        loaded = false;
        inProgress = true;

        LocaleCode = LoadLocaleCode();

        if (LocaleCode == LOCALE_CODE.UNKNOWN) // In case of first initiation or data lost
            LocaleCode = GetSystemLanguageCode();

        // Versions are parsed before the table is rebuilt, so GetServerLanguageVersion is current
        // when subscribers run.
        ParsingServerVersion(json);

        setupLocale();
    }

    void LoadEmbededLocale(ref Dictionary<string, string> dic, LOCALE_CODE locale)
    {
        TextAsset textAst = GetEmbededTextAsset(locale);
        // A null asset leaves the dictionary as it was.
        if (textAst == null)
            return;

        JSONObject json = new JSONObject(textAst.text);

        dic.Clear();

        for (int i = 0; i < json.list.Count; ++i)
        {
            JSONObject sub = json.list[i];

            // Entries missing any of their first three elements are skipped.
            if (sub == null || sub[0] == null || sub[1] == null || sub[2] == null)
                continue;

            string key = sub[1].str;
            string value = sub[2].str;

            // For a duplicate key the first entry wins, with no log, unlike ParsingLocaleJson.
            if (!dic.ContainsKey(key))
                dic.Add(key, value);
        }
    }

    void setupLocale()
    {
        // The embedded asset for the current code is parsed; UNKNOWN maps to English, and an
        // unassigned asset for that code would throw on .text.
        ParsingLocaleJson(GetEmbededTextAsset(LocaleCode).text);
    }

    void OnFinished()
    {
        // The flags are set before subscribers run, so a handler sees Loaded as true and may start
        // another Initialize.
        inProgress = false;
        loaded = true;

        OnChangeSubscribes();
    }

    /// <summary>
    /// 실질적인 서버로 부터 패키지를 가져온다. 
    /// </summary>
    void DownloadLocaleFromServer(LOCALE_CODE code)
    {
        string path = string.Empty;

        // The dev or real URL format receives the code's name, such as "en", as its format
        // argument.
        if (Version_TP.Instance.isDevVersion)
            path = string.Format(GameConstant.LOCALE_LANGUAGE_PACK_PATH_DEV_FORAMT, code.ToString());
        else
            path = string.Format(GameConstant.LOCALE_LANGUAGE_PACK_PATH_REAL_FORAMT, code.ToString());

        // Failure and timeout both go through retryDownload, which calls back into this method, so
        // each retry is a new coroutine started after the previous one ends.
        StartCoroutine(download(path,
                                code,
                                GameConstant.LOCALE_DOWNLOAD_TIMEOUT,
                                new Action<string>(OnDownloadSuccess),
                                new Action<string>(OnDownloadFailed),
                                new Action(OnDownloadTimeOut)));
    }

    void OnDownloadSuccess(string text)
    {
        // The text is parsed only after it is written to the device file; if the write fails, it
        // is dropped and the embedded table is used.
        if (WriteLocaleFileToDevice(LocaleCode, text, true))
            ParsingLocaleJson(text);
        else
            OnTotalFailure();
    }

    void ParsingLocaleJson(string json)
    {
        JSONObject jobj = new JSONObject(json);

        // Text that does not parse to a list is replaced by the current code's embedded asset; if
        // that also fails, the table is left empty and GetStr falls back to English or to the key.
        if (jobj == null || jobj.list == null)
        {
            jobj = new JSONObject(GetEmbededTextAsset(LocaleCode).text);

            if (jobj == null || jobj.list == null)
                Debug.LogError("[TP_LOCALE] !! SERIOUS FAIL!! Embeded localed currupted!!! ");
        }

        // Cleared after the fallback choice and before the refill, so no keys from the previous
        // language remain.
        dicLocale.Clear();

        if (jobj != null && jobj.list != null)
        {
            for (int i = 0; i < jobj.list.Count; ++i)
            {
                JSONObject subJobj = jobj.list[i];

                if (subJobj == null || subJobj[0] == null || subJobj[1] == null || subJobj[2] == null)
                    continue;

                string key = subJobj[1].str;
                string value = subJobj[2].str;

                if (!dicLocale.ContainsKey(key))
                {
                    // For a key containing one of the first four JOYCE_MENTS patterns, the text
                    // from a fixed offset per pattern is parsed as a number, and the matching
                    // joyceFeelingDescCount slot keeps the largest one seen. If pattern 0 keys
                    // carry 3 and 7 and the slot starts below 7, it ends at 7. Nothing here lowers
                    // these counters, and a key that matches several patterns counts only for the
                    // first.
                    if (key.Contains(GameConstant.JOYCE_MENTS[0]))
                    {
                        int descNumber = int.Parse(key.Substring(43));
                        if (GameGlobalData.joyceFeelingDescCount[0] < descNumber)
                            GameGlobalData.joyceFeelingDescCount[0] = descNumber;
                    }
                    else if (key.Contains(GameConstant.JOYCE_MENTS[1]))
                    {
                        int descNumber = int.Parse(key.Substring(37));
                        if (GameGlobalData.joyceFeelingDescCount[1] < descNumber)
                            GameGlobalData.joyceFeelingDescCount[1] = descNumber;
                    }
                    else if (key.Contains(GameConstant.JOYCE_MENTS[2]))
                    {
                        int descNumber = int.Parse(key.Substring(40));
                        if (GameGlobalData.joyceFeelingDescCount[2] < descNumber)
                            GameGlobalData.joyceFeelingDescCount[2] = descNumber;
                    }
                    else if (key.Contains(GameConstant.JOYCE_MENTS[3]))
                    {
                        int descNumber = int.Parse(key.Substring(41));
                        if (GameGlobalData.joyceFeelingDescCount[3] < descNumber)
                            GameGlobalData.joyceFeelingDescCount[3] = descNumber;
                    }
                    dicLocale.Add(key, value);
                }
                else
                {
                    // The first value for the key stays in the table; later duplicates are only
                    // logged.
                    Debug.LogError(string.Format("[TP_LOCALE] Duplicated key found - id:{0} key:{1} value:{2}", subJobj[0].ToString(), subJobj[1].ToString(), subJobj[2].ToString()));
                }
            }
        }

        // Runs after an empty or failed parse too, so inProgress is cleared on every path through
        // this method.
        OnFinished();
    }

    void OnDownloadFailed(string error)
    {
        Debug.LogError(string.Format("[TP_LOCALE] Locale download failed - {0}", error));
        retryDownload();
    }

    void OnDownloadTimeOut()
    {
        Debug.LogError("[TP_LOCALE] Locale download timeout");
        retryDownload();
    }

    void retryDownload()
    {
        // If the limit were 3, the first three failures would each start a new download and the
        // fourth would go to OnTotalFailure.
        if (downRetryCount < GameConstant.LOCALE_DOWNLOAD_RETRY_COUNT)
        {
            ++downRetryCount;
            DownloadLocaleFromServer(LocaleCode);
        }
        else
        {
            OnDownloadRetryFailed();
        }
    }

    void OnDownloadRetryFailed()
    {
        OnTotalFailure();
    }

    void OnTotalFailure()
    {
        // 하다하다 이제는 기본 로컬리제이션에서 도무지 방법이 없어서 지정된 것을 쓴다.
        ParsingLocaleJson(GetEmbededTextAsset(LocaleCode).text);
    }

    /// <summary>
    /// 우리가 Locale을 받는 시간이 ~ 리소스 로드보다 길어질수 있다. Locale데이터를 못받았다고 해서 게임을 못시작할 수 있는 부분을 강제로 없애버려야 함 
    /// </summary>
    IEnumerator download(string url, LOCALE_CODE code, float timeout, Action<string> OnSuccess, Action<string> OnFailed, Action OnTimeout)
    {
        // Time.deltaTime is scaled frame time, so while Time.timeScale is 0 the timeout does not
        // advance.
        float elapsedTime = 0.0f;
        using (WWW www = new WWW(url))
        {
            // Wait one frame before polling the download
            yield return null;

            // Poll until the download completes or the timeout elapses.
            while (!www.isDone)
            {
                if (elapsedTime >= timeout)
                    break;

                yield return null;

                elapsedTime += Time.deltaTime;
            }

            // Check timeout
            if (elapsedTime >= timeout)
            {
                yield return null;

                OnTimeout();
            }

            // check for errors
            else if (www.error != null)
            {
                yield return null;

                OnFailed(www.error);
            }

            else
            {
                // Success runs in the same frame without the extra yield, before the using block
                // disposes the request.
                OnSuccess(www.text);
            }
        }
    }

    public bool WriteLocaleFileToDevice(LOCALE_CODE code, string json, bool createBackup = false)
    {
        try
        {
            // The target is persistentDataPath/<code>.txt, built by GetDeviceLangFilePath.
            File.WriteAllText(GetDeviceLangFilePath(code), json);
        }
        catch (Exception ex)
        {
            Debug.LogError(string.Format("[TP_LOCALE] Write locale failed - {0}", ex.Message));
            return false;
        }

        // On success serverVersion is recorded under the current LocaleCode's PlayerPrefs key; a
        // failed write returns false before this.
        SaveDeviceLocaleVersion(LocaleCode, serverVersion);
        return true;
    }

    bool ReadLangFileFromDevice(string path, out string json)
    {
        try
        {
            json = File.ReadAllText(path);
        }
        catch (Exception ex)
        {
            // Setting json to empty on failure ensures the out parameter is always assigned.
            json = string.Empty;
            Debug.LogError(string.Format("[TP_LOCALE] Read locale failed - {0}", ex.Message));
            return false;
        }

        return true;
    }

    public int GetServerLanguageVersion(LOCALE_CODE code)
    {
        int version = 0;

        // TryGetValue leaves version at 0 for a code with no entry.
        dicServerVersion.TryGetValue(code, out version);

        return version;
    }

    public LOCALE_CODE GetSystemLanguageCode()
    {
        LOCALE_CODE locale_code = LOCALE_CODE.UNKNOWN;

        SystemLanguage noticeLanguage = Application.systemLanguage;

        // All three Chinese variants map to zh; any language not listed, Dutch included, maps to
        // English, so this method never returns UNKNOWN.
        if (noticeLanguage == SystemLanguage.Chinese ||
            noticeLanguage == SystemLanguage.ChineseSimplified ||
            noticeLanguage == SystemLanguage.ChineseTraditional)
        {
            locale_code = LOCALE_CODE.zh;
        }
        else if (noticeLanguage == SystemLanguage.English)
        {
            locale_code = LOCALE_CODE.en;
        }
        else if (noticeLanguage == SystemLanguage.Japanese)
        {
            locale_code = LOCALE_CODE.ja;
        }
        else if (noticeLanguage == SystemLanguage.Korean)
        {
            locale_code = LOCALE_CODE.ko;
        }
        else if (noticeLanguage == SystemLanguage.Russian)
        {
            locale_code = LOCALE_CODE.ru;
        }
        else if (noticeLanguage == SystemLanguage.Italian)
        {
            locale_code = LOCALE_CODE.it;
        }
        else if (noticeLanguage == SystemLanguage.French)
        {
            locale_code = LOCALE_CODE.fr;
        }
        else if (noticeLanguage == SystemLanguage.German)
        {
            locale_code = LOCALE_CODE.de;
        }
        else if (noticeLanguage == SystemLanguage.Portuguese)
        {
            locale_code = LOCALE_CODE.pt;
        }
        else if (noticeLanguage == SystemLanguage.Spanish)
        {
            locale_code = LOCALE_CODE.es;
        }
        else
        {
            locale_code = LOCALE_CODE.en;
        }

        return locale_code;
    }

    bool IsExistLangFileInDevice(LOCALE_CODE code)
    {
        return File.Exists(GetDeviceLangFilePath(code));
    }

    string GetDeviceLangFilePath(LOCALE_CODE code)
    {
        // For ko this gives <persistentDataPath>/ko.txt.
        return string.Format("{0}/{1}.txt", Application.persistentDataPath, code.ToString());
    }

    public LOCALE_CODE LoadLocaleCode()
    {
        // A missing key yields "UNKNOWN", which is defined and parses back to UNKNOWN.
        string code = PlayerPrefs.GetString(GameConstant.LOCALE_CODE, LOCALE_CODE.UNKNOWN.ToString());

        // IsDefined on a string checks names only, so any unrecognized stored text returns UNKNOWN
        // instead of throwing in Parse.
        if (!Enum.IsDefined(typeof(LOCALE_CODE), code))
            return LOCALE_CODE.UNKNOWN;

        return (LOCALE_CODE)Enum.Parse(typeof(LOCALE_CODE), code);
    }

    void SaveLocaleCode()
    {
        PlayerPrefs.SetString(GameConstant.LOCALE_CODE, _localeCode.ToString());
    }

    public int GetDeviceLocaleVersion(LOCALE_CODE code)
    {
        // The key is LOCALE_VERSION_FORMAT filled with the code's name; LOCALE_NOT_EXIST is
        // returned when nothing was saved.
        return PlayerPrefs.GetInt(string.Format(GameConstant.LOCALE_VERSION_FORMAT, code.ToString()), GameConstant.LOCALE_NOT_EXIST);
    }

    public void SaveDeviceLocaleVersion(LOCALE_CODE code, int version)
    {
        PlayerPrefs.SetInt(string.Format(GameConstant.LOCALE_VERSION_FORMAT, code.ToString()), version);
    }
}
