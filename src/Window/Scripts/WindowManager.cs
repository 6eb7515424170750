/*
 * Keeps a static name-to-window registry and opens or closes windows by name, loading prefabs from
 * the Resources "Window" folder and instantiating them when first needed. The manager itself is
 * created lazily from a "WindowManager" prefab in Resources and kept across scene loads. The first
 * read of Instance registers every Window asset in that folder. All name lookups go through
 * GetWindow_Core, which swaps asset entries for live instances and drops destroyed ones. Opens can
 * also be queued to run once on the next scene load, and an instance-level stack links each pushed
 * window to the one it covers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VelvaLin.WindowSystem
{
    public class WindowManager : MonoBehaviour
    {
        private const string rootFolderResource = "Window";
        /// <summary>
        /// Shared by every static call; a value may be a prefab asset, a live instance, or a
        /// destroyed object that compares equal to null under Unity's operator.
        /// </summary>
        private static readonly Dictionary<string, Window> dictWindowInstance = new Dictionary<string, Window>();

        private static WindowManager instance;
        private static bool isInitialized = false;
        /// <summary>
        /// Opens queued with += pile up here; all of them run on the next scene load, and then the
        /// field is cleared.
        /// </summary>
        private static Action onSceneLoadedActionOnce;

        public static WindowManager Instance
        {
            get
            {
                CreateInstanceIfNot();

                // The flag is static and set before InitIfNot runs, so the Resources scan happens
                // only once even if Instance is read again during it.
                if (!isInitialized)
                {
                    isInitialized = true;
                    instance.InitIfNot();
                }

                return instance;
            }
        }

        /// <summary>
        /// The scene-load queue works only once an instance exists and has subscribed here, which
        /// is why the queuing methods call CreateInstanceIfNot first.
        /// </summary>
        private void Awake()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private static void CreateInstanceIfNot()
        {
            if (instance != null)
            {
                return;
            }

            // Needs a WindowManager prefab named "WindowManager" in a Resources folder;
            // DontDestroyOnLoad keeps the instance and its sceneLoaded subscription across loads.
            var windowManagerPrefab = Resources.Load<WindowManager>("WindowManager");
            instance = Instantiate(windowManagerPrefab);
            DontDestroyOnLoad(instance);
        }
        
        private void InitIfNot()
        {
            // Entries added here are prefab assets, not scene objects, so GetWindow_Core
            // instantiates each one on first use. RegisterWindow leaves alone any name already
            // held by a live window.
            var allWindow = Resources.LoadAll<Window>(rootFolderResource);

            foreach (var window in allWindow)
            {
                RegisterWindow(window.name, window);
            }
        }

        private void OnDestroy()
        {
            onSceneLoadedActionOnce = null;
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            if (onSceneLoadedActionOnce != null)
            {
                onSceneLoadedActionOnce?.Invoke();
                onSceneLoadedActionOnce = null;
            }
        }

        public static bool IsHasWindowInstance(string windowName)
        {
            // A destroyed window compares equal to null, so it counts as absent.
            return dictWindowInstance.TryGetValue(windowName, out var window) && window != null;
        }

        /// <summary>
        /// Resolves a name in three steps. A live scene instance is returned as it is. An entry
        /// outside any scene, meaning an asset from InitIfNot or PreLoadWindow, is instantiated and
        /// replaces the entry. Otherwise Resources/Window/{name} is loaded and instantiated. With
        /// instantiateIfNotExist false, only an existing scene instance comes back, so the close
        /// calls never create a window.
        /// </summary>
        private static Window GetWindow_Core(string windowName, bool instantiateIfNotExist)
        {
            if (string.IsNullOrEmpty(windowName))
            {
                Debug.LogError($"WindowManager $GetWindow windowName can not be null or emttty", null);
                return null;
            }

            if (dictWindowInstance.TryGetValue(windowName, out var window))
            {
                // A destroyed entry is dropped; window still compares equal to null, so the lookup
                // falls through to the fresh load below.
                if (window == null)
                {
                    dictWindowInstance.Remove(windowName);
                }
                else if (!window.gameObject.scene.IsValid())
                {
                    if (!instantiateIfNotExist) return null;
                    window = Instantiate(window);
                    dictWindowInstance[windowName] = window;
                    return window;
                }
                else
                {
                    return window;
                }
            }

            if (window == null)
            {
                if (instantiateIfNotExist)
                {
                    var windowLoaded = Resources.Load<Window>($"{rootFolderResource}/{windowName}");

                    if (windowLoaded != null)
                    {
                        window = Instantiate(windowLoaded);
                        dictWindowInstance[windowName] = window;
                        return window;
                    }
                }

                // Also reached for close calls on unknown or destroyed names, since instantiation
                // is off for them.
                Debug.LogError($"WindowManager $ Can not found window {windowName}", null);
                return null;
            }

            return window;
        }

        public static Window GetWindow(string windowName)
        {
            return GetWindow_Core(windowName, instantiateIfNotExist: true);
        }

        public static Window OpenWindow(string windowName)
        {
            var window = GetWindow_Core(windowName, instantiateIfNotExist: true);

            if (window != null)
            {
                window.OpenWindow();
            }

            return window;
        }

        public static void CloseWindow(string windowName)
        {
            var window = GetWindow_Core(windowName, instantiateIfNotExist: false);

            if (window != null)
            {
                window.CloseWindow();
            }
        }

        public static Window OpenWindowImmediate(string windowName)
        {
            var window = GetWindow_Core(windowName, instantiateIfNotExist: true);

            if (window != null)
            {
                window.OpenWindowImmediate();
            }

            return window;
        }

        public static void CloseWindowImmediate(string windowName)
        {
            var window = GetWindow_Core(windowName, instantiateIfNotExist: false);

            if (window != null)
            {
                window.CloseWindowImmediate();
            }
        }

        /// <summary>The popup on the window of that name: the component whose class has the window's name.</summary>
        public static Component Get(string windowName)
        {
            return GetWindow(windowName)?.GetComponent(windowName);
        }

        public static T OpenWindow<T>() where T : Component
        {
            // Uses the type's simple name as the window name, so the prefab name, the registry key
            // and the component class must all match.
            return OpenWindow(typeof(T).Name)?.GetComponent<T>();
        }

        public static bool IsOpen<T>() where T : Component
        {
            // Reads the registry only, so a window that has never been loaded reports false and
            // nothing is created.
            return dictWindowInstance.TryGetValue(typeof(T).Name, out var window) && window != null && window.IsShowing;
        }

        /// <summary>
        /// An instance field, unlike the static registry; it holds pushed windows from bottom to
        /// top.
        /// </summary>
        private readonly List<Window> windowStack = new List<Window>();

        /// <summary>Opens the window on top of the others; it remembers the window it covers (GetPoper).</summary>
        public void PushWindow(Window window)
        {
            // Removing first keeps each window in the stack once and stops it from becoming its
            // own poper. For example, with the stack [A, B], pushing A leaves [B, A], and A's
            // poper is B.
            windowStack.Remove(window);
            window.SetPoper(windowStack.Count > 0 ? windowStack[windowStack.Count - 1] : null);
            windowStack.Add(window);
            window.OpenWindow();
        }

        /// <summary>Closes a pushed window and takes it off the stack.</summary>
        public void PushBackWindow(Window window)
        {
            // The window can sit anywhere in the stack; windows above it keep the popers they were
            // given.
            windowStack.Remove(window);
            window.CloseWindow();
        }

        /// <summary>
        /// Returns false when a live window already has the name. A destroyed entry is removed
        /// first so that Add does not throw on the duplicate key.
        /// </summary>
        public static bool RegisterWindow(string windowName, Window window)
        {
            if (dictWindowInstance.TryGetValue(windowName, out var currentWindow))
            {
                if (currentWindow == null)
                {
                    dictWindowInstance.Remove(windowName);
                }
                else
                {
                    return false;
                }
            }

            dictWindowInstance.Add(windowName, window);
            return true;
        }

        public static void OpenWindowWhenSceneLoaded(string windowName, float delay = 0f, bool delayIgnoreTimeScale = true)
        {
            // Creates the instance now so that its Awake has subscribed to sceneLoaded before the
            // load happens.
            CreateInstanceIfNot();
            onSceneLoadedActionOnce += () =>
            {
                // Instance is read only when the scene loads, which also runs the one-time
                // Resources scan if it has not run yet.
                Instance.StartCoroutine(DelayAndOpen());
            };

            IEnumerator DelayAndOpen()
            {
                // With a delay of 0 or less, StartCoroutine runs the body straight through to
                // OpenWindow within the same call, without waiting a frame.
                if (delay > 0)
                {
                    if (delayIgnoreTimeScale)
                        yield return new WaitForSecondsRealtime(delay);
                    else
                        yield return new WaitForSeconds(delay);
                }

                OpenWindow(windowName);
            }
        }

        /// <summary>
        /// Same queueing and delay rules as OpenWindowWhenSceneLoaded, but it ends in
        /// OpenWindowImmediate.
        /// </summary>
        public static void OpenWindowImmediateWhenSceneLoaded(string windowName, float delay = 0f, bool delayIgnoreTimeScale = true)
        {
            CreateInstanceIfNot();
            onSceneLoadedActionOnce += () =>
            {
                Instance.StartCoroutine(DelayAndOpenImmediate());
            };

            IEnumerator DelayAndOpenImmediate()
            {
                if (delay > 0)
                {
                    if (delayIgnoreTimeScale)
                        yield return new WaitForSecondsRealtime(delay);
                    else
                        yield return new WaitForSeconds(delay);
                }

                OpenWindowImmediate(windowName);
            }
        }

        public static int CountWindowOpen()
        {
            // Counts windows that are opening, opened or closing; for three windows in states
            // Opened, Closing and Closed, the result is 2.
            return dictWindowInstance.Count(p => p.Value.currentState == WindowState.Opening
                                                 || p.Value.currentState == WindowState.Opened
                                                 || p.Value.currentState == WindowState.Closing);
        }

        public static int CountWindowOpen(string ignoreWindow)
        {
            // Same count, except that the entry whose key equals ignoreWindow is skipped.
            return dictWindowInstance.Count(p => p.Key != ignoreWindow
                                                 && (p.Value.currentState == WindowState.Opening
                                                     || p.Value.currentState == WindowState.Opened
                                                     || p.Value.currentState == WindowState.Closing));
        }

        public static void PreLoadWindow(string windowName)
        {
            if (windowName == null)
            {
                Debug.LogError("$WindowManager PreLoadWindow 'windowName' can not be null");
                return;
            }

            // Any existing key stops it, so a name that is already registered or instantiated is
            // not loaded again.
            if (dictWindowInstance.ContainsKey(windowName))
            {
                return;
            }

            var window = Resources.Load<Window>($"{rootFolderResource}/{windowName}");

            if (window != null)
            {
                // Stores the prefab asset itself; GetWindow_Core instantiates it on the first
                // open.
                dictWindowInstance[windowName] = window;
            }
            else
            {
                Debug.LogError($"$WindowManager PreLoadWindow can not found window '{windowName}'");
            }
        }
    }
}
