// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by builders the host registers (EngineLoop.RegisterScene).

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int _index;
        public int buildIndex { get { return _index; } }
    }

    public static class SceneManager
    {
        internal static int _activeIndex = -1;
        /// <summary>
        /// Only the build index is carried here, unlike Unity's Scene, which also exposes name,
        /// path and load state.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene { _index = _activeIndex }; }
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.RequestLoad(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineLoop.RequestLoadAsync(sceneBuildIndex); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly int _sceneIndex;
        internal int _stage;
        internal AsyncOperation(int sceneIndex) { _sceneIndex = sceneIndex; allowSceneActivation = true; }

        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }

        internal void Finish() { progress = 1f; }
    }
}
