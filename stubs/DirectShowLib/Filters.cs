// Stand-in for the DirectShow filters DirectShowLib names as coclasses: SampleGrabber, AsyncReader, URLReader,
// MPEG1Splitter, MPEG2Demultiplexer, NullRenderer, VideoMixingRenderer9. Each is a managed filter with pins;
// the readers check and keep the file, the splitter finds the streams of an MPEG file, the demultiplexer makes
// the output pins it is asked for, the grabber keeps its settings and reports its connected media type.
namespace DirectShowLib
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class SampleGrabber : IBaseFilter, ISampleGrabber, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();
        private readonly Pin input;
        private readonly Pin output;
        private AMMediaType wanted;
        internal bool OneShot;
        internal bool BufferSamples;
        internal ISampleGrabberCB Callback;
        internal int CallbackMethod;

        public SampleGrabber()
        {
            input = new Pin(this, PinDirection.Input, "In");
            output = new Pin(this, PinDirection.Output, "Out");
            input.Accepts = Matches;
            input.Connected = () => output.Offer(input.MediaType.Copy());
            input.Disconnected = () => output.Offer();
            pins.Add(input);
            pins.Add(output);
        }

        List<Pin> IPinHolder.Pins => pins;

        public int SetOneShot(bool OneShot)
        {
            this.OneShot = OneShot;
            return 0;
        }

        public int SetMediaType(AMMediaType pmt)
        {
            if (pmt == null)
            {
                wanted = null;
                return 0;
            }
            wanted = new AMMediaType();
            wanted.majorType = pmt.majorType;
            wanted.subType = pmt.subType;
            wanted.formatType = pmt.formatType;
            return 0;
        }

        public int GetConnectedMediaType(AMMediaType pmt)
        {
            if (input.MediaType == null)
            {
                return FilterGraph.VFW_E_NOT_CONNECTED;
            }
            pmt.CopyFrom(input.MediaType);
            return 0;
        }

        public int SetBufferSamples(bool BufferThem)
        {
            BufferSamples = BufferThem;
            return 0;
        }

        public int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback)
        {
            if (WhichMethodToCallback != 0 && WhichMethodToCallback != 1)
            {
                return FilterGraph.E_INVALIDARG;
            }
            Callback = pCallback;
            CallbackMethod = WhichMethodToCallback;
            return 0;
        }

        private bool Matches(AMMediaType type)
        {
            return wanted == null
                || ((wanted.majorType == Guid.Empty || wanted.majorType == type.majorType)
                    && (wanted.subType == Guid.Empty || wanted.subType == type.subType)
                    && (wanted.formatType == Guid.Empty || wanted.formatType == type.formatType));
        }
    }

    public class AsyncReader : IBaseFilter, IFileSourceFilter, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();
        internal string FileName;

        List<Pin> IPinHolder.Pins => pins;

        public int Load(string pszFileName, AMMediaType pmt)
        {
            if (FileName != null)
            {
                return FilterGraph.E_UNEXPECTED;
            }
            if (!File.Exists(pszFileName))
            {
                return unchecked((int)0x80070002);
            }
            FileName = pszFileName;
            pins.Add(Reader.Output(this, pmt));
            return 0;
        }
    }

    public class URLReader : IBaseFilter, IFileSourceFilter, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();
        internal string FileName;

        List<Pin> IPinHolder.Pins => pins;

        public int Load(string pszFileName, AMMediaType pmt)
        {
            Uri uri;
            if (FileName != null)
            {
                return FilterGraph.E_UNEXPECTED;
            }
            if (!Uri.TryCreate(pszFileName, UriKind.Absolute, out uri))
            {
                return FilterGraph.E_INVALIDARG;
            }
            if (uri.IsFile && !File.Exists(uri.LocalPath))
            {
                return unchecked((int)0x80070002);
            }
            FileName = uri.IsFile ? uri.LocalPath : pszFileName;
            pins.Add(Reader.Output(this, pmt));
            return 0;
        }
    }

    internal static class Reader
    {
        // The output pin of a file reader: an unparsed byte stream, of the subtype the caller named.
        internal static Pin Output(IBaseFilter reader, AMMediaType pmt)
        {
            Pin pin = new Pin(reader, PinDirection.Output, "Output");
            AMMediaType type = pmt != null ? pmt.Copy() : new AMMediaType();
            type.majorType = MediaType.Stream;
            pin.Types.Add(type);
            return pin;
        }

        // The file behind the reader a pin is connected to (null when it is not a file reader).
        internal static string FileOf(Pin input)
        {
            IBaseFilter source = input.ConnectedTo != null ? input.ConnectedTo.Filter : null;
            if (source is AsyncReader)
            {
                return ((AsyncReader)source).FileName;
            }
            if (source is URLReader)
            {
                return ((URLReader)source).FileName;
            }
            return null;
        }
    }

    // Finds the elementary streams of an MPEG program/system stream by their start codes
    // (0xC0-0xDF MPEG audio, 0xBD private stream 1 = AC-3, 0xE0-0xEF video) in the first megabyte.
    internal static class MpegStreams
    {
        internal static List<int> Find(string file)
        {
            List<int> ids = new List<int>();
            if (file == null || !File.Exists(file))
            {
                return ids;
            }
            byte[] data = new byte[1 << 20];
            int length;
            using (FileStream stream = File.OpenRead(file))
            {
                length = stream.Read(data, 0, data.Length);
            }
            for (int i = 0; i + 3 < length; i++)
            {
                if (data[i] == 0 && data[i + 1] == 0 && data[i + 2] == 1)
                {
                    int id = data[i + 3];
                    if ((id == 0xBD || (id >= 0xC0 && id <= 0xEF)) && !ids.Contains(id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids;
        }

        // The type an output pin offers for a stream id.
        internal static AMMediaType TypeOf(int id)
        {
            AMMediaType type = new AMMediaType();
            type.majorType = id >= 0xE0 ? MediaType.Video : MediaType.Audio;
            type.subType = id == 0xBD ? MediaSubType.DOLBY_AC3 : id >= 0xE0 ? Guid.Empty : MediaSubType.MPEG1Audio;
            return type;
        }
    }

    public class MPEG1Splitter : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();

        public MPEG1Splitter()
        {
            Pin input = new Pin(this, PinDirection.Input, "Input");
            input.Accepts = type => type.majorType == MediaType.Stream;
            input.Connected = () =>
            {
                List<int> ids = MpegStreams.Find(Reader.FileOf(input));
                ids = ids.FindAll(id => id < 0xE0).Concat(ids.FindAll(id => id >= 0xE0)).ToList();
                foreach (int id in ids)
                {
                    string kind = id >= 0xE0 ? "Video" : "Audio";
                    int same = pins.FindAll(p => p.Id.StartsWith(kind)).Count;
                    Pin output = new Pin(this, PinDirection.Output, same == 0 ? kind : kind + " " + (same + 1));
                    output.Types.Add(MpegStreams.TypeOf(id));
                    pins.Add(output);
                }
            };
            input.Disconnected = () => pins.RemoveAll(p => p.Direction == PinDirection.Output);
            pins.Add(input);
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class MPEG2Demultiplexer : IBaseFilter, IMpeg2Demultiplexer, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();

        public MPEG2Demultiplexer()
        {
            Pin input = new Pin(this, PinDirection.Input, "MPEG-2 Stream");
            input.Accepts = type => type.majorType == MediaType.Stream;
            pins.Add(input);
        }

        List<Pin> IPinHolder.Pins => pins;

        public int CreateOutputPin(AMMediaType pMediaType, string pszPinName, out IPin ppIPin)
        {
            ppIPin = null;
            if (pMediaType == null || string.IsNullOrEmpty(pszPinName))
            {
                return FilterGraph.E_POINTER;
            }
            if (pins.Exists(p => p.Id == pszPinName))
            {
                return FilterGraph.VFW_E_DUPLICATE_NAME;
            }
            StreamIdPin pin = new StreamIdPin(this, pszPinName);
            pin.Types.Add(pMediaType.Copy());
            pins.Add(pin);
            ppIPin = pin;
            return 0;
        }
    }

    public class NullRenderer : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();

        public NullRenderer()
        {
            pins.Add(new Pin(this, PinDirection.Input, "In"));
        }

        List<Pin> IPinHolder.Pins => pins;
    }

    public class VideoMixingRenderer9 : IBaseFilter, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();

        public VideoMixingRenderer9()
        {
            Pin input = new Pin(this, PinDirection.Input, "VMR Input0");
            input.Accepts = type => type.majorType == MediaType.Video;
            pins.Add(input);
        }

        List<Pin> IPinHolder.Pins => pins;
    }
}
