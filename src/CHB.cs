namespace A;

internal sealed class CHB
{
    internal static string AB(NL a)
    {
        return a.Requester;
    }
}
