/*
 * Converts an int array's element count to an unsigned native-size integer; a null array throws.
 */
namespace A;
internal sealed class XDC
{
    internal static nuint AB(int[] a)
    {
        return (nuint) a.Length;
    }
}
