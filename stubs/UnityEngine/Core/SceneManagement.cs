// Stand-in for Unity's UnityEngine.SceneManagement and AsyncOperation: scene loading as the host fills scenes.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool loaded;
        public bool allowSceneActivation = true;

        public bool isDone
        {
            get { return loaded; }
        }

        public float progress
        {
            // Progress sits at a fixed 0.9 until the host marks the load done and then jumps to 1,
            // rather than rising from 0 as in Unity.
            get { return loaded ? 1f : 0.9f; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string sceneName;
        internal int index;

        public string name
        {
            get { return sceneName; }
        }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { sceneName = Host.activeScene, index = Host.SceneIndex(Host.activeScene) };
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(Host.SceneName(sceneBuildIndex));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            Host.pendingLoads.Add(op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(Host.SceneName(sceneBuildIndex));
        }

        internal static void RaiseLoaded()
        {
            if (sceneLoaded != null)
                sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
        }
    }
}
