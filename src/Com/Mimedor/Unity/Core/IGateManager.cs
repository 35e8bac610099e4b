/*
 * Contract for reading the current gate, creating gates of a type, starting one, and LoadNull.
 */
using System.Threading.Tasks;

namespace Com.Mimedor.Unity.Core
{
    public interface IGateManager
    {
        AppGate GetCurrent();
        T CreateGate<T>() where T : AppGate, new();
        Task<T> StartGate<T>(T gate = null) where T : AppGate, new();
        void LoadNull();
    }
}
