/*
 * Returns a string array's element count as a plain int; a null array throws.
 */
namespace A;
using System;


internal sealed class YTB {
    internal static int AB(string[] a) {
        return a.Length;
    }
}
