// Stand-in for Unity's Input and KeyCode: a key is down for the one frame the host presses it in.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }
}
