// Stands in for UnityEngine.Debug: log lines to standard output with their level.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            // Each logged exception also raises EngineHost.ExceptionCount, which Unity's Debug
            // does not do.
            EngineHost.ExceptionCount++;
            Write("Exception", exception);
        }

        private static void Write(string level, object message)
        {
            Console.WriteLine("[" + level + "] " + (message == null ? "Null" : message.ToString()));
        }
    }
}
