namespace A;
using System;

internal sealed class SBC
{
    internal static int AB(IntPtr a)
    {
        return a.ToInt32();
    }
}
