// Stand-in for Fleck's FleckLog (merged into the obfuscated build as A.RM): the server's log,
// written to the trace listeners for messages at or above the level bku.
namespace A;
using System;
using System.Diagnostics;

internal sealed class RM
{
    internal static QM bku = QM.Info;

    internal static void Write(QM level, string message, Exception error = null)
    {
        if (level >= bku)
        {
            Trace.WriteLine(DateTime.Now + " [" + level + "] " + message + (error == null ? string.Empty : " " + error));
        }
    }
}
