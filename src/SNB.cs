namespace A;
using System.Collections.ObjectModel;

internal sealed class SNB
{
    internal static void AB(MusicState a, ObservableCollection<NL> b)
    {
        a.ReservedOutlists = b;
    }
}
