namespace A;
using System.Windows.Controls;

internal sealed class RBC
{
    internal static DataGridLength AB(double a)
    {
        return new DataGridLength(a);
    }
}
