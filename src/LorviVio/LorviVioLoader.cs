using System;
using IMonkeyCourseWare;
using UnityEngine.SceneManagement;

namespace LorviVio
{
    /// <summary>
    /// What App hands mini games to. It sets up LorviVioManager and starts the game in
    /// the mini-game scene, loading that scene (next to the app's) the first time.
    /// </summary>
    public class LorviVioLoader : ILorviVioLoader
    {
        /// <summary>
        /// The scene that holds EternalGameObject and its root canvas.
        /// </summary>
        public const string SceneName = "ChooseYearPage";

        public void Laod(int gameID, int level, Action<string> callBack, Action pressBack, Action loadedBack)
        {
            LorviVioManager.StreamingPath = APIManager.S.TORNEFENRoot;
            LorviVioManager manager = LorviVioManager.Instance;
            manager.GameID = gameID;
            manager.GameLV = level;
            manager.GameSettleInfoCallBack = callBack;
            manager.GameBackPressCallBack = pressBack;
            manager.GameLoadedCallBack = loadedBack;
            // The scene's EternalGameObject starts the game itself once it is up.
            if (EternalGameObject.Instance)
                manager.PlayGame();
            else
                SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
        }

        public void ExitGame(object state, Action<object> callBack)
        {
            LorviVioManager.Instance.GameExitCallBack = () => callBack?.Invoke(state);
            LorviVioManager.Instance.GameExit();
        }

        public void RestGame()
        {
            LorviVioManager.Instance.GameReset();
        }
    }
}
