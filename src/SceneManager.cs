/*
 * Singleton entry point for scene changes. LoadSceneByIndex switches synchronously, while
 * LoadSceneWithOutLoadingScene starts an async load held at 0.9 and returns a SceneLoader that the
 * caller polls and then activates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SceneMoudle
{
    /// <summary>
    /// 场景加载
    /// </summary>
    public class SceneManager
    {
        private static SceneManager _instance = null;
        private static readonly object lylock = new object();

        public static SceneManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (lylock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SceneManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 直接加载场景
        /// </summary>
        public void LoadSceneByIndex(int sceneIndex)
        {
            // Fully qualified because this class's own name hides Unity's SceneManager inside the
            // namespace.
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneIndex);
        }

        /// <summary>
        /// 不经过加载场景，在后台加载；加载完后由 SceneLoader.ShowScene 切换过去
        /// </summary>
        public SceneLoader LoadSceneWithOutLoadingScene(int sceneIndex)
        {
            AsyncOperation asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneIndex);
            // Holding activation keeps the new scene from replacing the current one until
            // SceneLoader.ShowScene is called.
            asyncOperation.allowSceneActivation = false;
            return new SceneLoader(asyncOperation);
        }
    }
}
