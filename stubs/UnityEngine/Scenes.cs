// Stand-in for the Unity engine: scene loading
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int index) { buildIndex = index; }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static int active;
        static int pending = -1;
        static AsyncOperation pendingOp;

        internal static event Action<Scene> Loaded;

        public static Scene GetActiveScene() { return new Scene(active); }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (pendingOp != null && pending == sceneBuildIndex) return pendingOp;
            pending = sceneBuildIndex;
            pendingOp = new AsyncOperation();
            // Unity logs nothing here; this stub logs each new request, and a repeat of the
            // pending index reuses its operation silently.
            Debug.Log("Loading scene " + sceneBuildIndex);
            return pendingOp;
        }

        internal static void ActivatePending()
        {
            if (pending < 0) return;
            int index = pending;
            AsyncOperation op = pendingOp;
            pending = -1;
            pendingOp = null;
            World.UnloadScene();
            active = index;
            op.done = true;
            Loaded?.Invoke(new Scene(index));
        }

        internal static void Reset()
        {
            active = 0;
            pending = -1;
            pendingOp = null;
        }
    }
}
