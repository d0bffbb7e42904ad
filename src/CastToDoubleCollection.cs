namespace A;
using System.Windows.Media;

internal sealed class CastToDoubleCollection
{
    internal static DoubleCollection From(object value)
    {
        return (DoubleCollection)value;
    }
}
