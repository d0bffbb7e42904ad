namespace A;
using Fleck;
using System;

internal sealed class MJB
{
    internal static void AB(IWebSocketConnection a, Action b)
    {
        a.OnOpen = b;
    }
}
