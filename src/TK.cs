namespace A;
using System;
using System.Collections.Generic;

internal sealed class TK
{
    // Sorts a scan batch; a skipped file leaves null in its slot, and the nulls go last.
    internal static void CB<T>(T[] a)
    {
        Array.Sort(a, (x, y) => x == null ? (y == null ? 0 : 1) : y == null ? -1 : Comparer<T>.Default.Compare(x, y));
    }
}
