namespace A;
using Fleck;
using System;

internal sealed class KJB
{
    internal static void AB(IWebSocketConnection a, Action<string> b)
    {
        a.OnMessage = b;
    }
}
