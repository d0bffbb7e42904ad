namespace A;
using System.Collections.Generic;

internal sealed class WIC
{
    internal static KeyValuePair<int, int> AB(object a)
    {
        return (KeyValuePair<int, int>)a;
    }
}
