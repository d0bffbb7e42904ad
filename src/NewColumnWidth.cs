namespace A;
using System.Windows.Controls;

internal sealed class NewColumnWidth
{
    internal static DataGridLength Create(double pixels)
    {
        return new DataGridLength(pixels);
    }
}
