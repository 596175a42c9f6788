// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine, not available here): the host's build list; loads run its builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal const int PersistentHandle = -1;  // DontDestroyOnLoad
        internal const int HiddenHandle = -2;      // prefabs: out of every scene
        private static readonly List<KeyValuePair<string, Action>> BuildList = new List<KeyValuePair<string, Action>>();
        private static readonly Stack<int> Targets = new Stack<int>();
        private static readonly Queue<KeyValuePair<int, LoadSceneMode>> Pending = new Queue<KeyValuePair<int, LoadSceneMode>>();
        private static Scene _active;
        private static int _nextHandle;

        internal static bool HasPending { get { return Pending.Count > 0; } }

        // Where a new GameObject goes: the scene being built, else the active scene.
        internal static int CreationHandle { get { return Targets.Count > 0 ? Targets.Peek() : _active.handle; } }

        /// <summary>
        /// Before any load, or after Reset, this returns a default Scene with handle 0 and an empty
        /// name, while Unity always has a valid active scene during play.
        /// </summary>
        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Only an exact match on the scene name is found here, while Unity also accepts the
            // scene's path.
            int index = BuildList.FindIndex(entry => entry.Key == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            LoadScene(index, mode);
        }

        // Happens at the end of the current frame, or at once when no frame runs.
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= BuildList.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Pending.Enqueue(new KeyValuePair<int, LoadSceneMode>(sceneBuildIndex, mode));
            Player.Settle();
        }

        internal static void PushTarget(int handle) { Targets.Push(handle); }
        internal static void PopTarget() { Targets.Pop(); }

        internal static void Reset(IEnumerable<KeyValuePair<string, Action>> buildList)
        {
            BuildList.Clear();
            BuildList.AddRange(buildList);
            Targets.Clear();
            Pending.Clear();
            _active = default(Scene);
        }

        internal static void LoadPending()
        {
            var request = Pending.Dequeue();
            Load(request.Key, request.Value, true);
        }

        // Single: every object not kept by DontDestroyOnLoad goes, the builder runs, then OnLevelWasLoaded (not at boot).
        internal static void Load(int index, LoadSceneMode mode, bool announce, Action beforeBuild = null)
        {
            var scene = new Scene(++_nextHandle, BuildList[index].Key, index);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in GameObject.All.ToArray())
                {
                    if (!go.Destroyed && (object)go.transform.parent == null && go.SceneHandle != PersistentHandle && go.SceneHandle != HiddenHandle)
                    {
                        go.DestroyNow();
                    }
                }
                _active = scene;
            }
            if (beforeBuild != null)
            {
                beforeBuild();
            }
            try
            {
                Player.Load(scene.handle, BuildList[index].Value);
            }
            catch (Exception e)
            {
                Player.Report(e);
            }
            if (mode == LoadSceneMode.Single && announce)
            {
                Player.Broadcast("OnLevelWasLoaded", index);
            }
        }
    }
}
