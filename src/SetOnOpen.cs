namespace A;
using System;

internal sealed class SetOnOpen
{
    internal static void Run(CN a, Action b)
    {
        a.OnOpen = b;
    }
}
