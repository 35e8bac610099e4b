namespace Mimedor.Com.Unity.Core.Asyncoroutine
{
    /// <summary>
    /// Awaited, resumes on the main thread, see <see cref="AwaiterCoroutineWaitForMainThread"/>.
    /// </summary>
    public class WaitForMainThread
    {
    }
}
