// Stand-in for UnityEngine.MonoBehaviour (Unity engine, not available here): a script; the player calls its messages; coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its first yield at once; the player resumes it later.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (Destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        // Finds the IEnumerator method of that name (any visibility, inherited too).
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    var parameters = method.GetParameters();
                    if (method.Name == methodName && method.ReturnType == typeof(IEnumerator) && parameters.Length <= 1)
                    {
                        return StartCoroutine((IEnumerator)method.Invoke(this, parameters.Length == 0 ? new object[0] : new[] { value }));
                    }
                }
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
    }
}
