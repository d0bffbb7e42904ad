namespace A;
using System.Collections.Generic;

internal sealed class CastToIntPair
{
    internal static KeyValuePair<int, int> From(object value)
    {
        return (KeyValuePair<int, int>)value;
    }
}
