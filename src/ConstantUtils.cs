/*
 * Collects shared settings as static members: save paths under Unity's persistent data folder,
 * config file paths built from GlobalVariableUtils.ConfigFolderPath, URL prefixes, storage key
 * names, bundle and sprite names, rotation vectors and numeric game ids. The static string and
 * vector fields are computed once, when the class is first initialized. Later changes to the
 * source paths are not picked up. The const values are copied into calling code when it is
 * compiled.
 */
using UnityEngine;

public class ConstantUtils
{
    /// <summary>
    /// The trailing slash lets callers append a log file name directly.
    /// </summary>
    public static string LogErrorPath = $"{Application.persistentDataPath}/LogError/";
    /// <summary>
    /// PrintScreenPath and SaveImage build the same full file path, so a file saved through one
    /// field is found through the other.
    /// </summary>
    public static string PrintScreenPath =
        $"{Application.persistentDataPath}/PrintScreen/shareImg.jpg";
    public static string SaveImage =
        $"{Application.persistentDataPath}/PrintScreen/shareImg.jpg";
    public const string appName = "lighten";
    /// <summary>
    /// Each of these prefixes ends ready for an id or parameter value to be appended.
    /// </summary>
    public const string SharePrintScreenUrl = "http://share.app.example/?id=";
    public const string ShareHomeUrl = "https://h5.app.example/h5/uShare?d=";
    public const string QdCodeUrl = "http://app.example?dis=";
    public const string WebAdd = "https://web.app.example";
    /// <summary>
    /// Appended to an object URL, it asks the OSS image service for a copy resized to a height of
    /// 200.
    /// </summary>
    public const string AliyunImagePreviewPattern = "?x-oss-process=image/resize,h_200";
    /// <summary>
    /// Use with string.Format: {0} is the image URL and {1} the height. For example, with height
    /// 120 the result is the URL followed by "?x-oss-process=image/resize,h_120".
    /// </summary>
    public const string AliyunImagePreviewPatternWithCustomSize = "{0}?x-oss-process=image/resize,h_{1}";
    public const string QQServiceNumber = "1000000000";
    public const string WechatServiceNumber = "service_001";

    /// <summary>
    /// ConfigFolderPath is joined to the file name with no separator added, so it must already end
    /// with one.
    /// </summary>
    public static string VersionConfigPath =
        $"{GlobalVariableUtils.ConfigFolderPath}Version.json";
    public static string SetConfigPath =
            $"{GlobalVariableUtils.ConfigFolderPath}Set.json";
    public static string LoginConfigPath =
            $"{GlobalVariableUtils.ConfigFolderPath}Login.json";
     public static string TokenConfigPath =
        $"{GlobalVariableUtils.ConfigFolderPath}Token.json";


    /// <summary>
    /// Opening and closing markers meant to be used as a pair around a span of text.
    /// </summary>
    public const string MultilingualTagStart = "<L>";
    public const string MultilingualTagEnd = "</L>";

    /// <summary>
    /// These are key names, not values. Several differ from their field names: isClickSystemMessage
    /// stores under "isSystemMessage". Callers must go through the constant rather than retyping
    /// the name.
    /// </summary>
    public const string TokenKey = "tk";
    public const string TokenTimeKey = "tkt";
    public const string VersionKey = "versionNo";
    public const string FirstRunKey = "firstRunKey";
    public const string LastLoginUrl = "lastLoginUrl";
    public const string isClickSetting = "isClickSetting";
    public const string isClickWeeklyReport = "isClickWeeklyReport";
    public const string isClickMemberCenter = "isClickMemberCenter";
    public const string isClickTrainTarget = "isClickTrainTarget";
    public const string isClickSelfData = "isClickSelfData";
    public const string isClickCoupon = "isClickCoupon";
    public const string isClickFriendInvite = "isClickFriendInvite";
    public const string isGiveUpDeepEvalGuide = "isGiveUpDeepEvalGuide";
    public const string isFirstShowSpeenTrainView = "isFirstShowSpeenTrainView";
    public const string isFirstShowLogicTrainView = "isFirstShowLogicTrainView";
    public const string isClickSystemMessage = "isSystemMessage";
    public const string isClickFriendMessage = "isFriendMessage";
    public const string isClickChatMessage = "isChatMessage";
    public const string tottleSystemMesUnReadNum = "tottleSystemMesUnReadNum";
    public const string tottleFriendMesUnReadNum = "tottleFriendMesUnReadNum";
    public const string trainRemaindStatus = "trainRemaindStatus";
    public const string guideStatus = "guideStatus";
    public const string unReadyImportMessageCount = "unReadyImportMessageCount";
    public const string loginChannel = "loginChannel";
    /// <summary>
    /// A product id is formed by appending a suffix to one of these prefixes.
    /// </summary>
    public const string IOSGoodsIdPrefix = "com.example.wow.sub.";
    public const string IOSMemberIdPrefix = "com.example.wow.skumember.";
    public const string OSSAccessKeyId = "YOUR_OSS_ACCESS_KEY_ID";
    public const string OSSAccessKeySecret = "YOUR_OSS_ACCESS_KEY_SECRET";

