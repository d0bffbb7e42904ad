/*
 * Builds, drives and tears down DirectShow filter graphs for media playback, and gets Media
 * Foundation display control from the EVR filter for on-screen video. LoadMPGFile and
 * CreateDSPlayGraph assemble filter chains in the shared _graph. CreateD3DSample binds the
 * renderer's display control to a window. GetTrackInfo fills _audioTracks and chooses
 * CurrentAudioTrack. The DS* members and the volume and balance code then act on _mediaPlayer,
 * _seek, _mediaTackSelector and the two audio renderers, and copy settings to _out when it exists.
 * CloseInterfaces releases everything in one pass and leaves the player Closed, so a graph has to
 * be built again before playback methods are used.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using DirectShowLib;
using MediaFoundation;
using MediaFoundation.Misc;
using MediaFoundation.EVR;
using System.Windows;
using MediaFoundation.ReadWrite;
using System.Windows.Threading;
using System.IO;
using System.Text;
namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// EVR and D3D surface playback and capture
    /// </summary>
    public partial class VIPplayer : Image, IMFAsyncCallback, IDisposable
    {
        #region Methods
        /// <summary>
        /// Stops the session, detaches graph events, removes and releases the filters and every
        /// held COM interface, then resets counters and state to Closed. The session is stopped
        /// before any filter is removed or released.
        /// </summary>
        private void CloseInterfaces()
        {

            // Cleared first so the read queues are built again on the next load.
            _hasReadQueuesCreated = false;

            // Stop the session
            if (_mediaPlayer != null)
            {
                // A player that is already Stopped is not stopped again, and the HRESULT of Stop
                // is not checked.
                if (m_state != PlayerState.Stopped)
                {
                    int hr = _mediaPlayer.Stop();
                }
            }
            // Passing IntPtr.Zero as the window handle detaches the WM.GRAPHNOTIFY target before
            // the graph goes away, so no notification arrives for a graph that is being torn down.
            if (_mediaEventSrc != null)
            {
                // Make sure we don't get any more events.
                int hr = _mediaEventSrc.SetNotifyWindow(IntPtr.Zero, WM.GRAPHNOTIFY, IntPtr.Zero);
                _mediaEventSrc = null;
            }
            if (_graph != null)
            {
                // All filters are removed and the graph is aborted before its own reference is
                // released. _seek, _mediaPlayer and _frameStep are only nulled here and get no
                // separate release.
                RemoveAllFilters(_graph);
                int hr = _graph.Abort();
                hr = SafeRelease(_graph);
                _graph = null;
                _seek = null;
                _mediaPlayer = null;
                _frameStep = null;
                // PreferDecoderInGraph is reset only when a graph existed.
                PreferDecoderInGraph = false;
            }
            if (_graphbuilder != null)
            {
                SafeRelease(_graphbuilder);
                _graphbuilder = null;
            }


            // Release the renderer
            if (_mediaSourceObjEVRSurface != null)
            {
                SafeRelease(_mediaSourceObjEVRSurface);
            }
            // Nulled even when nothing was held, so the field is always null after this point.
            _mediaSourceObjEVRSurface = null;

            if (_multiplexer != null)
            {
                SafeRelease(_multiplexer);
                _multiplexer = null;
            }

            if (_compositor != null)
            {
                SafeRelease(_compositor);
                _compositor = null;
            }

            if (_audioTracks != null)
            {
                _audioTracks.Clear();
            }

            if (_soundRenderer != null)
            {
                SafeRelease(_soundRenderer);
            }
            if (_audiorenderer2 != null)
            {
                SafeRelease(_audiorenderer2);
            }

            if (_AudioSampleGrabber != null)
            {
                SafeRelease(_AudioSampleGrabber);
                _AudioSampleGrabber = null;
            }
            if (_deskptopSampleGrabber != null)
            {
                SafeRelease(_deskptopSampleGrabber);
                _deskptopSampleGrabber = null;
            }
            if (_videorenderer5 != null)
            {
                SafeRelease(_videorenderer5);
                _videorenderer5 = null;
            }
            if (_audioDecoderView != null)
            {
                SafeRelease(_audioDecoderView);
                _audioDecoderView = null;
            }
            if (_deskptopSampleGrabberView != null)
            {
                SafeRelease(_deskptopSampleGrabberView);
                _deskptopSampleGrabberView = null;
            }
            if (_audioSampleGrabberSurfaceView != null)
            {
                SafeRelease(_audioSampleGrabberSurfaceView);
                _audioSampleGrabberSurfaceView = null;
            }
            if (_mediaTackSelector != null)
            {
                SafeRelease(_mediaTackSelector);
                _mediaTackSelector = null;
            }

            // Resets the track count and the seek capabilities, so CanSeeking returns false until
            // they are read again. multiplifactor is taken from the DB getter, which is
            // CurrentAudioLevel divided by NM.
            AudioTrackCount = 0;
            _controlCaps = 0;
            _seek = null;
            multiplifactor = DB;

            SongMaxVolume = 0;
            m_state = PlayerState.Closed;
            // Forces a collection after the explicit releases so that runtime wrappers nothing
            // references any more are reclaimed now and not at some later point.
            GC.Collect();
        }

        /// <summary>
        /// Sets up the EVR filter pFilter. It can install a presenter created from _allocatorCLSID,
        /// fetches IMFVideoDisplayControl through IMFGetService, binds it to the window pUnkBC,
        /// sets the stream count and shows the whole frame at width × height. The control is
        /// returned through ppVideoDisplay.
        /// </summary>
        private void CreateD3DSample(IntPtr pUnkBC, int width, int height, IBaseFilter pFilter, int streamCount, out IMFVideoDisplayControl ppVideoDisplay)
        {
            IMFVideoRenderer pRenderer = null;
            IMFVideoDisplayControl pVideoDisplay = null;



            // With Guid.Empty no presenter is created and the renderer keeps its default one.
            if (_allocatorCLSID != Guid.Empty)
            {
                var type = Type.GetTypeFromCLSID(_allocatorCLSID);
                var pConfig = (IMFVideoPresenter)Activator.CreateInstance(type);

                try
                {
                    pRenderer = (IMFVideoRenderer)pFilter;

                    // A null mixer argument keeps the renderer's default mixer. The HRESULT is not
                    // checked.
                    int hr = pRenderer.InitializeRenderer(null, pConfig);
                }
                finally
                {
                    // The local presenter reference is released in finally, whether or not
                    // InitializeRenderer throws.
                    int rc = SafeRelease(pConfig);
                }
            }

            var pGetService = (IMFGetService)pFilter;

            object o;

            int hs = pGetService.GetService(
                MFServices.MR_VIDEO_RENDER_SERVICE,
                typeof(IMFVideoDisplayControl).GUID,
                out o
                );
            // The render service may not be ready at once. The loop polls up to 5 more times at
            // 200 ms, because tries++ < 5 passes for tries 0 to 4. That makes at most 6 GetService
            // calls and about 1 s of waiting.
            int tries = 0;
            while (o == null && tries++ < 5)
            {
                Thread.Sleep(200);
                hs = pGetService.GetService(
                MFServices.MR_VIDEO_RENDER_SERVICE,
                typeof(IMFVideoDisplayControl).GUID,
                out o
                );
            }
            try
            {
                // If o is still null, the cast gives a null pVideoDisplay. SetVideoWindow then
                // throws inside the empty catch below, and ppVideoDisplay comes back null. If o is
                // an object of the wrong type, it is released and the cast exception is rethrown.
                pVideoDisplay = (IMFVideoDisplayControl)o;
            }
            catch
            {
                int r = SafeRelease(o);
                throw;
            }

            try
            {
                // Set the video window
                int hr = pVideoDisplay.SetVideoWindow(pUnkBC);

                // With a single stream the filter is left at its default, so SetNumberOfStreams is
                // called only for two or more.
                if (streamCount > 1)
                {
                    IEVRFilterConfig pFilterConfig = (IEVRFilterConfig)pFilter;
                    hr = pFilterConfig.SetNumberOfStreams(streamCount);
                }


                // Show the entire video
                MFRect bounds = MFUtils.CreateRect(0, 0, width, height);
                // bounds is the destination rectangle from (0,0) to (width,height); for 1280×720
                // it is (0,0,1280,720). A null source rectangle means the whole video frame.
                // Failures in this block are swallowed and the HRESULTs are not checked.
                hr = pVideoDisplay.SetFullscreen(false);
                hr = pVideoDisplay.SetVideoPosition(null, bounds);
            }
            catch (Exception)
            {
            }
            ppVideoDisplay = pVideoDisplay;
            // _compositor is cleared here and is not released.
            _compositor = null;
        }

        /// <summary>
        /// Read all tracks of stream
        /// </summary>
        protected int GetTrackInfo()
        {
            // Lists the streams of _mediaTackSelector and returns how many are audio.
            // iTotalAudioTrack starts at the stream count and drops by one for each stream that is
            // not audio; with 1 video and 2 audio streams it returns 2. Only audio streams go into
            // _audioTracks.
            AMMediaType media;
            AMStreamSelectInfoFlags flag;
            int pdwGroup;
            int pdwStreamId = 0;
            string pszName;
            object o;
            object pppIUnknown;

            int hr = Error.S_OK;
            int iCount = 0;
            int iTotalAudioTrack = 0;
            int enabledAudioCount = 0;


            // A graph is required; without one an ArgumentNullException is thrown before anything
            // changes.
            if (_graph == null)
            {
                throw new ArgumentNullException("_graph");
            }

            // The list is rebuilt from nothing on each call. With no selector it stays empty and
            // the method returns 0.
            _audioTracks.Clear();

            if (_mediaTackSelector != null)
            {
                // Read number of stream
                hr = _mediaTackSelector.Count(out iCount);
                DsError.ThrowExceptionForHR(hr);

                iTotalAudioTrack = iCount;

                for (int i = 0; i < iCount; i += 1)
                {
                    hr = _mediaTackSelector.Info(i, out media, out flag, out pdwGroup, out pdwStreamId, out pszName, out o, out pppIUnknown);
                    DsError.ThrowExceptionForHR(hr);

                    // Only the media type, flag, group and name are used, so the two returned
                    // objects are released at once.
                    if (o != null)
                    {
                        SafeRelease(o);
                    }
                    if (pppIUnknown != null)
                    {
                        SafeRelease(pppIUnknown);
                    }

                    if (media.majorType != MediaType.Audio)
                    {
                        iTotalAudioTrack -= 1;
                    }



                    if (media.majorType == MediaType.Audio)
                    {
                        // For .avi files, the first audio stream reported with flag 0 (not
                        // enabled) is enabled. enabledAudioCount then becomes 1, so no later
                        // stream is touched.
                        if (SongType == ".avi")
                        {
                            if (enabledAudioCount == 0)
                            {
                                if (flag == 0)
                                {
                                    hr = _mediaTackSelector.Enable(i, (AMStreamSelectEnableFlags.Enable));
                                    ++enabledAudioCount;
                                }
                            }
                        }

                        // && binds tighter than ||, so a stream matches when its name contains
                        // "Karaoke" or "VIP", or when the song is .mpv and the stream is in group
                        // 1. Matches are appended under the name "VIP". All others are inserted at
                        // the front, which reverses their order: streams A, B, VIP give [B, A,
                        // VIP].
                        if (pszName.Contains("Karaoke") || (pszName.Contains("VIP") || (SongType == ".mpv") && pdwGroup == 1))
                        {
                            AudioStream au;
                            au.id = i;
                            au.language = 0;
                            au.Name = "VIP";
                            _audioTracks.Add(au);
                        }
                        else
                        {
                            AudioStream au;
                            au.id = i;
                            au.language = 0;
                            au.Name = pszName;
                            _audioTracks.Insert(0, au);
                        }
                    }


                    // The media type of every stream, audio or not, is freed before the next Info
                    // call.
                    if (media != null)
                    {
                        DsUtils.FreeAMMediaType(media);
                        media = null;
                    }

                }
            }


            // With two or more tracks, the first two are swapped when they have the same name.
            // Track 0 is then chosen unless its name contains DefaultTrack or equals the name at
            // index iTotalAudioTrack - 1; otherwise track 1 is chosen. For ["English","VIP"] with
            // a DefaultTrack not found in "English", track 0 is chosen. With fewer tracks
            // CurrentAudioTrack is left unchanged.
            if (_audioTracks.Count > 1)
            {
                AudioStream pa = _audioTracks[0];
                string o1 = pa.Name;
                AudioStream pa1 = _audioTracks[1];
                if (o1 == pa1.Name)
                {
                    AudioStream A = _audioTracks[0];
                    _audioTracks[0] = _audioTracks[1];
                    _audioTracks[1] = A;
                }

                AudioStream pa2 = _audioTracks[0];

                if ((!pa2.Name.Contains(DefaultTrack)) && ((_audioTracks[0].Name != _audioTracks[iTotalAudioTrack - 1].Name)))
                {
                    CurrentAudioTrack = 0;

                }
                else
                {
                    CurrentAudioTrack = 1;
                }
            }

            _hasReadQueuesCreated = false;
            return (iTotalAudioTrack);
        }
        /// <summary>
        /// Maps a linear gain to 300 × ln(db). For example 1 gives 0, 0.5 gives about -207 and
        /// 0.001 gives about -2072. At or below 0.0001 it returns the fixed floor -2120.
        /// </summary>
        private int amplify(double db)
        {
            double vol;


            vol = (6000.0 / 20.0) * Math.Log(db);
            if (db > 0.0001)
                return (int)vol;
            else
                return (-2120);
        }


        /// <summary>
        /// Initialize graph to play .MPG
        /// </summary>
        /// <param name="file"></param>
        private void LoadMPGFile(string file)
        {
            // Builds the chain reader → MPEG-1 splitter → chosen audio decoder → sample grabber →
            // _videorenderer5, with the grabber calling _soundRenderer. Failed HRESULTs go to
            // ExitOnError, and any exception from the connection stage is passed to ExitOnError
            // with its HResult and message.
            int hr = 0;






            // The stream type given to AsyncReader.Load declares the file as MPEG-1 audio. The
            // .mpv path passes null and does not use it.
            AMMediaType pType = new AMMediaType();

            // Audio: MPEG-1 Audio (mp2a)
            pType.majorType = MediaType.Stream;
            pType.subType = MediaSubType.MPEG1Audio;
            pType.sampleSize = 0;
            pType.formatSize = 0;
            pType.temporalCompression = true;

            Guid clsidDumpSource = new Guid(FilterClsid.CLSID_MPEG_ASYNC);
            IBaseFilter pAsync = null;
            IBaseFilter pSplit;
            IBaseFilter pDecoder = null;
            IFileSourceFilter pLoad;
            if (SongType == ".mpv")
            {
                pAsync = (IBaseFilter)new URLReader();
                Uri uriResult;
                uriResult = new Uri(file);
                file = uriResult.AbsoluteUri;
            }
            else
            {
                pAsync = (IBaseFilter)new AsyncReader();
            }
            hr = _graph.AddFilter(pAsync, "VIP Async reader");
            ExitOnError(hr, "Add-filter operation failed: You may have some missing filter");

            pLoad = (IFileSourceFilter)pAsync;
            if (pLoad == null)
            {
                ExitOnError((int)Error.E_NOINTERFACE, "pLoad");
            }
            // On the .mpv path the result of Load is not checked. On the other path it goes to
            // ExitOnError.
            if (SongType == ".mpv")
            {
                hr = pLoad.Load(file, null);
                pSplit = (IBaseFilter)new DirectShowLib.MPEG1Splitter();

            }
            else
            {
                hr = pLoad.Load(file, pType);
                ExitOnError(hr, "Load operation failed");

                pSplit = (IBaseFilter)new DirectShowLib.MPEG1Splitter();

            }
            // pType is freed once Load has taken it.
            DsUtils.FreeAMMediaType(pType);

            Thread.Sleep(200);

            hr = _graph.AddFilter(pSplit, "MSPEG1SPLIT");
            ExitOnError(hr);
            // _videorenderer5 must exist before this call. It is added now and later receives the
            // grabber's output.
            hr = _graph.AddFilter(_videorenderer5, "EVR");
            ExitOnError(hr);

            try
            {
                // ConnectDirect with a null type links the reader output straight to the splitter
                // input, with no filters placed between them.
                hr = _graph.ConnectDirect(DsFindPin.ByDirection(pAsync, PinDirection.Output, 0), DsFindPin.ByDirection(pSplit, PinDirection.Input, 0), null);
                ExitOnError(hr);

                // Chooses the decoder from PreferAudioDecoder. MediaPortal selects the AC3 filter,
                // FFDShow selects the FFAudio decoder, and the value 0 selects LAVAudio.
                if (PreferAudioDecoder == AudioDecoder.MediaPortal)
                {

                    pDecoder = (IBaseFilter)new Ac3Filter.Ac3DshowDecoder();
                    hr = _graph.AddFilter(pDecoder, "Audio Decoder");
                    ExitOnError(hr);
                }
                else if (PreferAudioDecoder == AudioDecoder.FFDShow)
                {
                    pDecoder = (IBaseFilter)new FFAudio.AudioDecoder();
                    hr = _graph.AddFilter(pDecoder, "Audio Decoder");
                    ExitOnError(hr);
                }
                else if (PreferAudioDecoder == 0)
                {

                    pDecoder = (IBaseFilter)new LAVAudio.LAVAudio();
                    hr = _graph.AddFilter(pDecoder, "Audio Decoder");
                    ExitOnError(hr);
                }


                // The renderer's buffer size is set before the grabber starts calling back into
                // it.
                _soundRenderer.Buffersize = buffersize;


                // Add Grabber Sample
                _AudioSampleGrabber = (ISampleGrabber)new SampleGrabber();
                // The grabber is asked for PCM audio in WaveEx format, unless the decoder output
                // offers IEEE_FLOAT.
                AMMediaType mt = new AMMediaType();
                mt.majorType = MediaType.Audio;
                mt.formatType = FormatType.WaveEx;
                mt.subType = MediaSubType.PCM;

                // Connect may insert filters between the splitter and the decoder.
                hr = _graph.Connect(DsFindPin.ByDirection(pSplit, PinDirection.Output, 0), DsFindPin.ByDirection(pDecoder, PinDirection.Input, 0));

                IPin pPin = DsFindPin.ByDirection(pDecoder, PinDirection.Output, 0);
                IEnumMediaTypes pEnum;
                AMMediaType[] pmt1;

                // The decoder's output types are scanned only when the splitter connected. The
                // first IEEE_FLOAT type stops the loop, and each type that is passed over is
                // freed.
                if (hr == 0)
                {
                    pmt1 = new AMMediaType[1];
                    hr = pPin.EnumMediaTypes(out pEnum);
                    if (pEnum != null)
                    {
                        while (pEnum.Next(1, pmt1, IntPtr.Zero) == 0)
                        {
                            if (pmt1[0].subType == MediaSubType.IEEE_FLOAT)
                            {
                                mt.subType = MediaSubType.IEEE_FLOAT;
                                break;
                            }
                            else
                                DsUtils.FreeAMMediaType(pmt1[0]);
                        }
                        hr = SafeRelease(pEnum);
                    }
                }


                // The type is set before the grabber joins the graph, so it only accepts that
                // audio format.
                hr = _AudioSampleGrabber.SetMediaType(mt);
                IBaseFilter pGrabber = (IBaseFilter)_AudioSampleGrabber;
                if (hr < 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                hr = _graph.AddFilter(pGrabber, "Sample Grabber");
                if (hr < 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }


                // Samples are not kept in an internal buffer and grabbing does not stop after the
                // first sample. Each step runs only if the one before returned S_OK, and the first
                // failure is thrown.
                hr = _AudioSampleGrabber.SetBufferSamples(false);

                if (hr == Error.S_OK)
                {
                    hr = _AudioSampleGrabber.SetOneShot(false);
                }

                // Set the new grabber
                if (hr == Error.S_OK)
                {
                    // Mode 1 makes the grabber call BufferCB with a copy of each sample's data,
                    // here on _soundRenderer.
                    hr = _AudioSampleGrabber.SetCallback((ISampleGrabberCB)_soundRenderer, 1);

                }
                if (hr < 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                DsUtils.FreeAMMediaType(mt);


                // Only the result of the second Connect, grabber to renderer, decides whether the
                // chain counts as built.
                hr = _graph.Connect(pPin, DsFindPin.ByDirection(pGrabber, PinDirection.Input, 0));
                hr = _graph.Connect(DsFindPin.ByDirection(pGrabber, PinDirection.Output, 0), DsFindPin.ByDirection(_videorenderer5, PinDirection.Input, 0));

                if (hr == Error.S_OK)
                {
                    // Reads the negotiated format, treats formatPtr as a WaveFormatExtensible, and
                    // gives _soundRenderer the bit depth, subtype and SubFormat of the buffers it
                    // will receive.
                    hr = _AudioSampleGrabber.GetConnectedMediaType(mt);
                    WaveFormatExtensible format = (WaveFormatExtensible)Marshal.PtrToStructure(mt.formatPtr, typeof(WaveFormatExtensible));

                    _soundRenderer.bitpersample = format.wBitsPerSample;
                    _soundRenderer.subType = mt.subType;
                    _soundRenderer.subformat = format.SubFormat;
                }


                DsUtils.FreeAMMediaType(mt);

                // On success the file has one track, number 1, which the DB setter routes to
                // _soundRenderer. On failure the reader, splitter and renderer are removed and
                // released and their fields nulled, while the decoder and grabber stay in the
                // graph.
                if (hr == Error.S_OK)
                {
                    CurrentAudioTrack = 1;
                    AudioTrackCount = 1;
                }
                else
                {
                    hr = _graph.RemoveFilter(pAsync);

                    hr = _graph.RemoveFilter(_videorenderer5);

                    hr = _graph.RemoveFilter(pSplit);

                    SafeRelease(pAsync);
                    SafeRelease(pSplit);
                    SafeRelease(_videorenderer5);

                    pAsync = null;
                    pLoad = null;
                    pSplit = null;
                    _videorenderer5 = null;

                }
            }
            catch (Exception e)
            {
                ExitOnError(e.HResult, e.Message);
            }
        }

        /// <summary>
        /// Find audio renderer.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        internal static IBaseFilter FindAudioDevice(string name, Guid category)
        {
            // Returns a new filter for the first device in category whose name equals name exactly
            // (case-sensitive), or null if none matches. Binding errors propagate to the caller
            // after the bind context is released.
            int hr = 0;

            // Get compatible devices in the given list that have the
            // given name
            DsDevice[] devs = DsDevice.GetDevicesOfCat(category);

            for (int c = 0; c < devs.Length; c++)
            {
                if (devs[c].Name == name)
                {
                    IBaseFilter ret = null;
                    System.Runtime.InteropServices.ComTypes.IBindCtx bindctx = null;

                    try
                    {

                        hr = CreateBindCtx(0, out bindctx);
                        DsError.ThrowExceptionForHR(hr);


                        object o;
                        Guid filterId = typeof(IBaseFilter).GUID;
                        // BindToObject creates the filter instance through the device moniker.
                        devs[c].Mon.BindToObject(bindctx, null, ref filterId, out o);
                        ret = (IBaseFilter)o;
                    }
                    finally
                    {
                        if (bindctx != null) SafeRelease(bindctx);
                    }

                    // If we got this far, we are done
                    return ret;
                }
            }

            return null;
        }

        #endregion

        #region DsEvent
        /// <summary>
        /// Keeps the value in mic1Volume and forwards it to _out only when _out exists.
        /// </summary>
        public void SetMic1Volume(double volume)
        {
            mic1Volume = (float)volume;
            if (_out != null)
            {
                _out.Mic1Multiplier = mic1Volume;
            }
        }
        /// <summary>
        /// With a graph, it runs only from Paused or from state 0, which is Stopped, and waits up
        /// to 10 ms for GetState. Without a graph it builds one from SongPath and does not run it.
        /// </summary>
        public void DSPlay()
        {
            FilterState pState;
            if (_mediaPlayer != null)
            {
                int hr = _mediaPlayer.GetState(10, out pState);
                if (pState == FilterState.Paused || pState == 0)
                {
                    hr = _mediaPlayer.Run();
                    DsError.ThrowExceptionForHR(hr);
                    m_state = PlayerState.Started;
                    change_m_state(m_state.ToString());
                }

            }
            else
            {
                CreateGraph(SongPath, Guid.Empty);

            }
        }
        /// <summary>
        /// Needs a built graph, because _mediaPlayer is used without a null check. A failed Pause
        /// throws before the state is changed.
        /// </summary>
        public void DSPause()
        {
            int hr = _mediaPlayer.Pause();
            DsError.ThrowExceptionForHR(hr);
            m_state = PlayerState.Paused;
            change_m_state(m_state.ToString());
        }
        /// <summary>
        /// Score is integer arithmetic: 8 hits and 2 misses give 120 / 10 = 12, and 15 is the top
        /// when nothing is missed. Score is left unchanged when nothing was hit.
        /// </summary>
        public void DSStop()
        {
            if (_mediaPlayer != null)
            {
                int hr = _mediaPlayer.Stop();
            }
            if (notesHit > 0)
            {
                Score = (int)((notesHit * 15) / (notesHit + notesMissed));
            }
            m_state = PlayerState.Stopped;
        }
        /// <summary>
        /// Steps numStep frames through the graph's IVideoFrameStep interface. A failed step throws
        /// before the state becomes Stepping.
        /// </summary>
        void HandleVideoFrameStep(int numStep)
        {
            if (_graph == null)
            {
                throw new COMException("This instance method cannot be called before calling the IGraphBuilder.RenderFile method", (int)Error.E_UNEXPECTED);
            }

            // Query for the IVideoFrameStep interface
            var pFrameStep = (IVideoFrameStep)_graph;

            // Step the indicated number of frames
            int hr = pFrameStep.Step(numStep, null);
            DsError.ThrowExceptionForHR(hr);

            m_state = PlayerState.Stepping;
        }

        /// <summary>
        /// Drains the graph event queue with a zero timeout. Each event is handed to pCB and then
        /// its parameters are freed. The null check after the callback is there because
        /// CloseInterfaces sets _mediaEventSrc to null.
        /// </summary>
        public void HandleGraphEvent(GraphEventCallback pCB)
        {
            if (pCB == null)
            {
                throw new COMException("Caller must implement IGraphEventCallback to receive event", (int)Error.E_INVALIDARG);
            }
            if (_mediaEventSrc != null)
            {
                EventCode evCode;
                IntPtr param1;
                IntPtr param2;

                // Get the events from the queue.
                while (Error.ERROR_SUCCESS == _mediaEventSrc.GetEvent(out evCode, out param1, out param2, 0))
                {
                    // Invoke the callback.
                    pCB.OnGraphEvent(evCode, param1, param2);

                    // Free the event data.
                    if (_mediaEventSrc != null)
                    {
                        int hr = _mediaEventSrc.FreeEventParams(evCode, param1, param2);
                        DsError.ThrowExceptionForHR(hr);
                    }
                }
            }
        }
        /// <summary>
        /// True only when the CanSeekAbsolute bit is set in _controlCaps. After CloseInterfaces it
        /// is 0, so the result is false.
        /// </summary>
        private bool CanSeeking()
        {
            return ((_controlCaps & AMSeekingSeekingCapabilities.CanSeekAbsolute) == AMSeekingSeekingCapabilities.CanSeekAbsolute);
        }

        /// <summary>
        /// Seek to specified position
        /// </summary>
        /// <param name="pos">Position to </param>
        public void DSSetPosition(long pos)
        {
            // pos is an absolute start position in the seeking interface's time format, and
            // NoPositioning leaves the stop position alone. With no graph the call returns
            // quietly. The HRESULT is ignored and exceptions are swallowed.
            if ((_mediaPlayer == null) || (_seek == null))
            {
                return;
            }
            {
                if (_seek != null)
                {
                    try
                    {
                        int hr = _seek.SetPositions(new DsLong(pos), AMSeekingSeekingFlags.AbsolutePositioning, null, AMSeekingSeekingFlags.NoPositioning);

                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        public void DSGetStopTime(out long pDuration)
        {
            if (_seek == null)
                throw new COMException("This instance method cannot be called before calling the IGraphBuilder.RenderFile method", (int)Error.E_UNEXPECTED);

            // If the stop position is read successfully, it is overwritten by the duration, so on
            // success pDuration holds the duration. Any failed HRESULT throws.
            int hr = _seek.GetStopPosition(out pDuration);
            if (Error.Succeeded(hr))
            {
                hr = _seek.GetDuration(out pDuration);
            }
            DsError.ThrowExceptionForHR(hr);
        }
        public void DSSetRate(float value)
        {
            // rate is stored before the call. _seek is not null-checked and the HRESULT is
            // ignored.
            rate = value;
            int hr = _seek.SetRate((double)value);
        }
        #endregion


        #region Audio Volume Control


        /// <summary>
        /// The getter returns CurrentAudioLevel / NM. The setter does not store value. It sets the
        /// active renderer's DSVolume to value / VolumeMultiplier: track 1 uses _soundRenderer and
        /// any other track uses _audiorenderer2. It then sets multiplifactor, sends it to
        /// Visualizer.Multiply and copies it to _out.
        /// </summary>
        private float DB
        {
            get
            {
                return (float)CurrentAudioLevel / NM;
            }
            set
            {
                if (CurrentAudioTrack == 1)
                {
                    _soundRenderer.DSVolume = (value / VolumeMultiplier);
                }
                else
                {
                    _audiorenderer2.DSVolume = (value / VolumeMultiplier);
                }

                // When PredefineVolume is not 1, the multiplier is also divided by it. With value
                // 0.8, VolumeMultiplier 2 and PredefineVolume 0.5, DSVolume is 0.4 and
                // multiplifactor is 0.8. With PredefineVolume 1 both are 0.4.
                if (PredefineVolume != 1)
                {
                    if (CurrentAudioTrack == 1)
                    {
                        Visualizer.Multiply(_soundRenderer, multiplifactor = (float)(value / (VolumeMultiplier * PredefineVolume)));
                    }
                    else
                    {
                        Visualizer.Multiply(_audiorenderer2, multiplifactor = (float)(value / (VolumeMultiplier * PredefineVolume)));
                    }
                }
                else
                {
                    if (CurrentAudioTrack == 1)
                    {
                        Visualizer.Multiply(_soundRenderer, multiplifactor = value / VolumeMultiplier);
                    }
                    else
                    {
                        Visualizer.Multiply(_audiorenderer2, multiplifactor = value / VolumeMultiplier);
                    }
                }
                if (_out != null)
                {
                    _out.multiplyFactor = multiplifactor;

                }
            }
        }

        #endregion

        #region Audio Volume Control through vista audio method

        /// <summary>
        /// Switches tracks by flipping the renderers' IsPlaying flags, not through the stream
        /// selector. Id 1 makes _soundRenderer active and any other id makes _audiorenderer2
        /// active. With the KernelStreaming driver, the idle renderer gets volume 0 and multiplier
        /// 1, and the active one gets the DB getter value and the current multiplifactor.
        /// </summary>
        public void SmoothEnableAudioTrack(int id)
        {
            CurrentAudioTrack = id;
            if (id == 1)
            {
                _soundRenderer.IsPlaying = true;
                _audiorenderer2.IsPlaying = false;
                if (CfgSettings.AudioDriver == "KernelStreaming")
                {
                    _audiorenderer2.DSVolume = 0;
                    Visualizer.Multiply(_audiorenderer2, 1);

                    _soundRenderer.DSVolume = DB;

                    Visualizer.Multiply(_soundRenderer, multiplifactor);


                }
            }
            else
            {
                _soundRenderer.IsPlaying = false;
                _audiorenderer2.IsPlaying = true;
                if (CfgSettings.AudioDriver == "KernelStreaming")
                {
                    _soundRenderer.DSVolume = 0;
                    Visualizer.Multiply(_soundRenderer, 1);

                    _audiorenderer2.DSVolume = DB;
                    Visualizer.Multiply(_audiorenderer2, multiplifactor);


                }
            }

            if (_out != null)
            {
                _out.AudioTrack = CurrentAudioTrack;
            }


        }
        /// <summary>
        /// id counts from 1 into _audioTracks, and the stored stream index pa.id is what gets
        /// enabled. Nothing happens unless there are at least two tracks and a selector.
        /// CurrentAudioTrack is not changed here.
        /// </summary>
        public void StandardEnableAudioTrack(int id)
        {
            if (AudioTrackCount > 1)
            {
                if (_mediaTackSelector != null)
                {
                    var pSelector = _mediaTackSelector;
                    AudioStream pa = _audioTracks[id - 1];
                    var hr = pSelector.Enable(pa.id, (AMStreamSelectEnableFlags.Enable));
                    if (_out != null)
                    {
                        _out.Balance = CurrentBalance;
                    }


                }
            }
        }
        /// <summary>
        /// Caches the value and pushes it to _out when present and to both _soundRenderer and
        /// _fmsp_renderer, neither of which is null-checked.
        /// </summary>
        private void put_Balance(int lBalance)
        {
            CurrentBalance = lBalance;
            if (_out != null)
            {
                _out.Balance = CurrentBalance;
            }
            _soundRenderer.CurrentBalance = lBalance;
            _fmsp_renderer.CurrentBalance = lBalance;
        }
        /// <summary>
        /// Returns the cached value without asking any renderer.
        /// </summary>
        private int GetBalance()
        {
            int pn_lBalance = CurrentBalance;
            return pn_lBalance;
        }
        /// <summary>
        /// Balance the right-left sound: -100 is full left, 0 is balance, 100 is full right
        /// </summary>
        public int DSBalance
        {
            get
            {
                return CurrentBalance;
            }
            // Goes through put_Balance, so the cache and every renderer get the new value.
            set
            {
                put_Balance(value);
            }
        }

        #endregion




        #region Audio Preferenced Decoder


        /// <summary>
        /// Maps each format code in groups of four. Codes 0–3 give FM2M, 4–7 give FM1DG, and 8–11
        /// give FMdvd when the decoder-type flag is 0 and FMwav1 otherwise. format uses
        /// VIPDecoderType and format1 uses VIPDecoderType1. Code 9 with VIPDecoderType 0 gives
        /// FMdvd(), and a code outside 0–11 gives null.
        /// </summary>
        private void AutoCreateFilter(int format, int format1, out AMMediaType mt, out AMMediaType mt1)
        {
            AMMediaType SourceMct = null;
            AMMediaType SourceMct2 = null;
            int FormatType = format;
            switch (FormatType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    SourceMct = FM2M();
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    SourceMct = FM1DG();
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    if (VIPDecoderType == 0)
                        SourceMct = FMdvd();
                    else
                        SourceMct = FMwav1();
                    break;

                default:
                    SourceMct = null;
                    break;
            }


            int FormatType1 = format1;
            switch (FormatType1)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    SourceMct2 = FM2M();
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    SourceMct2 = FM1DG();
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    if (VIPDecoderType1 == 0)
                        SourceMct2 = FMdvd();
                    else
                        SourceMct2 = FMwav1();
                    break;
                default:
                    SourceMct2 = null;
                    break;
            }





            mt = SourceMct;
            mt1 = SourceMct2;

        }




        /// <summary>
        /// Probes pRecv's output by adding MMSPLITTER and a NullRenderer for a moment. It takes the
        /// first two media types of a splitter output pin, keeping each only if it is audio, and
        /// returns them with that pin's id. It then removes both probe filters. _graphbuilder must
        /// be valid on entry and is released and null afterwards.
        /// </summary>
        private void CreateDSPlayGraph(IBaseFilter pRecv, out AMMediaType mt, out AMMediaType mt1, out string pinId)
        {
            IBaseFilter pNull;
            IPin source;
            IBaseFilter MMspliting;
            string pid = string.Empty;
            int hr = 0;


            AMMediaType[] pmt = new AMMediaType[1];

            MMspliting = (IBaseFilter)new MMSPLITTER();
            hr = _graph.AddFilter(MMspliting, "MMSPLITTER");
            ExitOnError(hr);
            pNull = (IBaseFilter)(new DirectShowLib.NullRenderer());

            hr = _graph.AddFilter(pNull, "NULL RENDERER");
            DsError.ThrowExceptionForHR(hr);
            // mt and mt1 stay null, and pinId stays empty, unless this direct connection returns
            // S_OK.
            hr = _graph.ConnectDirect(DsFindPin.ByDirection(pRecv, PinDirection.Output, 0), DsFindPin.ByDirection(MMspliting, PinDirection.Input, 0), null);
            mt = null;
            mt1 = null;

            if (hr == Error.S_OK)
            {
                // Renders pRecv's audio into the null renderer. The result is not checked.
                hr = _graphbuilder.RenderStream(null, MediaType.Audio, pRecv, null, pNull);

                source = DsFindPin.ByDirection(MMspliting, PinDirection.Output, 0);
                hr = source.QueryId(out pid);
                // When output pin 0 reports the id "0", pin 1 is used.
                if (pid == "0")
                {
                    SafeRelease(source);
                    source = null;
                    source = DsFindPin.ByDirection(MMspliting, PinDirection.Output, 1);
                    hr = source.QueryId(out pid);
                }



                IEnumMediaTypes pEnum;
                int v;

                hr = source.EnumMediaTypes(out pEnum);
                // The enumerator is reset and read twice in order. The first type goes to mt and
                // the second to mt1, each only when its major type is audio.
                pEnum.Reset();
                v = pEnum.Next(1, pmt, IntPtr.Zero);
                if (pmt != null)
                {
                    if (pmt[0].majorType == MediaType.Audio)
                    {
                        mt = pmt[0];
                    }
                }
                v = pEnum.Next(1, pmt, IntPtr.Zero);
                if (pmt != null)
                {
                    if (pmt[0].majorType == MediaType.Audio)
                    {
                        mt1 = pmt[0];
                    }
                }

                SafeRelease(pEnum);
                SafeRelease(source);
            }
            // The builder is released whether or not the probe connected.
            SafeRelease(_graphbuilder);
            _graphbuilder = null;


            // Both probe filters are removed and released, so the graph is left without them.
            hr = _graph.RemoveFilter(MMspliting);
            SafeRelease(MMspliting);
            MMspliting = (IBaseFilter)null;

            hr = _graph.RemoveFilter(pNull);
            SafeRelease(pNull);
            pNull = (IBaseFilter)null;
            pinId = pid;
            System.GC.Collect();
            GCNotificationStatus result = GC.WaitForFullGCComplete();

        }
        #endregion


    }
}
