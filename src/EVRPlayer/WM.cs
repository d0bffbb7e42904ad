namespace MelveDex.EVRPlayer
{
    internal static class WM
    {
        public const int GRAPHNOTIFY = 0x8000 + 1; // WM_APP + 1: the graph's event notification
    }
}
