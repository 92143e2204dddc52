// Stand-in for Unity's UnityEngine.Application and UnityEngine.Screen: the running player's settings.
// persistentDataPath is $GAME_DATA_DIR, or a folder under the user's home.
using System;
using System.IO;

namespace UnityEngine {
    public enum RuntimePlatform { WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application {
        public static bool isPlaying {
            get { return true; }
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath {
            get {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "ninja-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class Screen {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 326f;
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen) {
            // Width and height change at once here, while Unity applies a new resolution only
            // after the current frame has finished.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
            // The refresh rate is ignored.
            SetResolution(width, height, fullscreen);
        }
    }
}
