// Part of the stand-ins for third-party DirectShow audio decoders (the decoding itself is not rebuilt):
// the two pins every decoder stand-in has. The input takes a compressed audio stream; once connected the
// output offers the decoded formats, 32-bit float first, then 16-bit PCM, with the channel count and sample
// rate of the input format (stereo 48 kHz when the input type carries no WAVEFORMATEX).
namespace MelveDex.EVRPlayer
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using DirectShowLib;

    internal static class AudioDecoderPins
    {
        internal static List<Pin> Create(IBaseFilter decoder)
        {
            Pin input = new Pin(decoder, PinDirection.Input, "In");
            Pin output = new Pin(decoder, PinDirection.Output, "Out");
            input.Accepts = type => type.majorType == MediaType.Audio && type.subType != MediaSubType.PCM && type.subType != MediaSubType.IEEE_FLOAT;
            input.Connected = () =>
            {
                short channels = 2;
                int rate = 48000;
                AMMediaType type = input.MediaType;
                if (type.formatType == FormatType.WaveEx && type.formatPtr != System.IntPtr.Zero && type.formatSize >= 16)
                {
                    channels = Marshal.ReadInt16(type.formatPtr, 2);
                    rate = Marshal.ReadInt32(type.formatPtr, 4);
                }
                output.Offer(AMMediaType.Audio(MediaSubType.IEEE_FLOAT, 32, channels, rate), AMMediaType.Audio(MediaSubType.PCM, 16, channels, rate));
            };
            input.Disconnected = () => output.Offer();
            return new List<Pin> { input, output };
        }
    }
}
