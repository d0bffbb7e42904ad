namespace A;
using BlueWave.Interop.Asio;
using MelveDex.EVRPlayer;

// the settings ask for ASIO without naming a driver: the player plays through the first one installed
internal sealed class SelectFirstAsioDriver
{
    internal static void Run(VIPplayer a)
    {
        if (AsioDriver.InstalledDrivers.Length > 0)
        {
            a.Asiodriver = AsioDriver.SelectDriver(AsioDriver.InstalledDrivers[0]);
            a.Asiodriver.CreateBuffers(false);
        }
    }
}
