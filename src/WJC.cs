/*
 * Converts a short array's element count to an unsigned native-size integer; a null array throws.
 */
namespace A;
internal sealed class WJC
{
    internal static nuint AB(short[] a)
    {
        return (nuint)a.Length;
    }

}
