namespace MelveDex.EVRPlayer
{
    internal static class Converter
    {
        /// <summary>
        /// A second surface for another window (the second screen): a player element that shows the picture of the
        /// player the main window holds as an object, as it changes (one element cannot sit in two windows)
        /// </summary>
        internal static VIPplayer DColor2EVRPlayer(object player)
        {
            VIPplayer surface = new VIPplayer();
            surface.SetBinding(System.Windows.Controls.Image.SourceProperty, new System.Windows.Data.Binding("Source") { Source = player });
            surface.SetBinding(System.Windows.Controls.Image.StretchProperty, new System.Windows.Data.Binding("Stretch") { Source = player });
            return surface;
        }
    }
}
