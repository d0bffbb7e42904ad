namespace A;
using System.Collections.Generic;

internal sealed class RHB
{
    internal static List<SongInfo> AB(MusicState a)
    {
        return a.lists;
    }

    internal static List<SongInfo> CB(MusicState a)
    {
        return a.lists;
    }
}
