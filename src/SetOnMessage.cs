namespace A;
using Fleck;
using System;

internal sealed class SetOnMessage
{
    internal static void Run(IWebSocketConnection connection, Action<string> handler)
    {
        connection.OnMessage = handler;
    }
}
