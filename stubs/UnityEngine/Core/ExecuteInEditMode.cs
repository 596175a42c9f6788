// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine, not available here): an editor hint, no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
