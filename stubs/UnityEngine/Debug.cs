// Stand-in for the Unity engine: the log, written to standard output.
namespace UnityEngine
{
    using System;

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Warnings and errors print with no mark of their severity.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine(exception);

        public static void Assert(bool condition, string message)
        {
            if (!condition) Console.WriteLine("Assertion failed: " + message);
        }
    }
}
