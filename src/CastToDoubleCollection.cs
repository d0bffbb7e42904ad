namespace A;
using System.Windows.Media;

internal sealed class CastToDoubleCollection
{
    internal static DoubleCollection From(object a)
    {
        return (DoubleCollection)a;
    }
}
