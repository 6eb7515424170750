// Stand-in for UnityEngine.Application and Screen (Unity engine; not available off Unity): the editor in play mode with the Android target, a 1080x1920 screen.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        internal static void RaiseLog(string text, string stack, LogType type) => logMessageReceived?.Invoke(text, stack, type);
        internal static void RaiseQuitting() => quitting?.Invoke();

        static string dataPath = Path.Combine(Environment.CurrentDirectory, "data");
        /// <summary>The host's --data folder.</summary>
        public static string persistentDataPath { get => dataPath; set { dataPath = value; PlayerPrefs.Reload(); } }
        public static string temporaryCachePath => Path.Combine(dataPath, "cache");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Settable here, though Unity's Application.version is read-only.
        /// </summary>
        public static string version { get; set; } = "1.0.0";
        public static string identifier => "com.velvalin.lemontomato";
        public static string productName => "Lemon and Tomato";
        public static RuntimePlatform platform => RuntimePlatform.LinuxEditor;
        public static bool isEditor => true;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only prints the address here, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine($"[Application] OpenURL {url}");
        public static void Quit() => Console.Out.WriteLine("[Application] Quit");
    }

    [Serializable]
    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => $"{width} x {height}";
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi => 320f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
    }
}
