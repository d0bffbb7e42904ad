namespace A;

internal sealed class OIB
{
    internal static void AB(SongInfo a, string b)
    {
        a.SingerIcon = b;
    }
}
