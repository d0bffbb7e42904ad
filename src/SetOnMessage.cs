namespace A;
using System;

internal sealed class SetOnMessage
{
    internal static void Run(CN a, Action<string> b)
    {
        a.OnMessage = b;
    }
}
