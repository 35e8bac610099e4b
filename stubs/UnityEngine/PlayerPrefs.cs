// Stand-in for UnityEngine.PlayerPrefs: the player's saved preferences, kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static bool HasKey(string key) { lock (_values) return _values.ContainsKey(key); }
        public static void SetInt(string key, int value) { lock (_values) _values[key] = value; }
    }
}
