namespace A;
using System;

internal sealed class NGC
{
    internal static int AB(object a)
    {
        return Convert.ToInt32(a);
    }
}
