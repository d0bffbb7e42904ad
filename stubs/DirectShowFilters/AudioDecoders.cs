// Stand-ins for the third-party/system DirectShow audio decoders the player creates by coclass: the Media
// Foundation, ACM and DMO wrapper filters (CMFWrapper, CACMWrapper, CDMOWrapper), ffdshow audio (FFDShow,
// FFAudio.AudioDecoder), the MediaPortal AC3 filter, LAV Audio (LAudioFilterAsClass, LAVAudio.LAVAudio) and
// AC3Filter (Ac3Filter.Ac3DshowDecoder). Each is a managed filter with the pins of AudioDecoderPins; none decodes.
namespace MelveDex.EVRPlayer
{
    using System.Collections.Generic;
    using DirectShowLib;

    // What every decoder stand-in is: a managed filter with the pins of AudioDecoderPins.
    public abstract class AudioDecoderFilter : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        protected AudioDecoderFilter()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class CMFWrapper : AudioDecoderFilter
    {
    }

    public class CACMWrapper : AudioDecoderFilter
    {
    }

    public class CDMOWrapper : AudioDecoderFilter
    {
    }

    public class FFDShow : AudioDecoderFilter
    {
    }

    public class MediaPortalAC3Filter : AudioDecoderFilter
    {
    }

    public class LAudioFilterAsClass : AudioDecoderFilter
    {
    }
}

namespace Ac3Filter
{
    using MelveDex.EVRPlayer;

    public class Ac3DshowDecoder : AudioDecoderFilter
    {
    }
}

namespace FFAudio
{
    using MelveDex.EVRPlayer;

    public class AudioDecoder : AudioDecoderFilter
    {
    }
}

namespace LAVAudio
{
    using MelveDex.EVRPlayer;

    public class LAVAudio : AudioDecoderFilter
    {
    }
}
