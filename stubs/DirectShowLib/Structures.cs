// Stand-in for DirectShowLib's structures: AMMediaType (format block in unmanaged memory, as in DirectShow),
// WaveFormatExtensible (a class read with Marshal.PtrToStructure), DsLong, DsGuid and the video header types.
namespace DirectShowLib
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        public bool temporalCompression;
        public int sampleSize;
        public Guid formatType;
        public int formatSize;
        public IntPtr formatPtr;

        internal AMMediaType Copy()
        {
            AMMediaType copy = new AMMediaType();
            copy.CopyFrom(this);
            return copy;
        }

        // Copies the fields and gives the copy a format block of its own (the caller frees each one).
        internal void CopyFrom(AMMediaType source)
        {
            majorType = source.majorType;
            subType = source.subType;
            temporalCompression = source.temporalCompression;
            sampleSize = source.sampleSize;
            formatType = source.formatType;
            formatSize = 0;
            formatPtr = IntPtr.Zero;
            if (source.formatPtr != IntPtr.Zero && source.formatSize > 0)
            {
                byte[] block = new byte[source.formatSize];
                Marshal.Copy(source.formatPtr, block, 0, block.Length);
                formatPtr = Marshal.AllocCoTaskMem(block.Length);
                Marshal.Copy(block, 0, formatPtr, block.Length);
                formatSize = block.Length;
            }
        }

        // An uncompressed audio type with a WAVEFORMATEXTENSIBLE block, as decoders offer on their output.
        internal static AMMediaType Audio(Guid subType, short bitsPerSample, short channels, int samplesPerSec)
        {
            WaveFormatExtensible format = new WaveFormatExtensible();
            format.wFormatTag = unchecked((short)0xFFFE);
            format.nChannels = channels;
            format.nSamplesPerSec = samplesPerSec;
            format.nBlockAlign = (short)(channels * bitsPerSample / 8);
            format.nAvgBytesPerSec = samplesPerSec * format.nBlockAlign;
            format.wBitsPerSample = bitsPerSample;
            format.cbSize = 22;
            format.wValidBitsPerSample = bitsPerSample;
            format.dwChannelMask = channels == 1 ? 0x4 : 0x3;
            format.SubFormat = subType;
            AMMediaType type = new AMMediaType();
            type.majorType = MediaType.Audio;
            type.subType = subType;
            type.formatType = FormatType.WaveEx;
            type.sampleSize = format.nBlockAlign;
            type.formatSize = Marshal.SizeOf(typeof(WaveFormatExtensible));
            type.formatPtr = Marshal.AllocCoTaskMem(type.formatSize);
            Marshal.StructureToPtr(format, type.formatPtr, false);
            return type;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class WaveFormatExtensible
    {
        public short wFormatTag;
        public short nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;
        public short wValidBitsPerSample;
        public int dwChannelMask;
        public Guid SubFormat;
    }

    public class DsLong
    {
        internal readonly long Value;

        public DsLong(long Value)
        {
            this.Value = Value;
        }
    }

    public class DsGuid
    {
        internal readonly Guid Value;

        public DsGuid(Guid g)
        {
            Value = g;
        }

        public static implicit operator DsGuid(Guid g)
        {
            return new DsGuid(g);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public class BitmapInfo
    {
    }
}
