namespace A;
using MelveDex;

internal sealed class SaveSettings
{
    internal static void Run(Config a, string b)
    {
        a.SaveConfig(b);
    }
}
