namespace A;
using System.Collections.ObjectModel;

internal sealed class SetReservedOutlists
{
    internal static void Run(MusicState catalog, ObservableCollection<NL> songs)
    {
        catalog.ReservedOutlists = songs;
    }
}
