namespace A;
using System.Collections.Generic;

internal sealed class UNB
{
    internal static void AB(MusicState a, List<SongInfo> b)
    {
        a.lists = b;
    }
}
