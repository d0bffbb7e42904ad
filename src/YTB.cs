namespace A;
using System;


internal sealed class YTB {
    internal static nuint AB(string[] a) {
        return (nuint) a.Length;
    }
}
