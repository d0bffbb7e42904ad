namespace A;
using System;

internal sealed class MJB
{
    internal static void AB(CN a, Action b)
    {
        a.OnOpen = b;
    }
}
