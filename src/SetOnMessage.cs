namespace A;
using System;

internal sealed class SetOnMessage
{
    internal static void Run(CN connection, Action<string> handler)
    {
        connection.OnMessage = handler;
    }
}
