// Engine stand-in: Unity's Animator. Nothing is animated; the parameters hold their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { int v; integers.TryGetValue(name, out v); return v; }
    }
}
