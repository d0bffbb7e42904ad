namespace A;

internal sealed class GJB
{
    internal static void AB(MusicState a)
    {
        a.Dispose();
    }
}
