// Stand-in for CandyCoded.HapticFeedback (the phone's vibrator): logs each buzz.
using UnityEngine;

namespace CandyCoded.HapticFeedback
{
    public static class HapticFeedback
    {
        /// The last kind felt (Light, Medium, Heavy), for tests.
        public static string last;
        public static void LightFeedback() => Feel("Light");
        public static void MediumFeedback() => Feel("Medium");
        public static void HeavyFeedback() => Feel("Heavy");
        static void Feel(string _kind)
        {
            last = _kind;
            Debug.Log("Haptic: " + _kind);
        }
    }
}
