// Stands in for Unity's Standard Assets (CrossPlatformInput): the input axes, which the engine
// stand-in's Input holds (the host's or a test's stick).
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }

        public static float GetAxisRaw(string name)
        {
            return Input.GetAxis(name);
        }
    }
}
