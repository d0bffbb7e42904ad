/*
 * Declares blittable layouts for AVI RIFF header and index records, COM activation flags, and COM
 * interfaces the runtime marshals to unmanaged code. Every struct uses Pack = 1, so fields sit
 * back to back with no alignment padding, and their byte sizes must match the on-disk or native
 * records exactly.
 */
namespace Seltator.Interop
{
    /// <summary>
    /// Fourteen 4-byte fields give a fixed 56-byte record, the size of the AVI main header chunk
    /// body, so adding or reordering fields breaks any read or write of that chunk.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct MainAviHeader
    {
        public int MicroSecPerFrame;

        public int MaxBytesPerSec;

        public int PaddingGranularity;

        public int Flags;

        public int TotalFrames;

        public int InitialFrames;

        public int Streams;

        public int SuggestedBufferSize;

        public int Width;

        public int Height;

        public int Reserved0;

        public int Reserved1;

        public int Reserved2;

        public int Reserved3;
    }

    internal enum StateCode
    {
        State0,
        State1,
        State2,
        State3
    }

    /// <summary>
    /// Marshals as a 4-byte Count followed by 244 inline ints, 980 bytes in total. Count is a plain
    /// field that the marshaler does not tie to the length of Values.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct IntTable
    {
        public int Count;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 244)]
        public int[] Values;
    }

    /// <summary>
    /// Four 16-bit edges make an 8-byte rectangle, which is the form the AVI stream header stores
    /// its frame rectangle in.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct ShortRect
    {
        public short Left;

        public short Top;

        public short Right;

        public short Bottom;
    }

    /// <summary>
    /// Bit flags for COM activation contexts. The composites are ORs of the single bits, for
    /// example All = 1 | 2 | 4 | 16 = 23.
    /// </summary>
    [System.Flags]
    internal enum ClassContext
    {
        InprocServer = 1,
        InprocHandler = 2,
        LocalServer = 4,
        InprocServer16 = 8,
        RemoteServer = 16,
        InprocHandler16 = 32,
        NoCodeDownload = 1024,
        NoCustomMarshal = 4096,
        EnableCodeDownload = 8192,
        NoFailureLog = 16384,
        DisableAaa = 32768,
        EnableAaa = 65536,
        FromDefaultContext = 131072,
        Activate32BitServer = 262144,
        Activate64BitServer = 524288,
        EnableCloaking = 1048576,
        /// <summary>
        /// int.MinValue, the sign bit, is the only way to express bit 31 in an int-backed enum.
        /// </summary>
        PsDll = -2147483648,
        Inproc = InprocServer | InprocHandler,
        Server = InprocServer | LocalServer | RemoteServer,
        All = Server | InprocHandler
    }

    /// <summary>
    /// Adds to 56 bytes: 12 for the three leading ints, 4 for the two shorts, 32 for eight ints and
    /// 8 for the ShortRect. Type and Handler hold four-character codes packed into an int.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct AviStreamHeader
    {
        public int Type;

        public int Handler;

        public int Flags;

        public short Priority;

        public short Language;

        public int InitialFrames;

        public int Scale;

        public int Rate;

        public int Start;

        public int Length;

        public int SuggestedBufferSize;

        public int Quality;

        public int SampleSize;

        public ShortRect Frame;
    }

    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("00000001-0000-0000-C000-000000000046"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal interface IClassFactory
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of converting a failure into an
        /// exception, so callers must check for negative results themselves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int CreateInstance([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object outer, ref System.Guid interfaceId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out object instance);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int LockServer([System.Runtime.InteropServices.In] bool lockServer);
    }

    internal interface IByteTransform
    {
        byte[] GetBytes();

        void SetBytes(System.Collections.Generic.IEnumerable<byte> data);

        byte[] FromString(string text);

        byte[] Transform(byte[] data);

        byte[] Generate(int count);
    }

    /// <summary>
    /// HRESULT failure codes are negative because the severity bit is set when the 32-bit value is
    /// read as a signed int.
    /// </summary>
    internal enum AudioClientError
    {
        NotInitialized = -2004287487,
        UnsupportedFormat = -2004287480,
        DeviceInUse = -2004287478
    }

    /// <summary>
    /// Each entry is 16 bytes, so an index block of n entries spans 16 * n bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct IndexEntry
    {
        public int ChunkId;

        public int Flags;

        public int Offset;

        public int Length;
    }

    [System.Runtime.InteropServices.Guid("B92D8991-6C42-4e51-B942-E61CB8696FCB"), System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal interface IPresenterCallback
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int PresentSurfaceCB(System.IntPtr pSurface);
    }

    /// <summary>
    /// Two shorts followed by an int give an 8-byte record.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct ChunkTag
    {
        public short Low;

        public short High;

        public int Value;
    }

    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("9019EA9C-F1B4-44b5-ADD5-D25704313E48"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal interface IPresenterSettings
    {
        /// <summary>
        /// PreserveSig makes registration failures come back as a returned int, not as a thrown
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int RegisterCallback(IPresenterCallback callback);
    }
}
