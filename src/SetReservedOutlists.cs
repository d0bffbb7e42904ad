namespace A;
using System.Collections.ObjectModel;

internal sealed class SetReservedOutlists
{
    internal static void Run(MusicState catalog, ObservableCollection<SongInfo> songs)
    {
        catalog.ReservedOutlists = songs;
    }
}
