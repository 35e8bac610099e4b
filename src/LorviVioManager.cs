/*
 * Entry point for a host app: a lazily created singleton that survives scene loads, with methods
 * the host calls to start, reset, exit or settle a game, and callbacks it invokes back on the
 * host. PlayGame loads the game chosen by GameID and GameLV, then fires GameLoadedCallBack.
 * GameExit stops the game and audio before firing GameExitCallBack. UnLoadAssetBundle releases the
 * shared bundles held on EternalGameObject.
 */
using System;
using UnityEngine;

//整个游戏启动的入口，unity生成后挂载此脚本启动游戏
public class LorviVioManager : MonoBehaviour
{
	private static LorviVioManager instance = null;

	public Action<string> GameSettleInfoCallBack;
	public Action GameExitCallBack;
    public Action GameBackPressCallBack;
	public Action GameLoadedCallBack;
	public int GameID;
	public int GameLV;

	public static string StreamingPath;
	public static LorviVioManager Instance
	{
		get
		{
			// The static field is only assigned here, so a component added any other way is not
			// what Instance returns.
			if (instance == null)
			{
				GameObject managerObject = new GameObject();
				instance = managerObject.AddComponent<LorviVioManager>();
				managerObject.name = instance.GetType().ToString();
				// The object is kept across scene loads, so callbacks set by the host stay
				// registered.
				DontDestroyOnLoad(managerObject);

				instance.LoadAssetBundle();
			}
			return instance;
		}
	}

	public void Init()
	{
        Debug.Log("Init");
		
		// Init and the first Instance access both call LoadAssetBundle, which only logs.
		LoadAssetBundle();
	}

	public void PlayGame()
	{
		Debug.Log("PlagGame");
		// Starts whatever GameID and GameLV hold, so set both before calling. The max level is the
		// number of rows of the game's level table.
		SingleGameRootNode.LoadGame(GameID, GameLV, SingleGameManager.Instance.GetGameJsonDataByGameId($"Game{GameID}_1Config", GameID)?.Count ?? 0);
		// This fires right after LoadGame returns.
		if(GameLoadedCallBack != null)
			GameLoadedCallBack();

	}

	public void QuitGameScene()
	{
		Debug.Log("QuitGameScene");
		// Only notifies the host; unlike GameExit it does not stop the game or audio.
		if(GameExitCallBack != null)
			GameExitCallBack();
	}

	//设置游戏结果信息
	public void GameSettle(string gameSettleInfo)
	{
		Debug.Log("GameSettle");
		if(GameSettleInfoCallBack != null)
			GameSettleInfoCallBack(gameSettleInfo);
	}

    //android返回键监听
    public void GameBackPress()
    {
        Debug.Log("GameBackPress");
        if(GameBackPressCallBack != null)
            GameBackPressCallBack();
    }

	//重置游戏
	public void GameReset()
	{
		Debug.Log("GameReset");
		SingleGameManager.Instance.GameReset();
	}

	//退出游戏
	public void GameExit()
	{
		Debug.Log("GamaeExit");
		// The game is stopped first, then music and temporary audio, and the host is notified
		// last.
		SingleGameManager.Instance.GameExit();
		AudioManager.Instance.StopMusic();
		AudioManager.Instance.ClearAllTempAudio();
		if(GameExitCallBack != null)
			GameExitCallBack();
	}


    //新artres下，全部走assetbundle
    public void LoadAssetBundle()
    {
        Debug.Log("LoadAssetBundle");
    }

    //卸载AB包，目前只有蹦床需要
    public void UnLoadAssetBundle()
    {
        Debug.Log("UnLoadAssetBundle");
        // Unload(true) also destroys assets already loaded from each bundle, so any UI still using
        // them loses its sprites.
        EternalGameObject.commonBgAb.Unload(true);
        EternalGameObject.commonBasicspriteAb.Unload(true);
        EternalGameObject.commonButtonAb.Unload(true);
        EternalGameObject.commonIconAb.Unload(true);
        EternalGameObject.imageColorChangeAb.Unload(true);
        EternalGameObject.imageColorChangeVAb.Unload(true);
        // This frees leftover unreferenced assets; the returned operation is not awaited.
        Resources.UnloadUnusedAssets();
    }
}
