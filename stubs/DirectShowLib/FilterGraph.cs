// Stand-in for DirectShow's Filter Graph Manager and Capture Graph Builder (coclasses FilterGraph and
// CaptureGraphBuilder2 of DirectShowLib). The graph keeps its filters and pin connections, negotiates media
// types between the pins and runs a clock for the position (at the rate set). No media is decoded or rendered:
// the duration is the length of the file a reader holds (read by TagLib from its headers), and EC_COMPLETE is
// queued, and posted to the notify window, when the clock passes the stop position.
namespace DirectShowLib
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;

    public class FilterGraph : IFilterGraph2, IMediaControl, IMediaEventEx, IMediaSeeking, IBasicAudio, IVideoFrameStep
    {
        internal const int E_POINTER = unchecked((int)0x80004003);
        internal const int E_ABORT = unchecked((int)0x80004004);
        internal const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
        internal const int VFW_E_NO_ACCEPTABLE_TYPES = unchecked((int)0x80040207);
        internal const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
        internal const int VFW_E_CANNOT_CONNECT = unchecked((int)0x80040217);
        internal const int VFW_E_NOT_IN_GRAPH = unchecked((int)0x8004025F);
        internal const int VFW_E_DUPLICATE_NAME = unchecked((int)0x8004020F);
        internal const int VFW_E_FRAME_STEP_UNSUPPORTED = unchecked((int)0x8004028E);
        internal const int VFW_S_DUPLICATE_NAME = 0x0004022D;

        internal readonly List<KeyValuePair<IBaseFilter, string>> Filters = new List<KeyValuePair<IBaseFilter, string>>();
        private readonly Queue<EventCode> events = new Queue<EventCode>();
        private readonly Stopwatch clock = new Stopwatch();
        private readonly Timer completion;
        private FilterState state = FilterState.Stopped;
        private long start;
        private long stop;
        private double rate = 1.0;
        private bool completed;
        internal IntPtr NotifyWindow;
        internal int NotifyMessage;
        internal IntPtr NotifyInstance;

        public FilterGraph()
        {
            completion = new Timer(timer => CheckComplete());
        }

        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            if (pFilter == null)
            {
                return E_POINTER;
            }
            if (IndexOf(pFilter) >= 0)
            {
                return E_INVALIDARG;
            }
            string name = string.IsNullOrEmpty(pName) ? pFilter.GetType().Name : pName;
            int hr = 0;
            if (Filters.Exists(f => f.Value == name))
            {
                name = name + " " + (Filters.Count + 1);
                hr = VFW_S_DUPLICATE_NAME;
            }
            Filters.Add(new KeyValuePair<IBaseFilter, string>(pFilter, name));
            return hr;
        }

        public int RemoveFilter(IBaseFilter pFilter)
        {
            int index = IndexOf(pFilter);
            if (index < 0)
            {
                return VFW_E_NOT_IN_GRAPH;
            }
            foreach (Pin pin in Pin.Of(pFilter))
            {
                Disconnect(pin);
            }
            Filters.RemoveAt(index);
            return 0;
        }

        public int Connect(IPin ppinOut, IPin ppinIn)
        {
            int hr = ConnectDirect(ppinOut, ppinIn, null);
            return hr == VFW_E_NO_ACCEPTABLE_TYPES ? VFW_E_CANNOT_CONNECT : hr;
        }

        public int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt)
        {
            Pin output = ppinOut as Pin;
            Pin input = ppinIn as Pin;
            if (output == null || input == null)
            {
                return E_POINTER;
            }
            if (output.Direction != PinDirection.Output || input.Direction != PinDirection.Input)
            {
                return E_INVALIDARG;
            }
            if (IndexOf(output.Filter) < 0 || IndexOf(input.Filter) < 0)
            {
                return VFW_E_NOT_IN_GRAPH;
            }
            if (output.ConnectedTo != null || input.ConnectedTo != null)
            {
                return VFW_E_ALREADY_CONNECTED;
            }
            List<AMMediaType> candidates = pmt != null ? new List<AMMediaType> { pmt } : output.Types;
            foreach (AMMediaType type in candidates)
            {
                if (input.Accepts(type))
                {
                    output.Link(input, type);
                    input.Link(output, type);
                    return 0;
                }
            }
            return VFW_E_NO_ACCEPTABLE_TYPES;
        }

        public int Abort()
        {
            return 0;
        }

        public int Run()
        {
            if (state != FilterState.Running)
            {
                state = FilterState.Running;
                completed = false;
                clock.Start();
            }
            CheckComplete();
            return 0;
        }

        public int Pause()
        {
            state = FilterState.Paused;
            clock.Stop();
            return 0;
        }

        public int Stop()
        {
            state = FilterState.Stopped;
            clock.Stop();
            return 0;
        }

        public int GetState(int msTimeout, out FilterState pfs)
        {
            pfs = state;
            return 0;
        }

        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            lParam1 = IntPtr.Zero;
            lParam2 = IntPtr.Zero;
            lock (events)
            {
                if (events.Count == 0)
                {
                    lEventCode = 0;
                    return E_ABORT;
                }
                lEventCode = events.Dequeue();
                return 0;
            }
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2)
        {
            return 0;
        }

        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData)
        {
            NotifyWindow = hwnd;
            NotifyMessage = lMsg;
            NotifyInstance = lInstanceData;
            return 0;
        }

        public int GetCapabilities(out AMSeekingSeekingCapabilities pCapabilities)
        {
            pCapabilities = AMSeekingSeekingCapabilities.CanSeekAbsolute;
            return 0;
        }

        public int GetDuration(out long pDuration)
        {
            pDuration = Duration();
            return 0;
        }

        // The stop position is the duration until one is set.
        public int GetStopPosition(out long pStop)
        {
            pStop = stop > 0 ? stop : Duration();
            return 0;
        }

        public int GetCurrentPosition(out long pCurrent)
        {
            pCurrent = CurrentPosition();
            return 0;
        }

        public int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags)
        {
            if ((dwCurrentFlags & AMSeekingSeekingFlags.AbsolutePositioning) != 0)
            {
                if (pCurrent == null)
                {
                    return E_POINTER;
                }
                start = pCurrent.Value;
                clock.Reset();
                if (state == FilterState.Running)
                {
                    clock.Start();
                }
                completed = false;
            }
            if ((dwStopFlags & AMSeekingSeekingFlags.AbsolutePositioning) != 0)
            {
                if (pStop == null)
                {
                    return E_POINTER;
                }
                stop = pStop.Value;
                completed = false;
            }
            CheckComplete();
            return 0;
        }

        public int SetRate(double dRate)
        {
            if (dRate <= 0)
            {
                return E_INVALIDARG;
            }
            start = CurrentPosition();
            clock.Reset();
            if (state == FilterState.Running)
            {
                clock.Start();
            }
            rate = dRate;
            CheckComplete();
            return 0;
        }

        // Frame stepping needs a video renderer that steps: there is none in this graph.
        public int Step(int dwFrames, object pStepObject)
        {
            return VFW_E_FRAME_STEP_UNSUPPORTED;
        }

        internal int IndexOf(IBaseFilter filter)
        {
            return Filters.FindIndex(f => ReferenceEquals(f.Key, filter));
        }

        private static void Disconnect(Pin pin)
        {
            Pin other = pin.ConnectedTo;
            if (other != null)
            {
                pin.Unlink();
                other.Unlink();
            }
        }

        private long CurrentPosition()
        {
            return start + (long)(clock.Elapsed.Ticks * rate);
        }

        // The length of the file a reader of the graph holds, in 100 ns units (0 while none holds a file TagLib reads).
        private long Duration()
        {
            foreach (KeyValuePair<IBaseFilter, string> filter in Filters)
            {
                string file = filter.Key is AsyncReader ? ((AsyncReader)filter.Key).FileName : filter.Key is URLReader ? ((URLReader)filter.Key).FileName : null;
                if (file != null && File.Exists(file))
                {
                    try
                    {
                        using (TagLib.File tags = TagLib.File.Create(file))
                        {
                            return tags.Properties.Duration.Ticks;
                        }
                    }
                    catch (Exception e) when (e is TagLib.UnsupportedFormatException || e is TagLib.CorruptFileException || e is IOException)
                    {
                    }
                }
            }
            return 0;
        }

        // Queues EC_COMPLETE once the running clock passes the stop position and posts the notify message (on
        // Windows); until then the timer waits for the time left at the current rate.
        private void CheckComplete()
        {
            lock (events)
            {
                long stopAt;
                GetStopPosition(out stopAt);
                if (completed || state != FilterState.Running || stopAt <= 0)
                {
                    return;
                }
                long left = stopAt - CurrentPosition();
                if (left > 0)
                {
                    completion.Change((long)(left / rate / TimeSpan.TicksPerMillisecond) + 1, Timeout.Infinite);
                    return;
                }
                completed = true;
                events.Enqueue(EventCode.Complete);
                if (NotifyWindow != IntPtr.Zero && OperatingSystem.IsWindows())
                {
                    PostMessage(NotifyWindow, NotifyMessage, IntPtr.Zero, NotifyInstance);
                }
            }
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }

    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private FilterGraph graph;

        public int SetFiltergraph(IFilterGraph2 pfg)
        {
            graph = pfg as FilterGraph;
            return graph != null ? 0 : FilterGraph.E_INVALIDARG;
        }

        // Connects an unconnected output pin of the source that carries the media type (or an unparsed byte
        // stream) to the renderer, through the compressor when one is given.
        public int RenderStream(DsGuid PinCategory, DsGuid MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer)
        {
            if (graph == null || pSource == null || pfRenderer == null)
            {
                return FilterGraph.E_POINTER;
            }
            List<Pin> outputs = pSource is Pin ? new List<Pin> { (Pin)pSource } : Pin.Of(pSource as IBaseFilter);
            foreach (Pin output in outputs)
            {
                if (output.Direction != PinDirection.Output || output.ConnectedTo != null || !Carries(output, MediaType))
                {
                    continue;
                }
                IBaseFilter target = pfCompressor ?? pfRenderer;
                int hr = graph.Connect(output, Pin.Of(target).Find(p => p.Direction == PinDirection.Input && p.ConnectedTo == null));
                if (hr >= 0 && pfCompressor != null)
                {
                    hr = graph.Connect(DsFindPin.ByDirection(pfCompressor, PinDirection.Output, 0), DsFindPin.ByDirection(pfRenderer, PinDirection.Input, 0));
                }
                if (hr >= 0)
                {
                    return hr;
                }
            }
            return FilterGraph.VFW_E_CANNOT_CONNECT;
        }

        private static bool Carries(Pin output, DsGuid type)
        {
            if (type == null)
            {
                return true;
            }
            return output.Types.Exists(t => t.majorType == type.Value || t.majorType == DirectShowLib.MediaType.Stream);
        }
    }
}
