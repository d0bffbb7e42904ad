namespace MelveDex.EVRPlayer
{
    internal static class FilterClsid
    {
        public const string CLSID_MPEG_ASYNC = "E436EBB5-524F-11CE-9F53-0020AF0BA770"; // File Source (Async.)
    }
}
