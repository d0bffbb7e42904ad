// Stand-in for Fleck's FleckLog: the server's log, written to the trace listeners for messages
// at or above the Level.
namespace Fleck;
using System;
using System.Diagnostics;

internal sealed class FleckLog
{
    internal static LogLevel Level = LogLevel.Info;

    internal static void Write(LogLevel level, string message, Exception error = null)
    {
        if (level >= Level)
        {
            Trace.WriteLine(DateTime.Now + " [" + level + "] " + message + (error == null ? string.Empty : " " + error));
        }
    }
}
