namespace A;
using System.Windows.Controls;

internal sealed class NewColumnWidth
{
    internal static DataGridLength Create(double a)
    {
        return new DataGridLength(a);
    }
}
