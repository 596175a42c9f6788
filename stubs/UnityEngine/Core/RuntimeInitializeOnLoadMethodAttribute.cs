// Stand-in for UnityEngine.RuntimeInitializeOnLoadMethodAttribute (Unity engine, not available here): Player.Boot calls these static methods.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
