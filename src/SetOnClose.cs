namespace A;
using System;

internal sealed class SetOnClose
{
    internal static void Run(CN a, Action b)
    {
        a.OnClose = b;
    }
}
