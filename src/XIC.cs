/*
 * Converts a SongInfo array's element count to an unsigned native-size integer; a null array
 * throws.
 */
namespace A;
internal sealed class XIC
{
    internal static nuint AB(SongInfo[] a)
    {
        return (nuint)a.Length;
    }
}
