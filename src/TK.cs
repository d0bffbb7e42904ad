namespace A;
using System;

internal sealed class TK
{
    internal static void CB<T>(T[] a)
    {
        Array.Sort(a);
    }
}
