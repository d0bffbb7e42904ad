/*
 * Converts a double array's element count to an unsigned native-size integer; a null array throws.
 */
namespace A;
using System;


internal sealed class YZB {
    internal static nuint AB(double[] a) {
        return (nuint) a.Length;
    }
}
