namespace A;
using System;
using System.Runtime.InteropServices;

// the text of a player error (an HRESULT)
internal sealed class HResultMessage
{
    internal static string Of(int a)
    {
        Exception error = Marshal.GetExceptionForHR(a);
        return error != null ? error.Message : a.ToString("X8");
    }
}
