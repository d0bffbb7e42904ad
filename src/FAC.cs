namespace A;

internal sealed class FAC
{
    internal static SongInfo AB(object a)
    {
        return (SongInfo)a;
    }
}
