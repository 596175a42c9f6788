// Stand-in for UnityEngine.HideInInspector (Unity engine, not available here): an inspector hint, no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class HideInInspector : Attribute
    {
    }
}
