namespace MelveDex
{
    using System.Management;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using MelveDex.EVRPlayer;
    using UIControls;
    using System.Windows.Media.Effects;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.Drawing.Imaging;
    using System.Printing;
    using System.Drawing.Printing;
    using Microsoft.Win32;
    using System.Windows.Shell;
    using Jacobi.Vst.Core;
    using Jacobi.Vst.Interop.Host;
    using Jacobi.Vst.Core.Host;
    using System.Diagnostics.Eventing.Reader;
    using System.Net.Sockets;
    using DirectShowLib;

    internal sealed partial class MainWindow : Window
    {
    }
}