    #region bundle文件名
    public const float Coefficient = 0.004f;
    public const int TotalTrainDaysType_AppComment = 1;

    /// <summary>
    /// Vector3.forward * 90 gives (0, 0, 90), which as Euler angles is a 90 degree turn about the Z
    /// axis.
    /// </summary>
    public static Vector3 VecForward90 = Vector3.forward * 90;
    public static Vector3 VecForward180 = Vector3.forward * 180;
    public static Vector3 VecForward360 = Vector3.forward * 360;

    /// <summary>
    /// Vector3.up * 90 gives (0, 90, 0), a 90 degree turn about the Y axis.
    /// </summary>
    public static Vector3 VecUp90 = Vector3.up * 90;
    public static Vector3 VecUp180 = Vector3.up * 180;
    public static Vector3 VecUp360 = Vector3.up * 360;

    /// <summary>
    /// Unlike the names below it, this one is a file name with an extension.
    /// </summary>
    public  const string BundleInfoConfigName = "Bundle.txt";
    public const string DefaultIconBundleName = "GameIcon";
    public const string GameDisPlayBundleName = "GameDisPlay";
    public const string SignUpDisPlayBundleName = "SignUpDisPlay";
    public const string BattleLevelBundleName = "DanGrading";
    public const string BadgeSpriteBundleName = "BadgeSprite";
    public const string PrivilegeSpriteBundleName = "PrivilegeSprite";
    public const string DeepEvalQuestionBundleName = "DeepEvaluation";
    public const string SystemMessageNoticeBundleName = "SystemMessageNoticeNode";

    public const string QuestionAssessSprite = "QuestionAssessSprite";
    public const string EvaluationHead = "EvaluationHead";

    public const string DefaultHeadIconName = "common_default_head";
    public const string DefaultBoyHeadIconName = "common_boy";
    public const string DefaultGirlHeadIconName = "common_girl";

    public const string CommonShareThumbIconName = "common_share_thumb";

    public const string ShareName = "Share";
    #endregion

    /// <summary>
    /// 注销声明内容
    /// </summary>
    public const string StatementContent = "我已经阅读并了解声明内容并自愿永久性删除此账号";
    public const string AudioGameSuccessSettle = "GameSuccessSettle";

    public const string todayInvitePhoneNumbers = "TodayInvitePhoneNumbers";
    public const string dailyDeepEvalStat = "DeepEvaluationStat";
    public const string deepEvalAnswers = "";
    public const string expEnhanceMenuRequest = "expEnhanceMenuRequest";
    public const string seriesFailedShareTip = "SeriesFailed";
    public const string challengeCompleteTipPrefix = "gameCompletedTip";
    public const string getAppAComment = "getAppAComment";
    public const string High2LowVipBuying = "High2LowVipBuying";
    public const string isUnVipUserWant2JoinEnhance = "unVipWantJoinEnhanceStat";

    /// <summary>
    /// Named integer forms of the values used in the rotation vectors above.
    /// </summary>
    public const int Const0 = 0;
    public const int Const1 = 1;
    public const int Const90 = 90;
    public const int Const180 = 180;
    public const int Const360 = 360;

    /// <summary>
    /// In each name the trailing number equals its value. For example, GAMEID_CDZJ_7 is 7 and
    /// GAME_RLSB_48 is 48.
    /// </summary>
    public const int GAMEID_DSRK1 = 1;
    public const int GAMEID_ZSJS5 = 5;
    public const int GAMEID_CDZJ_7 = 7;
    public const int GAMEID_YFDG8 = 8;
    public const int GAMEID_GMBW10 = 10;
    public const int GAMEID_XXDD_11 = 11;
    public const int GAMEID_JMYT12 = 12;
    public const int GAMEID_SXZB_18 = 18;
    public const int GAMEID_JMYT_19 = 19;
    public const int GAMEID_JPJQ22 = 22;
    public const int GAMEID_QEZZ_23 = 23;
    public const int GAMEID_KPDS27 = 27;
    public const int GAME_SZKS_31 = 31;
    public const int GAME_RLSB_48 = 48;
}
