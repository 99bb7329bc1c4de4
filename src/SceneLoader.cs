/*
 * Wraps an async scene load started with activation held back, reporting progress and letting the
 * caller switch scenes when loading is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 后台加载的场景。allowSceneActivation 为 false 时 progress 停在 0.9，即已加载完、等待切换。
/// </summary>
public class SceneLoader
{
    private const float LOADED_PROGRESS = 0.9f;
    private AsyncOperation _asyncOperation;

    public SceneLoader(AsyncOperation asyncOperation)
    {
        _asyncOperation = asyncOperation;
    }

    /// <summary>
    /// 加载进度 0~1
    /// </summary>
    public float CurProcess
    {
        get
        {
            if (IsLoadComplete)
            {
                return 1f;
            }
            // Rescales Unity's 0 to 0.9 range to 0 to 1, so progress 0.45 shows as 0.5.
            return _asyncOperation.progress / LOADED_PROGRESS;
        }
    }

    public bool IsLoadComplete
    {
        get
        {
            return _asyncOperation.progress >= LOADED_PROGRESS;
        }
    }

    /// <summary>
    /// 切换到已加载的场景
    /// </summary>
    public void ShowScene()
    {
        // Set while loading is still running, the scene activates as soon as loading finishes.
        _asyncOperation.allowSceneActivation = true;
    }
}
