// Stand-in for Unity's UnityEngine.Debug: each log prints one line to standard output with its level;
// the drawing calls draw nothing.
using System;

namespace UnityEngine {
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug {
        internal static void Write(LogType type, object message) {
            string text = (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", " ");
            Console.Out.WriteLine(type + ": " + text);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogException(Exception exception) {
            // Only the first line of the stack trace is kept; Unity logs the whole trace.
            string where = exception.StackTrace == null ? "" : " at " + exception.StackTrace.Split('\n')[0].Trim();
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + where);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
