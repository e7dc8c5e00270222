/// <summary>
/// Fixed values: time units, network timeouts, locale download settings and pool names.
/// </summary>
public static class GameConstant
{
    // Seconds
    public const int ONE_MINUTE = 60;
    public const int ONE_HOUR = 3600;
    public const int ONE_DAY = 86400;

    // Account id values that mean "no account".
    public const string EMPTY_CA_UID = "none";
    public const string OFF_CA_UID = "off";

    // Network: timeouts in seconds; a retry count of 3 allows up to 4 sends.
    public const int NETWORK_DEFAULT_RETRY_COUNT = 3;
    public const double NETWORK_DEFAULT_CONNECTION_TIMEOUT = 10.0;
    public const double NETWORK_DEFAULT_TIMEOUT = 15.0;
    public const double NETWORK_CHECK_AUTH_CONNECTION_TIMEOUT = 5.0;
    public const int NETWORK_CHECK_INITIAL_VERSION_CHECK_RETRY_COUNT = 1;
    // Game server address (ServerProxy), from the environment; unset means offline.
    public static string NETWORK_SERVER_URL => System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");

    // Locale: {0} is the LocaleManager.LOCALE_CODE name.
    public const int LOCALE_NOT_EXIST = -1;
    public const string LOCALE_LANGUAGE_PACK_PATH_DEV_FORAMT = "http://dev.locale.example/locale/{0}.json";
    public const string LOCALE_LANGUAGE_PACK_PATH_REAL_FORAMT = "http://cdn.locale.example/locale/{0}.json";
    public const float LOCALE_DOWNLOAD_TIMEOUT = 10.0f;
    public const int LOCALE_DOWNLOAD_RETRY_COUNT = 3;
    public const string LOCALE_CODE = "LOCALE_CODE";
    public const string LOCALE_VERSION_FORMAT = "LOCALE_VERSION_{0}";

    /// <summary>
    /// Locale key prefixes of Joyce's feeling lines. A key is the prefix followed by a number, which
    /// LocaleManager reads from the prefix length on (43, 37, 40 and 41).
    /// </summary>
    public static readonly string[] JOYCE_MENTS = new string[] {
        "JOYCE_HAPPINESS_FEELING_DESC_VERY_HAPPY_NO_",
        "JOYCE_HAPPINESS_FEELING_DESC_GLUM_NO_",
        "JOYCE_HAPPINESS_FEELING_DESC_NEUTRAL_NO_",
        "JOYCE_HAPPINESS_FEELING_DESC_CHEERFUL_NO_",
    };

    // Earn effect pool and its prefabs.
    public const string POOL_GOODS = "PoolManager_Goods";
    public const string PREFAB_GOODS = "Goods";
    public const string GOODS_PREFAB_COIN = "Goods_Coin";
    public const string GOODS_PREFAB_HEART = "Goods_Heart";
    public const string GOODS_PREFAB_MEDAL = "Goods_Medal";
    public const string GOODS_PREFAB_ACQUIRE = "Goods_Acquire";
    public const string GOODS_PREFAB_ACQUIRE_S = "Goods_Acquire_S";
}
