namespace A;
using BlueWave.Interop.Asio;
using MelveDex.EVRPlayer;

// the settings name an ASIO driver: the player plays through that driver
internal sealed class SelectNamedAsioDriver
{
    internal static void Run(VIPplayer a)
    {
        foreach (InstalledDriver driver in AsioDriver.InstalledDrivers)
        {
            if (driver.Name == a.pi.AudioDriver)
            {
                a.Asiodriver = AsioDriver.SelectDriver(driver);
                a.Asiodriver.CreateBuffers(false);
                return;
            }
        }
    }
}
