namespace A;
using System;

internal sealed class LJB
{
    internal static void AB(CN a, Action b)
    {
        a.OnClose = b;
    }
}
