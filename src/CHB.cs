namespace A;

internal sealed class CHB
{
    internal static string AB(SongInfo a)
    {
        return a.Requester;
    }
}
