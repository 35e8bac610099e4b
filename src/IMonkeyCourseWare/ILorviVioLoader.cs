using System;

namespace IMonkeyCourseWare
{
    public interface ILorviVioLoader
    {
        /// <summary>
        /// Starts mini game gameID at level: callBack gets the settle JSON when the level ends,
        /// pressBack each back press, loadedBack once the game has loaded.
        /// </summary>
        void Laod(int gameID, int level, Action<String> callBack, Action pressBack,Action loadedBack);

        void ExitGame(object state,Action<object> callBack);
        void RestGame();
    
    }
}
