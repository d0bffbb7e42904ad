namespace A;
using Fleck;
using System;

internal sealed class SetOnClose
{
    internal static void Run(IWebSocketConnection connection, Action handler)
    {
        connection.OnClose = handler;
    }
}
