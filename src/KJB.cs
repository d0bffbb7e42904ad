namespace A;
using System;

internal sealed class KJB
{
    internal static void AB(CN a, Action<string> b)
    {
        a.OnMessage = b;
    }
}
