/*
 * Shows a loading screen while a scene loads in the background. LoadScene stores the name and
 * starts a coroutine that opens the window, waits until it is fully open, and starts loading with
 * activation held back. The bar then fills no faster than 1/minDuration per second and never ahead
 * of the real load, and the scene is activated only once the bar is full. The default instance is
 * set in Awake and kept across scene changes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace VelvaLin.SceneTransitionerSystem
{
    [Serializable]
    public class LoadEvent : UnityEvent<string>
    {
    }

    [Serializable]
    public class ProgressEvent : UnityEvent<float>
    {
    }

    /// <summary>The loading screen: its window covers the screen while the scene loads, its progressor shows the progress (filling in at least minDuration).</summary>
    public partial class SceneTransitioner
    {
        public static SceneTransitioner Default => m_default;

        private void Awake()
        {
            if (isDefault)
            {
                m_default = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        public void LoadScene(string sceneName)
        {
            m_sceneToLoad = sceneName;
            StartCoroutine(LoadSceneRoutine());
        }

        private IEnumerator LoadSceneRoutine()
        {
            // The name is copied so that a second LoadScene call cannot change which name this
            // run's events report.
            string sceneName = m_sceneToLoad;
            Event.onTransitionStart?.OnNext(sceneName);
            m_progressUI = 0f;
            progressor.Progress = 0f;
            window.OpenWindow();
            yield return new WaitUntil(() => window.IsOpened);

            Event.onLoadStart?.Invoke(sceneName);
            m_asyncOperation = SceneManager.LoadSceneAsync(sceneName);
            if (m_asyncOperation != null)
                m_asyncOperation.allowSceneActivation = false;

            while (m_progressUI < 1f)
            {
                // an unknown scene (Unity has logged why) has nothing to wait for
                float loaded = m_asyncOperation != null ? m_asyncOperation.progress / 0.9f : 1f;
                // Unity's load progress stops at 0.9 while activation is held back, so it is
                // divided by 0.9 to reach 1. With minDuration 2 at 60 fps, each frame adds at most
                // about 0.0083, so the bar takes at least 2 seconds to fill.
                m_progressUI = Mathf.Min(loaded, m_progressUI + Time.unscaledDeltaTime / minDuration);
                progressor.Progress = m_progressUI;
                Event.onProgressChanged?.Invoke(m_progressUI);
                yield return null;
            }

            if (m_asyncOperation != null)
            {
                m_asyncOperation.allowSceneActivation = true;
                yield return m_asyncOperation;
                Event.onLoadDone?.Invoke(sceneName);
            }

            window.CloseWindow();
            Event.onTransitionEnd?.Invoke(sceneName);
        }
    }
}
