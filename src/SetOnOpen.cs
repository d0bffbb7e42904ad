namespace A;
using System;

internal sealed class SetOnOpen
{
    internal static void Run(CN connection, Action handler)
    {
        connection.OnOpen = handler;
    }
}
