namespace A;
using BlueWave.Interop.Asio;
using MelveDex.EVRPlayer;

// the settings ask for ASIO without naming a driver: the player plays through the first one installed
internal sealed class SelectFirstAsioDriver
{
    internal static void Run(VIPplayer player)
    {
        if (AsioDriver.InstalledDrivers.Length > 0)
        {
            player.Asiodriver = AsioDriver.SelectDriver(AsioDriver.InstalledDrivers[0]);
            player.Asiodriver.CreateBuffers(false);
        }
    }
}
