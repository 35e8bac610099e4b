// Stand-in for UnityEngine.AudioClip: art, so a loaded clip is a silent placeholder of length 0; Create gives one a length.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        float _length;

        /// <summary>Seconds the clip plays for.</summary>
        public float length => _length;

        /// <summary>A clip of lengthSamples samples at frequency samples a second (no data: nothing is heard here).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, _length = (float)lengthSamples / frequency };
    }
}
