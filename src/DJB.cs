namespace A;
using System.Collections.ObjectModel;

internal sealed class DJB
{
    internal static ObservableCollection<NL> AB(GM a)
    {
        return a.ReservedOutlists;
    }

    internal static ObservableCollection<NL> CB(GM a)
    {
        return a.ReservedOutlists;
    }
}
