namespace Mimedor.Com.Unity.Core.Asyncoroutine
{
    /// <summary>
    /// Awaited or yielded, resumes on the next frame (Unity resumes a coroutine that yields a plain object a frame later).
    /// </summary>
    public class WaitForNextFrame
    {
    }
}
