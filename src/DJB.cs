namespace A;
using System.Collections.ObjectModel;

internal sealed class DJB
{
    internal static ObservableCollection<SongInfo> AB(MusicState a)
    {
        return a.ReservedOutlists;
    }

    internal static ObservableCollection<SongInfo> CB(MusicState a)
    {
        return a.ReservedOutlists;
    }
}
