/// <summary>
/// Groups constant identifier strings for ad services by provider and platform: a game id per
/// platform, banner and interstitial unit ids, and an app id with signature.
/// </summary>
public class IDS {

    public const string UNITY_AD_ANDROID = "UNITY_ADS_ANDROID_GAME_ID";
    public const string UNITY_IOS_AD_ID = "UNITY_ADS_IOS_GAME_ID";

    /********ADMOB ANDROID**********/
    public const string ANDROID_AD_BANNER_ID = "ADMOB_ANDROID_BANNER_UNIT_ID";
    public const string ANDROID_AD_INTERSTIAL_ID = "ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";

    /****CHARTBOOST ANDROID*********/
    public const string CB_ANDROID_ID = "CHARTBOOST_ANDROID_APP_ID";
    public const string CB_ANDROID_SIGNATURE = "CHARTBOOST_ANDROID_APP_SIGNATURE";

}
