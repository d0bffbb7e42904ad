namespace A;
using System;

internal sealed class SBC
{
    internal static int AB(IntPtr a)
    {
        return unchecked((int)a.ToInt64());
    }
}
