// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by builders the host registers (EngineLoop.RegisterScene).
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int _index;
        public int buildIndex { get { return _index; } }
        public bool isLoaded { get { return _index >= 0; } }
        public bool IsValid() { return _index >= 0; }
    }

    public static class SceneManager
    {
        internal static int _activeIndex = -1;
        public static Scene GetActiveScene() { return new Scene { _index = _activeIndex }; }
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.RequestLoad(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineLoop.RequestLoadAsync(sceneBuildIndex); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int _sceneIndex;
        internal int _stage;
        internal AsyncOperation(int sceneIndex) { _sceneIndex = sceneIndex; allowSceneActivation = true; }

        public float progress { get; internal set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            progress = 1f; isDone = true;
            completed?.Invoke(this);
        }
    }

    public class YieldInstruction { }
}
