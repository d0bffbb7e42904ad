/*
 * Converts an IBaseFilter array's element count to an unsigned native-size integer; a null array
 * throws.
 */
namespace A;
using DirectShowLib;

internal sealed class WXB
{
    internal static nuint AB(IBaseFilter[] a)
    {
        return (nuint) a.Length;
    }

}
