namespace A;
using MelveDex;

internal sealed class OGB
{
    internal static void AB(Config a, string b)
    {
        a.SaveConfig(b);
    }
}
