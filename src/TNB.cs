namespace A;
using System.Collections.ObjectModel;

internal sealed class TNB
{
    internal static void AB(MusicState a, ObservableCollection<NL> b)
    {
        a.Outlists = b;
    }
}
