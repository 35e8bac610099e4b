using System;

namespace IMonkeyCourseWare
{
    public interface ILorviVioLoader
    {
        /// <summary>
        /// The method name is kept as spelled, and implementers must match it.
        /// </summary>
        void Laod(int gameID, int level, Action<String> callBack, Action pressBack,Action loadedBack);

        void ExitGame(object state,Action<object> callBack);
        void RestGame();
    
    }
}
