namespace A;
using System.Collections.ObjectModel;

internal sealed class SetReservedOutlists
{
    internal static void Run(GM a, ObservableCollection<NL> b)
    {
        a.ReservedOutlists = b;
    }
}
