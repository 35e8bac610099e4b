/*
 * Keeps one long-lived object that starts the whole app and holds shared state in static fields.
 * Awake publishes the instance, records whether this is the first launch, sets the screen sleep
 * mode and sends every log message to LogUtils.LogToFile. Start begins a coroutine that measures
 * the root canvas into the static size fields. It then initialises the game manager, opens the
 * start page and loads each shared AssetBundle once, and finally starts the game after a short
 * delay. Other code reads the static canvas fields, so it must run after UIDataInit has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections;
using System.Collections.Generic;

/// <summary>  
/// 跨场景使用的游戏物体。
/// 
/// 1、挂载到场景存在的物体上，为了方便开发调试，防止其他场景上没有挂载到此物体导致 程序报错
/// 所以按照开发顺序 请从 ChooseYearPage 这个场景 开始开发游戏！！  如果想从此场景开始开发，
/// 请先对此类功能进行分离，或者赋值到 EternalGameObject 上，让所有场景 全部挂载本类 或者 默认预设的 结构保持一致！！！
/// 
/// 2、其次方便 在应用场景打包上线时，游戏一直处于使用状态，在使用期间绝对不能结束， 但是在应用场景内部 游戏内容的切换是必要操作，
/// 否则应用场景就失去了功能的本质。
/// 绝对不允许 切换到其他场景，或者 销毁此物体，让其在内存中 一直存在，直到应用退出，然后 退出方法 仍然挂载到此物体上！
/// 
/// </summary>
public class EternalGameObject : MonoBehaviour
{
    //十六位AES加密密钥
    public static string code = "";
    /// <summary>
    /// Signature of the callback that OnApplicationFocus forwards, carrying Unity's focus flag
    /// unchanged.
    /// </summary>
    public delegate void OnApplicationFocusListener(bool isFocus);
    /// <summary>
    /// Assigned in Awake, so components whose Start runs later in the same scene can use it; a
    /// second instance would overwrite it.
    /// </summary>
    public static EternalGameObject Instance;
    //调试信息是否开启
    public bool isDebugLog = true;
    //判断清除本地数据
    public bool isLocalVersion = true;
    /// <summary>
    /// Read only once, in Awake, so changing it later has no effect on the screen sleep timeout.
    /// </summary>
    public bool isNeverSleep=true;
    #region InspectorSet

    /// <summary>
    /// 根节点 Canvas， 所有游戏资源 放置到 此节点 Hierarchy 下，canvas 会根据屏幕高度 自动缩放所有子控件，
    /// </summary>
    public RectTransform rootCanvas;

    ///检查网络延迟   如果检测一段时间没有和服务器交互，则会触发这个主动检查 

    [HideInInspector]
    public bool isCheckNetDelay = true;

    // 已加载 AssetBundle
    [HideInInspector]
    public bool isLoadedAB = false;

    /// <summary>
    /// 通用 背景 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle commonBgAb;

    /// <summary>
    /// 通用 基本 资源 包 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle commonBasicspriteAb;

    /// <summary>
    /// 通用 按钮 资源 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle commonButtonAb;

    /// <summary>
    /// 通用 图标 资源 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle commonIconAb;

    /// <summary>
    /// 其他 资源  ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle otherSpriteAb;
    /// <summary>
    /// 图片换色 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle imageColorChangeAb;
    /// <summary>
    /// 图片换色 垂直方向 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle imageColorChangeVAb;

    /// <summary>
    /// 汉仪粗圆字体 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle HYCuYuanJAb;
    /// <summary>
    /// 汉仪粗圆字体 ab
    /// </summary>
    [HideInInspector]
    public static AssetBundle FZCYJTAb;

    /// <summary>
    /// 延迟加载显示的文本
    /// </summary>
    [HideInInspector]
    public float currentDelayTime;

    #endregion

    // 是否是 游戏开始之后，第一次运行
    [HideInInspector]
    public bool firstRun;

    /// <summary>
    /// 是否进入后台
    /// </summary>
    public static bool runInBackground;

    // 画布 宽度
    public static float canvasWidth;
    // 画布 高度
    public static float canvasHeight;
    // 画布 宽度 缩放比率
    public static float canvasWidthScale;
    // 画布 高度 缩放比率
    public static float canvasHeightScale;
    // 当前屏幕 宽度 缩放比率
    public static float screenWidthScale;
    // 当前屏幕 高度 缩放比率
    public static float screenHeightScale;
    // 像素宽
    public static int pixelWidth;
    // 像素高
    public static int pixelHeight;

    /// <summary>
    /// A single multicast delegate: assigning with '=' replaces every earlier subscriber, while
    /// '+=' chains them. It may be null, which is why OnApplicationFocus checks it first.
    /// </summary>
    public OnApplicationFocusListener onApplicationFocusListener;
#region Mono 
    void Awake()
    {
        Instance = this;
        RefreshFirstRun();
        Screen.sleepTimeout = isNeverSleep? SleepTimeout.NeverSleep: SleepTimeout.SystemSetting;
        //添加对应事件监听
        Application.logMessageReceived += LogUtils.LogToFile;

    }

    void Start()
    {
        Debug.Log(Application.persistentDataPath);
        LogUtils.Log(Application.persistentDataPath);
        // The coroutine runs at once up to its first yield. On wide screens the canvas fields are
        // filled only one frame later, after the rest of Start has already run.
        StartCoroutine(UIDataInit());
        Debug.Log("测试进入方法");
        LorviVioManager.Instance.Init();
        Debug.Log("测试进入方法Init");
        PageManager.Instance.OpenPage<StartPage>();
        Debug.Log("测试进入方法OpenPage");
        // 加载 项目中 会重复使用的资源
        if (commonBgAb == null) commonBgAb = BundleManager.Instance.GetSpriteBundle("Common/Background","CommonResources");
        Debug.Log("测试进入方法commonBgAb");
        // Each bundle field is static, so the null check loads a bundle only once per process,
        // even if another instance runs Start again.
        if (commonBasicspriteAb == null) commonBasicspriteAb = BundleManager.Instance.GetSpriteBundle("Common/Basicsprite", "CommonResources");
        Debug.Log("测试进入方法commonBasicspriteAb");
        if (commonButtonAb == null) commonButtonAb = BundleManager.Instance.GetSpriteBundle("Common/Button", "CommonResources");
        Debug.Log("测试进入方法commonButtonAb");
        if (commonIconAb == null) commonIconAb = BundleManager.Instance.GetSpriteBundle("Common/Icon", "CommonResources");
        Debug.Log("测试进入方法commonIconAb");
        if (HYCuYuanJAb == null) HYCuYuanJAb = BundleManager.Instance.GetBundle("Font/HYCuYuanJ");
        Debug.Log("测试进入方法HYCuYuanJAb");
        if (FZCYJTAb == null) FZCYJTAb = BundleManager.Instance.GetBundle("Font/FZCYJT");
        Debug.Log("测试进入方法FZCYJTAb");
        // The field has just been checked for null, so LoadShader always takes its loading branch
        // here.
        if (imageColorChangeAb == null) imageColorChangeAb = LoadShader(imageColorChangeAb, "imagecolorchange");
        Debug.Log("imageColorChangeAb");
        if (imageColorChangeVAb == null) imageColorChangeVAb = LoadShader(imageColorChangeVAb, "imagecolorchangev");
        Debug.Log("imageColorChangeVAb");
        // Runs last, after the shared bundles have been requested; the game itself starts 0.2 s
        // later.
        LoadGame();
        Debug.Log("加载完毕");


    }
#endregion
    /// <summary>
    /// Returns a non-null bundle unchanged. Otherwise it loads "Shader/" + shaderName (for example
    /// "Shader/imagecolorchange") and loads from it the material named like the shader. It then
    /// rebinds that material to the shader that Shader.Find returns for the same name. The result
    /// is null when the bundle cannot be loaded, because the implicit bool test on a Unity object
    /// fails for null.
    /// </summary>
    public static AssetBundle LoadShader(AssetBundle assetBundle, string shaderName)
    {
        if (assetBundle == null)
        {

            assetBundle = BundleManager.Instance.GetBundle("Shader/" + shaderName);
            if (assetBundle)
            {
                Material material = assetBundle.LoadAsset<Material>(shaderName);
                // Looks the shader up by its own name, so the material uses the runtime shader
                // instance instead of the copy inside the bundle.
                material.shader = Shader.Find(material.shader.name);
            }
            return assetBundle;
        }
        else
            return assetBundle;
    }

    /// <summary>
    /// 游戏更新，要保证外部调用此方法
    /// </summary>
    private void Update()
    {
        // Polls every frame for the touch or escape back input.
        InputUtil.InputUtils.GetTouchEscape();
    }

    /// <summary>
    /// PlayGame is deferred by 0.2 s through UIUtils.DelayExecuteAction rather than being called
    /// directly.
    /// </summary>
    public void LoadGame() {
        Debug.Log("加载开始");
        UIUtils.DelayExecuteAction(.2f, () => {
            Debug.Log("加载中");
            LorviVioManager.Instance.PlayGame();
        });
    }

    /// <summary>
    /// Ends the current game first, then stops the music and clears the temporary audio.
    /// </summary>
    public void CloseGameNode()
    {
        SingleGameManager.Instance.GameExit(true);
        AudioManager.Instance.StopMusic();
        AudioManager.Instance.ClearAllTempAudio();
    }

    public void DestroyUnUser()
    {
    }

   

    /// <summary>
    /// If width/height is above 0.625, the scaler matches height (value 1) and waits one frame so
    /// the canvas rect can recompute. For example, 1080x1920 gives 0.5625 and keeps its setting,
    /// while 1536x2048 gives 0.75 and switches. The scale fields are the canvas size divided by the
    /// reference resolution: with a 1080x1920 reference and a 1080x2340 canvas, the width scale is
    /// 1 and the height scale is 1.21875.
    /// </summary>
    private IEnumerator UIDataInit()
    {
        // The cast to float avoids integer division, which would make the ratio 0 on any portrait
        // screen.
        if ((float)Screen.width / Screen.height > 0.625f)
        {
            rootCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            yield return WaitForUtils.WaitFrame;
        }


        canvasWidth = rootCanvas.rect.width;
        canvasHeight = rootCanvas.rect.height;
        screenWidthScale = rootCanvas.localScale.x;
        screenHeightScale = rootCanvas.localScale.y;
        Vector2 referenceResolution = rootCanvas.GetComponent<CanvasScaler>().referenceResolution;
        pixelWidth = (int)referenceResolution.x;
        pixelHeight = (int)referenceResolution.y;
        canvasWidthScale = canvasWidth / pixelWidth;
        canvasHeightScale = canvasHeight / pixelHeight;
    }

    /// <summary>
    /// runInBackground is true whenever the app has lost focus, and the listener receives the same
    /// flag.
    /// </summary>
    private void OnApplicationFocus(bool isFocus)
    {
        runInBackground = !isFocus;

        if (onApplicationFocusListener != null)
            onApplicationFocusListener(isFocus);

    }

    /// <summary>
    /// Only the presence of the key matters; the stored value 0 is never read. firstRun is true
    /// only on the first launch on a device, until the PlayerPrefs are cleared.
    /// </summary>
    private void RefreshFirstRun()
    {

        if (PlayerPrefs.HasKey(ConstantUtils.FirstRunKey))
            firstRun = false;
        else
        {
            PlayerPrefs.SetInt(ConstantUtils.FirstRunKey, 0);
            firstRun = true;
        }
    }
}
