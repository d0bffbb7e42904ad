namespace A;
using System;

internal sealed class SetOnClose
{
    internal static void Run(CN connection, Action handler)
    {
        connection.OnClose = handler;
    }
}
