// Stand-in for Control Freak 2's input wrapper: hands on to UnityEngine.Input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
        public static bool GetKeyUp(KeyCode key) { return Input.GetKeyUp(key); }
    }
}
