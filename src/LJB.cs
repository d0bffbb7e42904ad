namespace A;
using Fleck;
using System;

internal sealed class LJB
{
    internal static void AB(IWebSocketConnection a, Action b)
    {
        a.OnClose = b;
    }
}
