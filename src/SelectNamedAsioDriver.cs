namespace A;
using BlueWave.Interop.Asio;
using MelveDex.EVRPlayer;

// the settings name an ASIO driver: the player plays through that driver
internal sealed class SelectNamedAsioDriver
{
    internal static void Run(VIPplayer player)
    {
        foreach (InstalledDriver driver in AsioDriver.InstalledDrivers)
        {
            if (driver.Name == player.pi.AudioDriver)
            {
                player.Asiodriver = AsioDriver.SelectDriver(driver);
                player.Asiodriver.CreateBuffers(false);
                return;
            }
        }
    }
}
