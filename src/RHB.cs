namespace A;
using System.Collections.Generic;

internal sealed class RHB
{
    internal static List<NL> AB(MusicState a)
    {
        return a.lists;
    }

    internal static List<NL> CB(MusicState a)
    {
        return a.lists;
    }
}
