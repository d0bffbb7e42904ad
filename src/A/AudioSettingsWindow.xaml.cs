/*
 * Runs a dialog that edits the audio settings held in the main window's yp object: driver, input
 * and output devices, playback mode, latency, bit depth, sample rate and mixer options. The
 * constructor enumerates active capture and render endpoints through NAudio, and DirectShow
 * devices of one category, a single time. Window_Loaded fills the driver list from yp and the
 * installed ASIO drivers. Choosing a driver raises AsioDrivers_SelectionChanged, which rebuilds
 * the seven device lists from the source for that driver and reselects entries whose text equals
 * the stored values. Checkbox, radio and slider handlers write into yp at once; OK_Click copies
 * the list selections into yp and saves them through SaveSettings, and Window_Closed releases the
 * enumerated devices.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using BlueWave.Interop.Asio;
using DirectShowLib;
using NAudio.CoreAudioApi;

namespace A
{
    internal sealed partial class AudioSettingsWindow : Window
    {
        /// <summary>
        /// Main window whose yp holds every setting this dialog reads and writes, and whose wz is
        /// handed to the ASIO helpers when a specific driver is chosen.
        /// </summary>
        private PlayerWindow mainWindow;


        /// <summary>
        /// Driver opened or reused by the driver-specific branch of AsioDrivers_SelectionChanged,
        /// and the same object stored in wz.Asiodriver; Config_Click does nothing while it is still
        /// null.
        /// </summary>
        private AsioDriver asioDriver;


        private MMDeviceEnumerator deviceEnumerator;


        /// <summary>
        /// Render and capture endpoints are enumerated once in the constructor, so devices plugged
        /// in while the window is open don't appear until it is reopened.
        /// </summary>
        private MMDeviceCollection renderDevices;


        private MMDeviceCollection captureDevices;


        /// <summary>
        /// DirectShow devices of deviceCategory; under WDMKS their names fill the Playback and
        /// Monitor lists, and Window_Closed disposes each one.
        /// </summary>
        private DsDevice[] directShowDevices;


        /// <summary>
        /// Category identifier passed to DsDevice.GetDevicesOfCat; it is fixed in the constructor
        /// and never changed.
        /// </summary>
        private Guid deviceCategory;

        public AudioSettingsWindow()
        {
            // The main window is resolved before InitializeComponent, so it is already set by the
            // time any handler runs; Latency_Loaded still checks it for null.
            this.mainWindow = CastToPlayerWindow.From(Application.Current.MainWindow);
            this.deviceCategory = new Guid("AD8A2FA1-06E7-4b0d-927C-F82E722BAFE2");
            this.InitializeComponent();
            this.deviceEnumerator = new MMDeviceEnumerator();
            // Only endpoints in the Active state are listed, so a stored name for an inactive
            // device finds no match, its list shows no selection and OK_Click would then save an
            // empty string for it.
            this.renderDevices = EnumerateAudioEndpoints.Run(this.deviceEnumerator, DataFlow.Render, DeviceState.Active);
            this.captureDevices = EnumerateAudioEndpoints.Run(this.deviceEnumerator, DataFlow.Capture, DeviceState.Active);
            this.directShowDevices = DirectShowLib.DsDevice.GetDevicesOfCat(this.deviceCategory);
            ZFB.AB(this.LatencySlider, true);
            // Tick positions come from the window resource freqToValue, which must exist and
            // convert to a DoubleCollection; FindResource throws if the key is missing.
            SetSliderTicks.Run(this.LatencySlider, CastToDoubleCollection.From(base.FindResource("freqToValue")));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Checking a box or radio button raises its Checked event, so restoring the saved
            // state here can run the matching handlers, which write back into yp.
            if (this.mainWindow.yp.EnableMixer)
            {
                this.EnableMixerCheckBox.IsChecked = true;
            }
            if (this.mainWindow.yp.Mixing == 0)
            {
                this.radioButtonMixing0.IsChecked = true;
            }
            else
            {
                this.radioButtonMixing1.IsChecked = true;
            }
            // The two generic entries go first, before any installed ASIO driver names, so their
            // positions don't depend on which drivers are present.
            ComboBoxItem wdmksItem = new ComboBoxItem();
            wdmksItem.Content = "WDMKS";
            this.AudioDrivers.Items.Add(wdmksItem);
            ComboBoxItem asioItem = new ComboBoxItem();
            asioItem.Content = "ASIO";
            this.AudioDrivers.Items.Add(asioItem);
            // Any stored depth up to 16 shows as 16-bit and anything above it as 24-bit; a stored
            // 20, for example, would show as 24-bit.
            if (this.mainWindow.yp.BitDeep <= 16)
            {
                this.bd16bit.IsChecked = true;
            }
            else
            {
                this.bd24bit.IsChecked = true;
            }
            // Rates below 96000 show as 48 kHz, so a stored 44100 selects sr48, while 96000 or
            // more, such as 192000, selects sr96.
            if (this.mainWindow.yp.SampleRate < 96000)
            {
                this.sr48.IsChecked = true;
            }
            else
            {
                this.sr96.IsChecked = true;
            }
            // Contains rather than Equals means a stored driver name like "My ASIO Device" also
            // selects the generic ASIO entry here; the loop below can then move the selection to
            // the exact driver name.
            if (this.mainWindow.yp.AudioDriver.Contains("ASIO"))
            {
                // The playback mode is only restored for ASIO; the stored text must equal
                // "exclusiv" exactly, and any other value checks the shared button.
                if (this.mainWindow.yp.PlayBackMode.Equals("exclusiv"))
                {
                    this.radioButtonExclusive.IsChecked = true;
                }
                else
                {
                    this.radioButtonShared.IsChecked = true;
                }
                // Selecting an item changes the combo box selection, which raises SelectionChanged
                // and rebuilds the device lists for that driver.
                asioItem.IsSelected = true;
            }
            else if (this.mainWindow.yp.AudioDriver.Contains("WDMKS"))
            {
                wdmksItem.IsSelected = true;
            }
            // Any exception while reading the installed ASIO drivers is swallowed, leaving only
            // the two generic entries in the list.
            try
            {
                if (AsioDriver.InstalledDrivers.Count() > 0)
                {
                    int i = 0;
                    while (i < AsioDriver.InstalledDrivers.Count())
                    {
                        ComboBoxItem driverItem = new ComboBoxItem();
                        driverItem.Content = AsioDriver.InstalledDrivers[i];
                        this.AudioDrivers.Items.Add(driverItem);
                        // Matching uses the text the driver item shows, so the stored value must
                        // equal it exactly.
                        if (driverItem.Content.ToString().Equals(this.mainWindow.yp.AudioDriver))
                        {
                            driverItem.IsSelected = true;
                            // A specific driver is forced to exclusive mode with the shared option
                            // and the slider disabled. These lines run after the selection and the
                            // check above, so they override the state those events left, including
                            // the slider that the driver branch of AsioDrivers_SelectionChanged
                            // enables.
                            this.radioButtonExclusive.IsChecked = true;
                            this.radioButtonShared.IsEnabled = false;
                            this.LatencySlider.IsEnabled = false;
                        }
                        i++;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only drops the references and closes; values the other handlers already wrote into yp
        /// stay there, and nothing is saved.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.captureDevices = null;
            this.renderDevices = null;
            this.deviceEnumerator = null;
            base.Close();
        }
        /// <summary>
        /// Copies each list's selected text into yp, where no selection and the blank first entry
        /// both give an empty string. It then sets Mixing from the radio pair and saves yp together
        /// with yo before closing.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (this.AudioDrivers.SelectedItem != null)
            {
                this.mainWindow.yp.AudioDriver = ((ComboBoxItem)this.AudioDrivers.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.AudioDriver = string.Empty;
            }
            if (this.Mic1Device.SelectedItem != null)
            {
                this.mainWindow.yp.Mic1 = ((ComboBoxItem)this.Mic1Device.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.Mic1 = string.Empty;
            }
            if (this.Mic2Device.SelectedItem != null)
            {
                this.mainWindow.yp.Mic2 = ((ComboBoxItem)this.Mic2Device.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.Mic2 = string.Empty;
            }
            if (this.Mic3Device.SelectedItem != null)
            {
                this.mainWindow.yp.Mic3 = ((ComboBoxItem)this.Mic3Device.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.Mic3 = string.Empty;
            }
            if (this.Mic4Device.SelectedItem != null)
            {
                this.mainWindow.yp.Mic4 = ((ComboBoxItem)this.Mic4Device.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.Mic4 = string.Empty;
            }
            if (this.LineInDevice.SelectedItem != null)
            {
                this.mainWindow.yp.LineIn = ((ComboBoxItem)this.LineInDevice.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.LineIn = string.Empty;
            }
            if (this.PlaybackDevice.SelectedItem != null)
            {
                this.mainWindow.yp.Playback = ((ComboBoxItem)this.PlaybackDevice.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.Playback = string.Empty;
            }
            if (this.MonitorDevice.SelectedItem != null)
            {
                this.mainWindow.yp.Monitor = ((ComboBoxItem)this.MonitorDevice.SelectedItem).Content.ToString();
            }
            else
            {
                this.mainWindow.yp.Monitor = string.Empty;
            }
            // Anything other than radioButtonMixing0 being checked stores 1.
            if (this.radioButtonMixing0.IsChecked.Value)
            {
                this.mainWindow.yp.Mixing = 0;
            }
            else
            {
                this.mainWindow.yp.Mixing = 1;
            }
            SaveSettings.Run(this.mainWindow.yp, this.mainWindow.yo);
            base.Close();
        }
        /// <summary>
        /// Rebuilds all seven device lists for the chosen driver and restores each list's stored
        /// selection by exact text match. The generic ASIO entry lists system endpoints, WDMKS
        /// lists capture endpoints and DirectShow devices, and any other entry is treated as an
        /// installed ASIO driver name whose channels are listed.
        /// </summary>
        private void AsioDrivers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem selectedDriver = (ComboBoxItem)this.AudioDrivers.SelectedItem;
            // Every list is cleared first, so switching drivers never mixes entries from two
            // sources.
            this.Mic1Device.Items.Clear();
            this.Mic2Device.Items.Clear();
            this.Mic3Device.Items.Clear();
            this.Mic4Device.Items.Clear();
            this.LineInDevice.Items.Clear();
            this.PlaybackDevice.Items.Clear();
            this.MonitorDevice.Items.Clear();
            // Each list starts with a blank entry, which gives the user a way to choose no device;
            // OK_Click saves it as an empty string.
            ComboBoxItem comboBoxItem2 = new ComboBoxItem();
            comboBoxItem2.Content = string.Empty;
            this.Mic1Device.Items.Add(comboBoxItem2);
            ComboBoxItem comboBoxItem3 = new ComboBoxItem();
            comboBoxItem3.Content = string.Empty;
            this.Mic2Device.Items.Add(comboBoxItem3);
            ComboBoxItem comboBoxItem4 = new ComboBoxItem();
            comboBoxItem4.Content = string.Empty;
            this.Mic3Device.Items.Add(comboBoxItem4);
            ComboBoxItem comboBoxItem5 = new ComboBoxItem();
            comboBoxItem5.Content = string.Empty;
            this.Mic4Device.Items.Add(comboBoxItem5);
            ComboBoxItem comboBoxItem6 = new ComboBoxItem();
            comboBoxItem6.Content = string.Empty;
            this.LineInDevice.Items.Add(comboBoxItem6);
            ComboBoxItem comboBoxItem7 = new ComboBoxItem();
            ComboBoxItem comboBoxItem8 = new ComboBoxItem();
            comboBoxItem7.Content = string.Empty;
            comboBoxItem8.Content = string.Empty;
            this.PlaybackDevice.Items.Add(comboBoxItem7);
            this.MonitorDevice.Items.Add(comboBoxItem8);
            // The generic "ASIO" and "WDMKS" entries are told apart from installed driver names
            // only by their exact text, so an installed driver literally named "ASIO" would take
            // this branch.
            if (selectedDriver.Content.ToString().Equals("ASIO"))
            {
                // Latency can only be changed in exclusive mode, and here the stored mode decides,
                // not the radio buttons.
                if (this.mainWindow.yp.PlayBackMode.Equals("exclusiv"))
                {
                    this.LatencySlider.IsEnabled = true;
                }
                else
                {
                    this.LatencySlider.IsEnabled = false;
                }
                this.radioButtonExclusive.IsEnabled = true;
                this.radioButtonShared.IsEnabled = true;
                // All four microphone lists are enabled here, but only Mic1 and LineIn are filled
                // from capture endpoints; Mic2 to Mic4 keep just their blank entry.
                this.Mic4Device.IsEnabled = true;
                this.Mic2Device.IsEnabled = this.Mic3Device.IsEnabled = true;
                if (this.captureDevices.Count > 0)
                {
                    foreach (MMDevice current in this.captureDevices)
                    {
                        ComboBoxItem comboBoxItem9 = new ComboBoxItem();
                        // Two separate items are needed because a WPF element can belong to only
                        // one list. Both get the same label, built from AV.AB's result for the
                        // device followed by " (" and the friendly name.
                        comboBoxItem9.Content = AV.AB(current) + " (" + current.FriendlyName;
                        ComboBoxItem comboBoxItem10 = new ComboBoxItem();
                        comboBoxItem10.Content = AV.AB(current) + " (" + current.FriendlyName;
                        this.Mic1Device.Items.Add(comboBoxItem9);
                        // A stored value selects the entry only if it equals this exact label, so
                        // changing how labels are built would drop every saved selection.
                        if (this.mainWindow.yp.Mic1.Equals(comboBoxItem9.Content.ToString()))
                        {
                            comboBoxItem9.IsSelected = true;
                        }
                        this.LineInDevice.Items.Add(comboBoxItem10);
                        if (this.mainWindow.yp.LineIn.Equals(comboBoxItem10.Content.ToString()))
                        {
                            comboBoxItem10.IsSelected = true;
                        }
                    }
                }
                if (this.renderDevices.Count > 0)
                {
                    foreach (MMDevice current2 in this.renderDevices)
                    {
                        ComboBoxItem comboBoxItem18 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem19 = new ComboBoxItem();
                        // Render devices share one label string for the Playback and Monitor
                        // items, which are matched against yp.Playback and yp.Monitor
                        // independently.
                        string content = AV.AB(current2) + " (" + current2.FriendlyName;
                        comboBoxItem19.Content = content;
                        comboBoxItem18.Content = content;
                        this.PlaybackDevice.Items.Add(comboBoxItem18);
                        this.MonitorDevice.Items.Add(comboBoxItem19);
                        if (this.mainWindow.yp.Playback.Equals(comboBoxItem18.Content.ToString()))
                        {
                            comboBoxItem18.IsSelected = true;
                        }
                        if (this.mainWindow.yp.Monitor.Equals(comboBoxItem19.Content.ToString()))
                        {
                            comboBoxItem19.IsSelected = true;
                        }
                    }
                }
            }
            else if (selectedDriver.Content.ToString().Equals("WDMKS"))
            {
                // In the WDMKS branch the slider, the mode buttons and Mic2 to Mic4 are disabled,
                // leaving Mic1 and LineIn as the only input lists.
                this.LatencySlider.IsEnabled = false;
                this.radioButtonExclusive.IsEnabled = false;
                this.radioButtonShared.IsEnabled = false;
                this.Mic4Device.IsEnabled = false;
                this.Mic2Device.IsEnabled = this.Mic3Device.IsEnabled = false;
                if (this.captureDevices.Count > 0)
                {
                    foreach (MMDevice current in this.captureDevices)
                    {
                        ComboBoxItem comboBoxItem9 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem10 = new ComboBoxItem();
                        comboBoxItem9.Content = AV.AB(current) + " (" + current.FriendlyName;
                        comboBoxItem10.Content = AV.AB(current) + " (" + current.FriendlyName;
                        this.Mic1Device.Items.Add(comboBoxItem9);
                        if (this.mainWindow.yp.Mic1.Equals(comboBoxItem9.Content.ToString()))
                        {
                            comboBoxItem9.IsSelected = true;
                        }
                        this.LineInDevice.Items.Add(comboBoxItem10);
                        if (this.mainWindow.yp.LineIn.Equals(comboBoxItem10.Content.ToString()))
                        {
                            comboBoxItem10.IsSelected = true;
                        }
                    }
                }
                // Playback and Monitor take DirectShow devices, skipping any device whose name
                // contains "Render" or "Capture".
                if (this.directShowDevices.Count<DsDevice>() > 0)
                {
                    int i = 0;
                    while (i < this.directShowDevices.Count<DsDevice>())
                    {
                        if (!this.directShowDevices[i].Name.Contains("Render"))
                        {
                            if (!this.directShowDevices[i].Name.Contains("Capture"))
                            {
                                ComboBoxItem comboBoxItem20 = new ComboBoxItem();
                                ComboBoxItem comboBoxItem21 = new ComboBoxItem();
                                // Item names use the one-based position in the whole device array,
                                // so skipped devices leave gaps: if device 0 is skipped and device
                                // 1 is kept, its items are named DFC2.
                                comboBoxItem20.Name = "DFC" + (i + 1).ToString();
                                comboBoxItem21.Name = "DFC" + (i + 1).ToString();
                                comboBoxItem20.Content = this.directShowDevices[i].Name;
                                comboBoxItem21.Content = this.directShowDevices[i].Name;
                                this.PlaybackDevice.Items.Add(comboBoxItem20);
                                this.MonitorDevice.Items.Add(comboBoxItem21);
                                if (this.mainWindow.yp.Playback.Equals(comboBoxItem20.Content.ToString()))
                                {
                                    comboBoxItem20.IsSelected = true;
                                }
                                if (this.mainWindow.yp.Monitor.Equals(comboBoxItem21.Content.ToString()))
                                {
                                    comboBoxItem21.IsSelected = true;
                                }
                            }
                        }
                        i++;
                    }
                }
            }
            else
            {
                // Any other entry is an installed ASIO driver name. The player's callback is
                // removed through RemovePlayerAudioCallback, and the UI thread waits 200 ms before
                // the driver is touched.
                RemovePlayerAudioCallback.Run(this.mainWindow.wz);
                Thread.Sleep(200);
                this.LatencySlider.IsEnabled = false;
                // An already open driver with the same name is reused instead of being stopped and
                // reopened, which also leaves wz.Asiodriver unchanged.
                if (this.mainWindow.wz.Asiodriver != null && selectedDriver.Content.ToString().Equals(this.mainWindow.wz.Asiodriver.DriverName))
                {
                    this.asioDriver = this.mainWindow.wz.Asiodriver;
                }
                else
                {
                    // Otherwise the current driver is stopped and the installed list is searched
                    // by exact name. The first match is selected, given buffers via
                    // CreateBuffers(false) and stored in wz.Asiodriver, so a later selection of
                    // the same name reuses it.
                    StopAsioDriver.Run(this.mainWindow.wz);
                    int i = 0;
                    while (i < AsioDriver.InstalledDrivers.Count())
                    {
                        if (AsioDriver.InstalledDrivers[i].Name.Equals(selectedDriver.Content.ToString()))
                        {
                            this.asioDriver = AsioDriver.SelectDriver(AsioDriver.InstalledDrivers[i]);
                            this.asioDriver.CreateBuffers(false);
                            this.mainWindow.wz.Asiodriver = this.asioDriver;
                            break;
                        }
                        i++;
                    }
                }
                // Every input channel becomes an entry in all five input lists, as five separate
                // items per channel, and each item is matched against its own stored value.
                if (this.asioDriver.InputChannels != null)
                {
                    int j = 0;
                    while (j < this.asioDriver.InputChannels.Count<Channel>())
                    {
                        ComboBoxItem comboBoxItem11 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem12 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem13 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem14 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem15 = new ComboBoxItem();
                        comboBoxItem11.Content = this.asioDriver.InputChannels[j].Name;
                        comboBoxItem12.Content = this.asioDriver.InputChannels[j].Name;
                        comboBoxItem13.Content = this.asioDriver.InputChannels[j].Name;
                        comboBoxItem14.Content = this.asioDriver.InputChannels[j].Name;
                        comboBoxItem15.Content = this.asioDriver.InputChannels[j].Name;
                        this.Mic1Device.Items.Add(comboBoxItem11);
                        if (this.mainWindow.yp.Mic1.Equals(comboBoxItem11.Content.ToString()))
                        {
                            comboBoxItem11.IsSelected = true;
                        }
                        this.Mic2Device.Items.Add(comboBoxItem12);
                        if (this.mainWindow.yp.Mic2.Equals(comboBoxItem12.Content.ToString()))
                        {
                            comboBoxItem12.IsSelected = true;
                        }
                        this.Mic3Device.Items.Add(comboBoxItem13);
                        if (this.mainWindow.yp.Mic3.Equals(comboBoxItem13.Content.ToString()))
                        {
                            comboBoxItem13.IsSelected = true;
                        }
                        this.Mic4Device.Items.Add(comboBoxItem14);
                        if (this.mainWindow.yp.Mic4.Equals(comboBoxItem14.Content.ToString()))
                        {
                            comboBoxItem14.IsSelected = true;
                        }
                        this.LineInDevice.Items.Add(comboBoxItem15);
                        if (this.mainWindow.yp.LineIn.Equals(comboBoxItem15.Content.ToString()))
                        {
                            comboBoxItem15.IsSelected = true;
                        }
                        j++;
                    }
                }
                // Output channels fill Playback and Monitor the same way, with one item per list
                // for each channel.
                if (this.asioDriver.OutputChannels != null)
                {
                    int k = 0;
                    while (k < this.asioDriver.OutputChannels.Count<Channel>())
                    {
                        ComboBoxItem comboBoxItem16 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem17 = new ComboBoxItem();
                        comboBoxItem16.Content = this.asioDriver.OutputChannels[k].Name;
                        comboBoxItem17.Content = this.asioDriver.OutputChannels[k].Name;
                        this.PlaybackDevice.Items.Add(comboBoxItem16);
                        this.MonitorDevice.Items.Add(comboBoxItem17);
                        if (this.mainWindow.yp.Playback.Equals(comboBoxItem16.Content.ToString()))
                        {
                            comboBoxItem16.IsSelected = true;
                        }
                        if (this.mainWindow.yp.Monitor.Equals(comboBoxItem17.Content.ToString()))
                        {
                            comboBoxItem17.IsSelected = true;
                        }
                        k++;
                    }
                }
                // For a specific driver the slider ends enabled and the mode buttons disabled;
                // when Window_Loaded restores a stored driver, it disables the slider again
                // afterwards.
                this.LatencySlider.IsEnabled = true;
                this.radioButtonExclusive.IsEnabled = false;
                this.radioButtonShared.IsEnabled = false;
            }
        }
        /// <summary>
        /// Updates yp.Latency and its label only after the window has loaded, so value changes
        /// raised while the slider is being set up don't overwrite the stored latency. The cast
        /// truncates, so 12.7 becomes 12.
        /// </summary>
        private void Latency_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (base.IsLoaded)
            {
                this.mainWindow.yp.Latency = (int)e.NewValue;
                this.LatencyLabel.Content = this.mainWindow.yp.Latency;
            }
        }
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.DragMove();
        }
        /// <summary>
        /// Copies the stored latency into the slider when it loads; when mainWindow is null, the
        /// slider keeps its current value.
        /// </summary>
        private void Latency_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.mainWindow != null)
            {
                this.LatencySlider.Value = this.mainWindow.yp.Latency;
            }
            this.LatencySlider.UpdateLayout();
        }
        /// <summary>
        /// The mode stored is the button's own content text, which Window_Loaded and
        /// AsioDrivers_SelectionChanged compare with "exclusiv". The other button is unchecked
        /// explicitly so that only one of the pair stays checked.
        /// </summary>
        private void radioButtonExclusive_Checked(object sender, RoutedEventArgs e)
        {
            this.LatencySlider.IsEnabled = true;
            this.mainWindow.yp.PlayBackMode = this.radioButtonExclusive.Content.ToString();
            this.radioButtonShared.IsChecked = false;
        }
        /// <summary>
        /// Shared mode disables latency adjustment and stores the shared button's content as the
        /// mode.
        /// </summary>
        private void radioButtonShared_Checked(object sender, RoutedEventArgs e)
        {
            this.LatencySlider.IsEnabled = false;
            this.mainWindow.yp.PlayBackMode = this.radioButtonShared.Content.ToString();
            this.radioButtonExclusive.IsChecked = false;
        }
        /// <summary>
        /// Only acts once a specific ASIO driver has been chosen in this window, since nothing else
        /// sets asioDriver.
        /// </summary>
        private void Config_Click(object sender, RoutedEventArgs e)
        {
            if (this.asioDriver != null)
            {
                this.asioDriver.ShowControlPanel();
            }
        }
        /// <summary>
        /// Each bit-depth and sample-rate handler writes its value into yp at once and unchecks its
        /// partner, so only one button of each pair is set.
        /// </summary>
        private void bd16bit_Checked(object sender, RoutedEventArgs e)
        {
            this.mainWindow.yp.BitDeep = 16;
            this.bd24bit.IsChecked = false;
        }
        private void bd24bit_Checked(object sender, RoutedEventArgs e)
        {
            this.mainWindow.yp.BitDeep = 24;
            this.bd16bit.IsChecked = false;
        }
        private void sr48_Checked(object sender, RoutedEventArgs e)
        {
            this.mainWindow.yp.SampleRate = 48000;
            this.sr96.IsChecked = false;
        }
        private void sr96_Checked(object sender, RoutedEventArgs e)
        {
            this.mainWindow.yp.SampleRate = 96000;
            this.sr48.IsChecked = false;
        }
        /// <summary>
        /// Releases the DirectShow devices and each endpoint's AudioClient, then drops the
        /// references. The endpoint collections are checked for null because Cancel_Click clears
        /// them before closing.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            for (int i = 0; i < this.directShowDevices.Count<DsDevice>(); i++)
            {
                this.directShowDevices[i].Dispose();
                this.directShowDevices[i] = null;
            }
            if (this.captureDevices != null)
            {
                for (int j = 0; j < this.captureDevices.Count; j++)
                {
                    this.captureDevices[j].AudioClient.Dispose();
                }
            }
            if (this.renderDevices != null)
            {
                for (int k = 0; k < this.renderDevices.Count; k++)
                {
                    this.renderDevices[k].AudioClient.Dispose();
                }
            }
            this.directShowDevices = null;
            this.captureDevices = null;
            this.renderDevices = null;
            this.deviceEnumerator = null;
        }
        /// <summary>
        /// The mixer flag is written into yp immediately, and only OK_Click saves it.
        /// </summary>
        private void EnableMx_Unchecked(object sender, RoutedEventArgs e)
        {
            this.mainWindow.yp.EnableMixer = false;
        }
        private void EnableMx_Checked(object sender, RoutedEventArgs e)
        {
            this.mainWindow.yp.EnableMixer = true;
        }
    }
}
