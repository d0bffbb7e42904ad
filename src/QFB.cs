namespace A;

internal sealed class QFB
{
    internal static void AB(JK a, string b)
    {
        a.Text = b;
    }
}
