// Stand-in for HidLibrary's HidReport (merged into the obfuscated build as A.VB): the status of
// one read and the bytes of the input report, the report id first.
namespace A;

internal sealed class VB
{
    internal enum ReadStatus
    {
        Success,
        NotConnected,
        ReadError
    }

    internal VB(ReadStatus status, byte[] data)
    {
        Status = status;
        Data = data;
    }

    internal ReadStatus Status { get; }

    internal byte[] Data { get; }
}
