namespace A;
using Fleck;
using System;

internal sealed class SetOnOpen
{
    internal static void Run(IWebSocketConnection connection, Action handler)
    {
        connection.OnOpen = handler;
    }
}
