namespace A;
using System.Collections.ObjectModel;

internal sealed class DJB
{
    internal static ObservableCollection<NL> AB(MusicState a)
    {
        return a.ReservedOutlists;
    }

    internal static ObservableCollection<NL> CB(MusicState a)
    {
        return a.ReservedOutlists;
    }
}
