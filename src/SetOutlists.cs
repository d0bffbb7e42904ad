namespace A;
using System.Collections.ObjectModel;

internal sealed class SetOutlists
{
    internal static void Run(GM a, ObservableCollection<NL> b)
    {
        a.Outlists = b;
    }
}
