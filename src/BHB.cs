namespace A;
using System.Collections.ObjectModel;

internal sealed class BHB
{
    internal static ObservableCollection<NL> CB(GM a)
    {
        return a.Outlists;
    }
}
