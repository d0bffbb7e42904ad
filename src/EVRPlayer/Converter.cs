namespace MelveDex.EVRPlayer
{
    internal static class Converter
    {
        /// <summary>
        /// The player a window holds as an object (the main window's camera player)
        /// </summary>
        internal static VIPplayer DColor2EVRPlayer(object player)
        {
            return (VIPplayer)player;
        }
    }
}
