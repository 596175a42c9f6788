// Stand-in for UnityEngine.AndroidJavaObject (Unity engine, not available here): Java calls are logged and kept for the host; no Java runs.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;

        // Every call made on any Java object, in order.
        public static readonly List<CallRecord> Calls = new List<CallRecord>();

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            Calls.Add(new CallRecord { ClassName = _className, Method = methodName, Args = args });
            string[] shown = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                shown[i] = Show(args[i]);
            }
            Debug.Log("[AndroidJavaObject] " + _className + "." + methodName + "(" + string.Join(", ", shown) + ")");
        }

        private static string Show(object arg)
        {
            if (arg == null)
            {
                return "null";
            }
            if (arg is string)
            {
                return "\"" + arg + "\"";
            }
            return System.Convert.ToString(arg, CultureInfo.InvariantCulture);
        }

        public class CallRecord
        {
            public string ClassName;
            public string Method;
            public object[] Args;
        }
    }
}
