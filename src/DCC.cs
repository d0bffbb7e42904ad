namespace A;
using System;

internal sealed class DCC
{
    internal static bool AB(DateTime a, DateTime b)
    {
        return a > b;
    }
}
