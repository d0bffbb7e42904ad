namespace A;
using System.Collections.ObjectModel;

internal sealed class SetOutlists
{
    internal static void Run(MusicState catalog, ObservableCollection<SongInfo> songs)
    {
        catalog.Outlists = songs;
    }
}
