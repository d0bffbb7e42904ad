namespace A;

internal sealed class QFB
{
    internal static void AB(OutlinedText a, string b)
    {
        a.Text = b;
    }
}
