// Stand-ins for the third-party/system DirectShow audio decoders the player creates by coclass: the Media
// Foundation, ACM and DMO wrapper filters (CMFWrapper, CACMWrapper, CDMOWrapper), ffdshow audio (FFDShow,
// FFAudio.AudioDecoder), the MediaPortal AC3 filter, LAV Audio (LAudioFilterAsClass, LAVAudio.LAVAudio) and
// AC3Filter (Ac3Filter.Ac3DshowDecoder). Each is a managed filter with the pins of AudioDecoderPins; none decodes.
namespace MelveDex.EVRPlayer
{
    using System.Collections.Generic;
    using DirectShowLib;

    public class CMFWrapper : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public CMFWrapper()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class CACMWrapper : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public CACMWrapper()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class CDMOWrapper : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public CDMOWrapper()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class FFDShow : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public FFDShow()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class MediaPortalAC3Filter : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public MediaPortalAC3Filter()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class LAudioFilterAsClass : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public LAudioFilterAsClass()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }
}

namespace Ac3Filter
{
    using System.Collections.Generic;
    using DirectShowLib;
    using MelveDex.EVRPlayer;

    public class Ac3DshowDecoder : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public Ac3DshowDecoder()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }
}

namespace FFAudio
{
    using System.Collections.Generic;
    using DirectShowLib;
    using MelveDex.EVRPlayer;

    public class AudioDecoder : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public AudioDecoder()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }
}

namespace LAVAudio
{
    using System.Collections.Generic;
    using DirectShowLib;
    using MelveDex.EVRPlayer;

    public class LAVAudio : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins;

        public LAVAudio()
        {
            pins = AudioDecoderPins.Create(this);
        }

        List<Pin> IPinHolder.Pins => pins;
    }
}
