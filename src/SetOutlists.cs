namespace A;
using System.Collections.ObjectModel;

internal sealed class SetOutlists
{
    internal static void Run(GM catalog, ObservableCollection<NL> songs)
    {
        catalog.Outlists = songs;
    }
}
