namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// HRESULT values the graph code compares with
    /// </summary>
    internal static class Error
    {
        public const int S_OK = 0;
        public const int ERROR_SUCCESS = 0;
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        public const int E_INVALIDARG = unchecked((int)0x80070057);

        public static bool Succeeded(int hr)
        {
            return hr >= 0;
        }
    }
}
