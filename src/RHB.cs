namespace A;
using System.Collections.Generic;

internal sealed class RHB
{
    internal static List<NL> AB(GM a)
    {
        return a.lists;
    }

    internal static List<NL> CB(GM a)
    {
        return a.lists;
    }
}
