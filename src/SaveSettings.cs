namespace A;
using MelveDex;

internal sealed class SaveSettings
{
    internal static void Run(Config config, string folder)
    {
        config.SaveConfig(folder);
    }
}
