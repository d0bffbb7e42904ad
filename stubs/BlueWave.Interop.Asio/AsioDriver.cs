// Stand-in for BlueWave.Interop.Asio (not served by any registry): the installed ASIO drivers, a selected driver,
// its buffers and channel names, its control panel and stop. It hands on to NAudio.Asio's driver wrapper.
namespace BlueWave.Interop.Asio
{
    using System.Linq;
    using NAudio.Wave.Asio;

    public class InstalledDriver
    {
        internal InstalledDriver(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Channel
    {
        internal Channel(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class AsioDriver
    {
        private static InstalledDriver[] installedDrivers;
        private readonly AsioDriverExt driver;

        private AsioDriver(InstalledDriver installedDriver)
        {
            DriverName = installedDriver.Name;
            driver = new AsioDriverExt(NAudio.Wave.Asio.AsioDriver.GetAsioDriverByName(installedDriver.Name));
        }

        public static InstalledDriver[] InstalledDrivers
        {
            get
            {
                if (installedDrivers == null)
                    installedDrivers = NAudio.Wave.Asio.AsioDriver.GetAsioDriverNames().Select(name => new InstalledDriver(name)).ToArray();
                return installedDrivers;
            }
        }

        public string DriverName { get; }

        public Channel[] InputChannels { get; private set; }

        public Channel[] OutputChannels { get; private set; }

        public static AsioDriver SelectDriver(InstalledDriver installedDriver)
        {
            return new AsioDriver(installedDriver);
        }

        public void CreateBuffers(bool useMaxBufferSize)
        {
            AsioDriverCapability capabilities = driver.Capabilities;
            driver.CreateBuffers(capabilities.NbOutputChannels, capabilities.NbInputChannels, useMaxBufferSize);
            InputChannels = capabilities.InputChannelInfos.Select(channel => new Channel(channel.name)).ToArray();
            OutputChannels = capabilities.OutputChannelInfos.Select(channel => new Channel(channel.name)).ToArray();
        }

        public void ShowControlPanel()
        {
            driver.ShowControlPanel();
        }

        public void Stop()
        {
            driver.Stop();
        }
    }
}
