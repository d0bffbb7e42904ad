namespace A;
using System;
using System.Runtime.InteropServices;

// the text of a player error (an HRESULT)
internal sealed class HResultMessage
{
    internal static string Of(int hresult)
    {
        Exception error = Marshal.GetExceptionForHR(hresult);
        return error != null ? error.Message : hresult.ToString("X8");
    }
}
