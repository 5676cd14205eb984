// Part of the Unity engine stand-in: Debug logging, Application, Time and engine exceptions.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity gives true in the Editor and in development builds, and false in
        /// other player builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, string message, string stackTrace)
        {
            if (type == LogType.Log) Console.Out.WriteLine(message);
            else Console.Error.WriteLine(type + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : ""));
            Application.RaiseLog(message, stackTrace ?? "", type);
        }
        static string Trace() { return Application.HasLogListeners ? Environment.StackTrace : ""; }
        static string Str(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(LogType.Log, Str(message), Trace()); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Str(message), Trace()); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, Str(message), Trace()); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception)
        {
            Exception e = exception is System.Reflection.TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : exception;
            Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace);
        }
    }

    /// <summary>The platforms the game checks for, and LinuxPlayer, the one this stand-in runs as.</summary>
    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static bool HasLogListeners { get { return logMessageReceived != null; } }
        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// These are fixed values here; in Unity, version and identifier come from the project's
        /// player settings.
        /// </summary>
        public static string version { get { return "1.0.0"; } }
        public static string identifier { get { return "com.example.tinyfarm"; } }
    }

    /// <summary>Advances only when EngineHost.Frame runs a frame.</summary>
    public static class Time
    {
        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;
        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
    }
}
