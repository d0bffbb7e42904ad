namespace A;
using System.Windows.Media;

internal sealed class UCC
{
    internal static DoubleCollection AB(object a)
    {
        return (DoubleCollection)a;
    }
}
