/// <summary>
/// 配置表
/// </summary>
public class ConfigConstantUtils{
    /// <summary>
    /// Values do not share one casing: some are all lower case, like this one, and others are
    /// Pascal case, like LanguageConfig. The exact string here, not the field name, is what a
    /// caller passes on. Being const, each value is copied into callers at compile time.
    /// </summary>
    public const string BrainScienceTipConfig = "brainsciencetipconfig";
    /// <summary>
    /// 核心的语言
    /// </summary>
    public const string LanguageConfig = "LanguageConfig";
    public const string AudioConfig = "AudioConfig";
    /// <summary>
    /// The value drops both the Game prefix and the Config suffix of the field name, so the field
    /// name is no guide to the string it holds.
    /// </summary>
    public const string GameTopSettingConfig = "TopSetting";
    public const string ShopConfig = "shopconfig";
    public const string RankConfig = "RankConfig";
    /// <summary>
    /// 不良信息库敏感类
    /// </summary>
    public const string IllicitTxtConfig = "IllicitTxtConfig";
    public const string VIPConfig = "vipconfig";
    public const string StoreGemConfig = "StoreGemConfig";
    public const string SystemErrorConfig = "SystemErrorConfig";
    public const string GameConfig = "GameConfig";
    public const string GamePassConfig = "GamePassConfig";
    public const string GameGradeLanguageConfig = "GameGradeLanguageConfig";
    /// <summary>
    /// GameComboConfig, GameMapSizeConfig and GameMapDataConfig drop the Game prefix in their
    /// values; here the value is ComboConfig.
    /// </summary>
    public const string GameComboConfig = "ComboConfig";
    public const string GameMapSizeConfig = "MapSizeConfig";
    public const string GameMapDataConfig = "MapDataConfig";
    public const string GameAbilityConfig = "GameAbilityConfig";
    public const string GameIconConfig = "gameiconconfig";
    public const string GameGuideConfig = "gameguideconfig";
    public const string RoleNameConfig = "rolenameconfig";
    public const string SignUpBattleConfig = "signupbattleconfig";
    public const string CollegeTaskDiscribeConfig = "collegetaskdiscribeconfig";
    public const string PowerConfig = "powerconfig";
    public const string GameBattleLevelConfig = "gamebattlelevelconfig";
    public const string ProfessionNameConfig = "professionnameconfig";
    public const string AgeContrastConfig = "agecontrastconfig";
    public const string BadgeInfoConfig = "badgeinfoconfig";
    public const string VipRightConfig = "viprightconfig";
    public const string CouponConfig = "couponconfig";
    public const string FunctionVipConfig = "functionvipconfig";
    /// <summary>
    /// This field and DepthEvaluationOrderConfig hold values with an in prefix and no config
    /// suffix, unlike most of the class, so neither string can be rebuilt from its field name.
    /// </summary>
    public const string DepthEvaluationQuestionConfig = "indepthevaluationquestions";
    public const string DepthEvaluationOrderConfig = "indepthevaluationorder";
    public const string StartPageTipConfig = "startpagetipconfig";
    public const string QuestionAssessConfig = "questionassessconfig";
    public const string QuestionAgeConfig = "questionageconfig";
    public const string TrainAgeQuantumConfig = "trainagequantumconfig";
    public const string TrainTypeSortConfig = "traintypesortconfig";
    public const string UserEvaluateConfig = "userevaluateconfig";
    public const string GameFailedTipsConfig = "GameFailedTipsConfig";
    // 能力 三眼子图标
    public const string GameAbilityIconsConfig = "GameAbilityIconsConfig";
    /// <summary>
    /// The value matches the field name exactly, as with GameFailedTipsConfig and
    /// GameAbilityIconsConfig beside it, though as shown above that does not hold for every field
    /// in the class.
    /// </summary>
    public const string TrainingGameLevelConfig = "TrainingGameLevelConfig";
    // 无止境 常规数学 页面用配置表 名字用了 "无止境"
    public const string UnLimitMathConfig = "UnLimitMathConfig";
}
