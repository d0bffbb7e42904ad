namespace A;
using System.Collections.ObjectModel;

internal sealed class BHB
{
    internal static ObservableCollection<SongInfo> CB(MusicState a)
    {
        return a.Outlists;
    }
}
