using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BlueWave.Interop.Asio;
using DirectShowLib;
using Jacobi.Vst.Core;
using Jacobi.Vst.Interop.Host;
using MediaFoundation;
using MediaFoundation.EVR;
using MediaFoundation.Misc;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using MpegStreamReader = A.MpegStreamReader;
using StreamInfo = A.MpegStreamReader.StreamInfo;

namespace MelveDex.EVRPlayer
{
    // The members of VIPplayer that its other files do not declare. Where those files name one object
    // differently, one field holds it and the other names are ref properties onto that field.
    public partial class VIPplayer
    {
        private sealed partial class AudioTrackSwitch
        {
            public VIPplayer boy;

            public string boz;
        }

        const int E_FAIL = unchecked((int)0x80004005);

        static readonly Guid AudioRendererCategory = new Guid("E0F158E1-CB04-11D0-BD4E-00A0C911CE86");

        static readonly Guid LegacyFilterCategory = new Guid("083863F1-70DE-11D0-BD40-00A0C911CE86");

        static readonly Guid VideoInputDeviceCategory = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");

        public VIPplayer()
        {
            m_Lock = new object();
            // one job at a time, in the order asked: open, play, pause, stop, seek, track switch
            mainThreadScheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
            _out = new AudioMixer(44100);
            for (int i = 0; i < callbacks.Length; i++)
            {
                callbacks[i] = new AudioGrabberCallback();
                callbacks[i].Output = _out;
            }
            musicPitchTracker.PitchDetected += pitchTracker_PitchDetected2;
            musicPitchTracker.PitchDetected += (sender, record) => OnMusicNoteChanged(new NoteEventArgs());
            CurrentBalance = 2;
            plot2 = new Visualizer();
            micPitchTracker.PitchDetected += pitchTracker_PitchDetected1;
            micPitchTracker.PitchDetected += (sender, record) => OnMicNoteChanged(new NoteEventArgs());
            if (Application.Current != null)
            {
                Application.Current.Exit += Current_Exit;
            }
        }

        #region Song and settings
        public string SongPath = string.Empty;
        public string SongType = string.Empty;
        public string filename = string.Empty;
        public string DefaultTrack = string.Empty;
        public string DSPlaybackDevice = string.Empty;
        public string Tone = string.Empty;
        public int Tempo;
        public bool EnableSmallVideo;
        public bool IsSwap;
        public int AudioTrackCount;
        public int CurrentAudioTrack;
        public int AudioChannel;
        public int buffersize = 4096;
        public int w;
        public int h;
        public int Score;
        public string MicNote;
        public string Music1Note;
        string lastnote;
        int notesHit;
        int notesMissed;
        int AudioType;
        int LineinLevel;
        int MicSPL;
        int LineinSPL;
        long lPresent;
        long lSwap;
        int VIPDecoderType;
        int VIPDecoderType1;
        public PlayerState m_state = PlayerState.Closed;
        public Player player;
        public AudioDecoder PreferAudioDecoder;
        public FilterTech _filter;
        public MFVideoAspectRatioMode InitialAspectRatio;
        public bool AC3FilterExist;
        public bool FFdshowAudioExist;
        public bool LAVAudioDecoderExist;
        public IntPtr m_hwndEvent;
        public int m_EventMsg = WM.GRAPHNOTIFY;
        public Config pi = new Config();
        Config appConfig => pi;
        Config CfgSettings => pi;
        #endregion

        #region Volume
        public double CurrentAudioLevel = 100;
        // the level of the song as it plays, for the owner's level meter
        public double CurrentVolume
        {
            get
            {
                return _out.Peak;
            }
            set
            {
                _out.Peak = (float)value;
            }
        }
        public int SongMaxVolume = 100;
        public float PredefineVolume = 100.0f;
        float VolumeMultiplier = 1.0f;
        float NM = 1.0f;
        float multiplifactor = 1.0f;
        float Volume_2 = 100.0f;
        float mic1Volume = 1.0f;
        float rate = 1.0f;
        bool canvolumn = true;
        #endregion

        #region Plumbing
        object m_Lock;
        TaskScheduler mainThreadScheduler;
        readonly List<Job> Tasks = new List<Job>();
        EventWaitHandle resetdrives;
        bool stopping;
        bool islooping;
        bool isloopingtemp;
        bool ShowMenu;
        public bool WC_IsRunning;
        public bool BG_IsWebCam;
        bool PreferDecoderInGraph;
        bool _hasReadQueuesCreated;
        bool WaveForm;
        bool PluginEnable;
        bool Wave1Enable;
        bool recording;
        bool nh;
        PlayerEventHandler PlayerPlayStarted;
        NoteEventHandler NoteEventMusic;
        NoteEventHandler NoteEventMic;
        EventHandler<VolumeEventArgs> Mic1VolumeEvent;
        #endregion

        #region DirectShow and EVR objects
        IFilterGraph2 m_pGraph;
        ref IFilterGraph2 graphBuilder => ref m_pGraph;
        ref IFilterGraph2 _graph => ref m_pGraph;
        ICaptureGraphBuilder2 m_pCaptureGraphBuilder;
        ref ICaptureGraphBuilder2 captureGraphBuilder => ref m_pCaptureGraphBuilder;
        ref ICaptureGraphBuilder2 _graphbuilder => ref m_pCaptureGraphBuilder;
        IMediaControl m_pControl;
        ref IMediaControl _mediaPlayer => ref m_pControl;
        IMediaEventEx m_pEvent;
        ref IMediaEventEx _mediaEventSrc => ref m_pEvent;
        IMediaSeeking mSeek;
        ref IMediaSeeking _seek => ref mSeek;
        ref IMediaSeeking mySoundSource => ref mSeek;
        AMSeekingSeekingCapabilities seekingCapabilities;
        ref AMSeekingSeekingCapabilities _controlCaps => ref seekingCapabilities;
        ref AMSeekingSeekingCapabilities opennigCapabilities => ref seekingCapabilities;
        IBasicAudio m_pBasicAudio;
        IVideoFrameStep _frameStep;
        IAMStreamSelect _mediaTackSelector;
        IMFVideoDisplayControl pEVRVideoDisplay;
        Guid _allocatorCLSID = Guid.Empty;
        Guid clsid;

        // the video renderer, and the four sinks after the grabbers (one per audio track)
        IBaseFilter pVMR9;
        ref IBaseFilter audioSwitch => ref pVMR9;
        ref IBaseFilter audioSplitter => ref pVMR9;
        IBaseFilter pAudioRenderer;
        ref IBaseFilter audioRenderer1 => ref pAudioRenderer;
        ref IBaseFilter audioDownMixer => ref pAudioRenderer;
        ref IBaseFilter _videorenderer5 => ref pAudioRenderer;
        IBaseFilter pNullWaveIn;
        ref IBaseFilter audioRenderer2 => ref pNullWaveIn;
        ref IBaseFilter audioDownMixer2 => ref pNullWaveIn;
        IBaseFilter pNullWaveMic;
        ref IBaseFilter audioRenderer3 => ref pNullWaveMic;
        ref IBaseFilter audioDownMixer3 => ref pNullWaveMic;
        IBaseFilter pNullWaveMix;
        ref IBaseFilter audioRenderer4 => ref pNullWaveMix;
        ref IBaseFilter audioDownMixer4 => ref pNullWaveMix;

        // one sample grabber per audio track
        ISampleGrabber audioGrabber1;
        ISampleGrabber audioGrabber2;
        ISampleGrabber audioGrabber3;
        ISampleGrabber audioGrabber4;
        ref ISampleGrabber sampleGrabber1 => ref audioGrabber1;
        ref ISampleGrabber sampleGrabber2 => ref audioGrabber2;
        ref ISampleGrabber sampleGrabber3 => ref audioGrabber3;
        ref ISampleGrabber sampleGrabber4 => ref audioGrabber4;
        ref ISampleGrabber _AudioSampleGrabber => ref audioGrabber1;

        // released in CloseInterfaces; nothing in this player creates them
        object _mediaSourceObjEVRSurface;
        object _multiplexer;
        object _compositor;
        object _deskptopSampleGrabber;
        object _deskptopSampleGrabberView;
        object _audioSampleGrabberSurfaceView;
        object _audioDecoderView;

        // the tracks the builders connected, and the streams of the splitter's IAMStreamSelect
        List<AudioStream> audioStreams = new List<AudioStream>();
        ref List<AudioStream> _audiostreams => ref audioStreams;
        List<AudioStream> _audioTracks = new List<AudioStream>();
        List<StreamInfo> AudioInfo = new List<StreamInfo>();
        object _streamTemp;
        #endregion

        #region Audio processing objects
        // the four grabber callbacks, one per track; each file of the class names them its own way
        readonly AudioGrabberCallback[] callbacks = new AudioGrabberCallback[4];
        AudioGrabberCallback audioGrabberCallback1 => callbacks[0];
        AudioGrabberCallback audioGrabberCallback2 => callbacks[1];
        AudioGrabberCallback audioGrabberCallback3 => callbacks[2];
        AudioGrabberCallback audioGrabberCallback4 => callbacks[3];
        AudioGrabberCallback audioCallback1 => callbacks[0];
        AudioGrabberCallback audioCallback2 => callbacks[1];
        AudioGrabberCallback audioCallback3 => callbacks[2];
        AudioGrabberCallback audioCallback4 => callbacks[3];
        AudioGrabberCallback _soundRenderer => callbacks[0];
        AudioGrabberCallback _audiorenderer2 => callbacks[1];
        AudioGrabberCallback _fmsp_renderer => callbacks[1];
        AudioGrabberCallback ny => callbacks[0];
        AudioGrabberCallback nz => callbacks[1];
        AudioGrabberCallback oa => callbacks[2];
        AudioGrabberCallback ob => callbacks[3];
        AudioGrabberCallback oc => callbacks[0];
        AudioGrabberCallback od => callbacks[1];
        AudioGrabberCallback oe => callbacks[2];
        AudioGrabberCallback of => callbacks[3];

        // the processors are the callbacks under the names of the volume, pitch and balance code
        AudioGrabberCallback wavein => callbacks[0];
        AudioGrabberCallback waveout => callbacks[1];
        AudioGrabberCallback mc2changes => callbacks[2];
        AudioGrabberCallback mchanges => callbacks[3];
        AudioGrabberCallback rev100 => callbacks[0];
        AudioGrabberCallback rev80 => callbacks[1];
        AudioGrabberCallback rev115 => callbacks[2];
        AudioGrabberCallback rev95 => callbacks[3];

        // the output mixer
        AudioMixer _out;
        ref AudioMixer plottwo => ref _out;
        ref AudioMixer mediaelement => ref _out;
        ref AudioMixer seperateAudio => ref _out;
        Visualizer plot2;

        public AsioDriver Asiodriver;
        IntPtr audiofloat4;
        IntPtr audiofloat5;
        object DX9ScreenHelperTemp;
        System.Windows.Controls.Image image1;

        // recording
        AACWriter _recorderMix;
        AACWriter recorderMixWAV;
        WaveFileWriter recorderMicVocals;
        WaveFileWriter recorderLineinVocals;
        WaveFormat micWaveFormat = new WaveFormat(44100, 16, 1);
        WaveFormat lineInWaveFormat = new WaveFormat(44100, 16, 2);

        // microphone, line-in, pitch and the VST effects on the microphone
        WasapiCapture micCapture;
        WasapiCapture lineInCapture;
        readonly Pitch.PitchTracker micPitchTracker = new Pitch.PitchTracker();
        readonly Pitch.PitchTracker musicPitchTracker = new Pitch.PitchTracker();
        byte[] musicPitchBytes = new byte[4];
        internal List<VstPluginContext> MicEffect = new List<VstPluginContext>();
        internal List<VstPluginContext> MusicEffect => _out.MusicEffect;
        readonly VSTBufferInfo micBuffers = VSTBufferInfo.ForProcessing(2, 2);
        VstEvent[] vstEvents = new VstEvent[] { new VstEvent() };
        // the VST effects the effect window loads for the player, and the host side they are created with
        public List<LoadedEffect> pl = new List<LoadedEffect>();
        public HostCommandStub pj = new HostCommandStub();
        #endregion

        #region Webcam
        public List<string> MediaTypeStrings = new List<string>();
        public List<AMMediaType> MediaTypes = new List<AMMediaType>();
        public int PreferMediaType = -1;
        public IMoniker deviceMoniker;
        public string OpenUri;
        #endregion

        #region Backing values the other files read under other names
        // the mix recorder: StartRecord/StopRecord set it, the output mixer writes the played mix into it
        AACWriter recorderMix
        {
            get
            {
                return _recorderMix;
            }
            set
            {
                _recorderMix = value;
                _out.Recorder = value;
            }
        }

        // playing position in ms (MediaPlay player; the MediaFoundation player seeks in Position itself)
        long Position_2
        {
            get
            {
                long x = 0;
                if (mSeek != null)
                {
                    int hr = mSeek.GetCurrentPosition(out x);
                }
                return x / 10000;
            }
            set
            {
                DSSetPosition(value * 10000);
            }
        }

        // left/right balance (-100..100) of the tracks: the MediaPlay player names it Balance_2, the MediaFoundation one WebcamPosition
        int pan;

        int Balance_2
        {
            get
            {
                return pan;
            }
            set
            {
                pan = value;
                foreach (AudioGrabberCallback callback in callbacks)
                {
                    callback.Balance = value;
                }
            }
        }

        int WebcamPosition
        {
            get
            {
                return Balance_2;
            }
            set
            {
                Balance_2 = value;
            }
        }

        long Songlength;

        // the channel choice (0 left channel on both sides, 1 right, 2 stereo): every writer of CurrentBalance sets the callbacks with it
        int currentBalance;

        public int CurrentBalance
        {
            get
            {
                return currentBalance;
            }
            set
            {
                currentBalance = value;
                foreach (AudioGrabberCallback callback in callbacks)
                {
                    callback.CurrentBalance = value;
                }
            }
        }
        #endregion

        #region Open, play, pause, stop
        IWavePlayer output;

        // the sound card plays the mixer (the grabbed tracks and the microphones): through the ASIO driver the owner
        // chose, else WASAPI; with DSound the graph's own renderer plays the song
        internal void StartOutput()
        {
            if (output != null || appConfig.AudioDriver == "DSound")
            {
                return;
            }
            try
            {
                MMDevice playback = NamedDevice(DataFlow.Render, pi.Playback);
                output = Asiodriver != null ? new AsioOut(Asiodriver.DriverName) : playback != null ? new WasapiOut(playback, AudioClientShareMode.Shared, true, 200) : new WasapiOut();
                output.Init(_out);
                output.Play();
            }
            catch (Exception e) when (e is COMException || e is InvalidOperationException || e is ArgumentException)
            {
                // no usable sound card: the song still runs (position, events, recording)
                output?.Dispose();
                output = null;
            }
        }

        // OpenFile's worker: the graph of the previous song goes, the graph of SongPath is built (not once the player is disposed)
        void DeviceThreadFuncone()
        {
            lock (m_Lock)
            {
                if (stopping)
                {
                    return;
                }
                if (m_pGraph != null)
                {
                    CloseInterfaces();
                }
                int hr = CreateGraph(SongPath, clsid);
            }
        }

        // Play
        void DeviceThread1untwo()
        {
            lock (m_Lock)
            {
                if (stopping)
                {
                    return;
                }
                StartOutput();
                DSPlay();
                if (m_pControl != null && m_state != PlayerState.Started)
                {
                    // DSPlay found no graph and opened the song: now it runs
                    DSPlay();
                }
                if (m_pControl != null)
                {
                    m_state = PlayerState.Running;
                    NotifyMessageLoop();
                }
            }
        }

        // Pause
        void DeviceThread2untwo()
        {
            lock (m_Lock)
            {
                if (m_pControl != null)
                {
                    DSPause();
                }
                SetBasicGraph(m_hwndEvent, 0, new IntPtr((int)m_state), IntPtr.Zero);
            }
        }

        // Stop
        void DeviceThread3untwo()
        {
            lock (m_Lock)
            {
                DSStop();
                SetBasicGraph(m_hwndEvent, 0, new IntPtr((int)m_state), IntPtr.Zero);
            }
        }

        // runs the jobs queued while the graph restarted (the seek back after a track switch)
        void CheckTask()
        {
            Job[] jobs;
            lock (Tasks)
            {
                jobs = Tasks.ToArray();
                Tasks.Clear();
            }
            foreach (Job job in jobs)
            {
                if (job.Command == Command.Seek)
                {
                    Position_2 = job.Argument;
                }
            }
        }

        // after a (re)start: run the queued jobs and tell the owner window the new state
        void NotifyMessageLoop()
        {
            CheckTask();
            SetBasicGraph(m_hwndEvent, 0, new IntPtr((int)m_state), IntPtr.Zero);
        }

        // posts to the owner window: EC_ERRORABORT (3) as the error message m_EventMsg + 1 (wParam = HRESULT),
        // anything else as m_EventMsg with the player state in wParam
        int SetBasicGraph(IntPtr hwnd, int eventCode, IntPtr wParam, IntPtr lParam)
        {
            if (hwnd == IntPtr.Zero)
            {
                return E_FAIL;
            }
            int message = eventCode == 3 ? m_EventMsg + 1 : m_EventMsg;
            return PostMessage(hwnd, message, wParam, lParam) ? 0 : Marshal.GetHRForLastWin32Error();
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("ole32.dll")]
        static extern int CreateBindCtx(int reserved, out IBindCtx ppbc);

        void change_m_state(string state)
        {
            OnPlayStarted(new PlayerEventArgs { newState = (PlayerState)Enum.Parse(typeof(PlayerState), state) });
        }

        bool IsPlaying(PlayerState state)
        {
            return state == PlayerState.Running || state == PlayerState.Started || state == PlayerState.Playing;
        }

        // the song is open: the mixer takes the player's channel choice (CreateGraph reset it on the way), the menu may
        // act on the song and the owner learns the state
        void EnablePlay(bool enable)
        {
            _out.Balance = CurrentBalance;
            ShowMenu = enable;
            SetBasicGraph(m_hwndEvent, 0, new IntPtr((int)m_state), IntPtr.Zero);
        }

        void InitHandWebGL()
        {
            stopping = false;
            if (resetdrives == null)
            {
                resetdrives = new EventWaitHandle(false, EventResetMode.ManualReset);
            }
            resetdrives.Reset();
        }

        // per-song values back to their start: every track plays until the track choice mutes the others
        void SetPlayerValue()
        {
            notesHit = notesMissed = Score = 0;
            CurrentAudioTrack = 0;
            foreach (AudioGrabberCallback callback in callbacks)
            {
                callback.IsPlaying = true;
            }
            Songlength = 0;
            audioStreams.Clear();
            _audioTracks.Clear();
            lock (Tasks)
            {
                Tasks.Clear();
            }
        }
        #endregion

        #region Graph building
        // picks the audio-graph builder for the file: MPEG-1 (VCD .dat/.mpg, .mpv) → LoadMPGFile,
        // MPEG-2 program stream (DVD .vob/.mpg) → BuildMpegAudioGraph, other containers (.avi, DuettSong) → AddAudiostreamsFromVideo
        int VideoPlay(string pUrl)
        {
            AudioDecoder preferred = PreferAudioDecoder;
            try
            {
                if (SongType == ".mpv" || IsMpeg1(pUrl))
                {
                    PreferAudioDecoder = ChooseDecoder(AudioDecoder.MediaPortal, AudioDecoder.FFDShow, AudioDecoder.None);
                    LoadMPGFile(pUrl);
                }
                else if (IsMpegProgramStream(pUrl))
                {
                    PreferAudioDecoder = ChooseDecoder(AudioDecoder.DMO, AudioDecoder.ACM, AudioDecoder.MEDIAFOUNDATION);
                    if (!BuildMpegAudioGraph(pUrl))
                    {
                        return E_FAIL;
                    }
                }
                else
                {
                    PreferAudioDecoder = ChooseDecoder(LAVAudioDecoderExist || !(FFdshowAudioExist || AC3FilterExist) ? AudioDecoder.LAV : (FFdshowAudioExist ? AudioDecoder.FFDShow : AudioDecoder.MediaPortal), AudioDecoder.FFDShow, AudioDecoder.MediaPortal);
                    if (!AddAudiostreamsFromVideo(pUrl))
                    {
                        return E_FAIL;
                    }
                }
            }
            catch (COMException e)
            {
                return e.ErrorCode;
            }
            finally
            {
                PreferAudioDecoder = preferred;
            }
            return AudioTrackCount > 0 ? 0 : E_FAIL;
        }

        // audio-only songs (MPEG audio file under a webcam or picture background)
        int audioPlay(string pUrl)
        {
            AudioDecoder preferred = PreferAudioDecoder;
            PreferAudioDecoder = ChooseDecoder(AudioDecoder.MediaPortal, AudioDecoder.FFDShow, AudioDecoder.None);
            try
            {
                LoadMPGFile(pUrl);
            }
            catch (COMException e)
            {
                // the file could not be loaded: the owner hears of it as of any failed open
                return e.ErrorCode;
            }
            finally
            {
                PreferAudioDecoder = preferred;
            }
            return AudioTrackCount > 0 ? 0 : E_FAIL;
        }

        // the decoder the builder can create: the preferred one when the builder knows it, else the first one given
        AudioDecoder ChooseDecoder(AudioDecoder first, AudioDecoder second, AudioDecoder third)
        {
            return PreferAudioDecoder == second || PreferAudioDecoder == third ? PreferAudioDecoder : first;
        }

        // pack header of an MPEG program stream: 00 00 01 BA, then '01' (MPEG-2) or '0010' (MPEG-1) in the next byte
        static bool IsMpegProgramStream(string path)
        {
            byte[] head = ReadHead(path);
            return head.Length > 4 && head[0] == 0 && head[1] == 0 && head[2] == 1 && head[3] == 0xBA;
        }

        static bool IsMpeg1(string path)
        {
            byte[] head = ReadHead(path);
            return IsMpegProgramStream(path) && (head[4] & 0xF0) == 0x20 || string.Equals(Path.GetExtension(path), ".mp3", StringComparison.OrdinalIgnoreCase);
        }

        static byte[] ReadHead(string path)
        {
            if (!File.Exists(path))
            {
                return new byte[0];
            }
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] head = new byte[(int)Math.Min(5, stream.Length)];
                stream.ReadExactly(head);
                return head;
            }
        }

        // the graph's control interfaces, and the EVR display when the video renderer is an EVR
        void ConfigureGraph(IFilterGraph2 graph)
        {
            m_pControl = graph as IMediaControl;
            m_pEvent = graph as IMediaEventEx;
            mSeek = graph as IMediaSeeking;
            m_pBasicAudio = graph as IBasicAudio;
            _frameStep = graph as IVideoFrameStep;
            if (pVMR9 is IMFGetService && pEVRVideoDisplay == null)
            {
                CreateD3DSample(m_hwndEvent, w, h, pVMR9, 1, out pEVRVideoDisplay);
                int hr = NativeMethodsEVR.SetAspectRatioMode(pEVRVideoDisplay, InitialAspectRatio);
            }
        }

        // the track count: the splitter's stream list when it has one, else the tracks the builder connected;
        // each callback gets the number CurrentAudioTrack gives its track (from 0 up to two tracks, from 1 above),
        // and with several tracks the one the builder chose starts playing alone; the song's notes come from the
        // track with the voice ("100%": the first, the second of a swapped pair), not from every track at once
        int getFilterPin()
        {
            int count = GetTrackInfo();
            if (count == 0)
            {
                count = AudioTrackCount;
            }
            int vocal = count == 2 && IsSwap ? 1 : 0;
            for (int i = 0; i < callbacks.Length; i++)
            {
                callbacks[i].Track = count > 2 ? i + 1 : i;
                callbacks[i].Tracker = i == vocal ? musicPitchTracker : null;
            }
            // followed also while muted (karaoke): no other track tells the song's notes
            callbacks[vocal].HasPitch = true;
            if (count > 2 && CurrentAudioTrack == 0)
            {
                CurrentAudioTrack = 1;
            }
            AudioTrackCount = count;
            _out.AudioTrackCount = count;
            if (count > 1)
            {
                SetActiveAudioTrack();
            }
            return count;
        }

        IBaseFilter CreateFilter(string name)
        {
            IBaseFilter renderer = FindAudioDevice(name, AudioRendererCategory);
            return renderer ?? (IBaseFilter)new NullRenderer();
        }

        // the video renderer
        IBaseFilter AddFilter()
        {
            return (IBaseFilter)new VideoMixingRenderer9();
        }

        // the webcam goes with its graph: the next webcam song adds it to its own graph
        void RemoveAllFilters(IFilterGraph2 graph)
        {
            foreach (IBaseFilter filter in new IBaseFilter[] { pVMR9, pAudioRenderer, pNullWaveIn, pNullWaveMic, pNullWaveMix, audioGrabber1 as IBaseFilter, audioGrabber2 as IBaseFilter, audioGrabber3 as IBaseFilter, audioGrabber4 as IBaseFilter })
            {
                if (filter != null)
                {
                    int hr = graph.RemoveFilter(filter);
                }
            }
            StopMultipleCamera(this);
        }

        // releases a COM object; the managed stand-in objects of the graph have no COM reference to release
        static int SafeRelease(object comObject)
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                return Marshal.ReleaseComObject(comObject);
            }
            return 0;
        }

        void ExitOnError(int hr)
        {
            ExitOnError(hr, "DirectShow call failed");
        }

        void ExitOnError(int hr, string message)
        {
            if (hr < 0)
            {
                throw new COMException(message, hr);
            }
        }

        IPin FindOutputPin(IBaseFilter filter, string message)
        {
            IPin pin = DsFindPin.ByDirection(filter, PinDirection.Output, 0);
            if (pin == null)
            {
                CheckHr(E_FAIL, message);
            }
            return pin;
        }

        // the media types of two demultiplexer outputs from their MPEG stream ids
        void CreateAudioMediaTypes(int streamId1, int streamId2, out AMMediaType mediaType1, out AMMediaType mediaType2)
        {
            AutoCreateFilter(FormatOf(streamId1), FormatOf(streamId2), out mediaType1, out mediaType2);
        }

        // AutoCreateFilter's format code: 0-3 AC3 (private stream), 4-7 MPEG audio (0xC0-0xDF), 8-11 LPCM (0xA0-0xA7)
        static int FormatOf(int streamId)
        {
            if (streamId >= 0xC0 && streamId <= 0xDF)
            {
                return 4 + (streamId & 3);
            }
            if (streamId >= 0xA0 && streamId <= 0xA7)
            {
                return 8 + (streamId & 3);
            }
            return streamId & 3;
        }

        static AMMediaType AudioMediaType(Guid subType)
        {
            AMMediaType mt = new AMMediaType();
            mt.majorType = MediaType.Audio;
            mt.subType = subType;
            mt.formatType = FormatType.WaveEx;
            return mt;
        }

        AMMediaType FM2M()
        {
            return AudioMediaType(MediaSubType.DOLBY_AC3);
        }

        AMMediaType FM1DG()
        {
            return AudioMediaType(MediaSubType.MPEG1Audio);
        }

        AMMediaType FMdvd()
        {
            return AudioMediaType(new Guid("E06D8032-DB46-11CF-B4D1-00805F6CBBEA"));
        }

        AMMediaType FMwav1()
        {
            return AudioMediaType(MediaSubType.PCM);
        }

        // vocal and music tracks in the other order: the second audio stream id comes first in the file
        bool DetectSwap(string fileName)
        {
            MpegStreamReader parser = new MpegStreamReader(fileName);
            A.MpegStreamReader.StreamInfo[] streams;
            try
            {
                parser.Parse();
                streams = parser.AudioStreams;
            }
            finally
            {
                parser.Close();
            }
            return streams.Length > 1 && streams[0].StreamId > streams[1].StreamId;
        }

        bool CommonStreamAnalysis(string fileName)
        {
            return DetectSwap(fileName);
        }

        // the source's output pin that carries the given audio subtype
        IPin CommonStreamAnalysis(IFileSourceFilter source, string fileName, Guid subType)
        {
            IBaseFilter filter = (IBaseFilter)source;
            for (int i = 0; ; i++)
            {
                IPin pin = DsFindPin.ByDirection(filter, PinDirection.Output, i);
                if (pin == null)
                {
                    return null;
                }
                IEnumMediaTypes types;
                AMMediaType[] mt = new AMMediaType[1];
                int hr = pin.EnumMediaTypes(out types);
                while (types != null && types.Next(1, mt, IntPtr.Zero) == 0)
                {
                    DsUtils.FreeAMMediaType(mt[0]);
                    if (mt[0].subType == subType)
                    {
                        SafeRelease(types);
                        return pin;
                    }
                }
                SafeRelease(types);
                SafeRelease(pin);
            }
        }
        #endregion

        #region Audio tracks and volume
        // "AudioN" from CycleAudioTrack: the track CycleAudioTrack chose, by the name GetAudioTrack gives it;
        // past the last track (or before the first, from 1 up with three or four) the cycle starts again at the first
        void SetActiveAudioTrack()
        {
            int first = AudioTrackCount > 2 ? 1 : 0;
            if (CurrentAudioTrack < first || CurrentAudioTrack >= first + AudioTrackCount)
            {
                CurrentAudioTrack = first;
            }
            new AudioTrackSwitch { boy = this, boz = GetAudioTrack() }.Apply();
        }

        // 1 = "100%", 0 = "0%"
        void SetActiveAudioTrack(int track)
        {
            new AudioTrackSwitch { boy = this, boz = track == 1 ? A.VO.AB(7203) : A.VO.AB(9899) }.Apply();
        }

        // the volume of the playing track through DB
        void UpdateVolume()
        {
            DB = (float)CurrentAudioLevel * NM;
        }

        // the song (key Tone) in the key the singer chose (pi.MyDesiredTone) while pitch shifting is on
        internal void ApplyTone()
        {
            _out.PitchFactor = pi.EnablePitchShift ? MusicNote.KeyFactor(Tone, pi.MyDesiredTone) : 1f;
        }

        public double GetVolume()
        {
            return Volume;
        }

        // the level of the recording, 1 = as heard
        public void SetRecordVolume(double volume)
        {
            _out.RecordMultiplier = (float)volume;
        }

        public void SetVolume(double volume)
        {
            Volume = volume;
        }

        // the remote's commands on the player (src/A/PlayerWindow.RemoteCommands.cs)
        internal static double getVolume(VIPplayer player)
        {
            return player.Volume;
        }

        internal static void setVolume(VIPplayer player, double volume)
        {
            player.Volume = volume;
        }

        internal static void SetPosition(VIPplayer player, int position)
        {
            player.Position = position;
        }

        // plays from the given position (ms)
        internal static void Capture_BeginStreamingAt(VIPplayer player, int position)
        {
            player.Position = position;
            player.Play();
        }

        int Scoring(string sung, string expected)
        {
            return MusicNote.Scoring(sung, expected, ref notesHit, ref notesMissed);
        }
        #endregion

        #region Video surface
        static class MFUtils
        {
            internal static MFRect CreateRect(int left, int top, int right, int bottom)
            {
                return new MFRect(left, top, right, bottom);
            }
        }

        // the height of the video for the window size packed in lParam, at the player's width/height ratio
        int CalcWindowSize(IntPtr lParam)
        {
            int width = lParam.ToInt32() & 0xFFFF;
            int height = lParam.ToInt32() >> 16;
            return w > 0 && h > 0 ? width * h / w : height;
        }

        // resize without an EVR display: the element itself
        int ResizeElement(short width, short height)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                Width = width;
                Height = height;
            }));
            return 0;
        }
        #endregion

        #region Microphone and line-in
        // starts the microphone capture: levels (left = mic 1, right = mic 2), pitch, the mic recording
        void ManageMic()
        {
            if (micCapture != null)
            {
                return;
            }
            MMDevice mic = NamedDevice(DataFlow.Capture, pi.Mic1);
            micCapture = mic != null ? new WasapiCapture(mic) : new WasapiCapture();
            // in the mixer's format (WASAPI converts): at the device's own rate the microphone would fall behind the output
            micCapture.WaveFormat = _out.WaveFormat;
            micWaveFormat = micCapture.WaveFormat;
            micCapture.DataAvailable += MicDataAvailable;
            micCapture.StartRecording();
        }

        void manageLineIn()
        {
            if (lineInCapture != null)
            {
                return;
            }
            MMDevice lineIn = null;
            foreach (MMDevice device in new MMDeviceEnumerator().EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active))
            {
                if (device.FriendlyName.IndexOf("Line", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    lineIn = device;
                }
            }
            // the device the audio-devices dialog named, else the last one named as a line-in
            lineIn = NamedDevice(DataFlow.Capture, pi.LineIn) ?? lineIn;
            lineInCapture = lineIn != null ? new WasapiCapture(lineIn) : new WasapiCapture();
            lineInCapture.WaveFormat = _out.WaveFormat;
            lineInWaveFormat = lineInCapture.WaveFormat;
            lineInCapture.DataAvailable += LineInDataAvailable;
            lineInCapture.StartRecording();
        }

        // the active endpoint the audio-devices dialog saved under this name (as it lists them), null when none or gone
        static MMDevice NamedDevice(DataFlow flow, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                foreach (MMDevice device in new MMDeviceEnumerator().EnumerateAudioEndPoints(flow, DeviceState.Active))
                {
                    if (A.AV.AB(device) + " (" + device.FriendlyName == name)
                    {
                        return device;
                    }
                }
            }
            return null;
        }

        void Wave1EnableAsyn()
        {
            Task task = Task.Factory.StartNew(() =>
            {
                StopCapture(ref lineInCapture, LineInDataAvailable);
                LineInVolumeChanged?.Invoke(this, new VolumeEventArgs { Left = 0 });
            });
        }

        // a capture stops: its data no longer reaches the handler, and the device is let go
        static void StopCapture(ref WasapiCapture field, EventHandler<WaveInEventArgs> handler)
        {
            WasapiCapture capture = field;
            field = null;
            if (capture != null)
            {
                capture.DataAvailable -= handler;
                capture.StopRecording();
                capture.Dispose();
            }
        }

        // the microphone switched on while recording: its file starts too
        static void MP3BitRate(VIPplayer player)
        {
            if (player.recorderMicVocals == null && player.appConfig.EnableAudioRecord == 1)
            {
                player.recorderMicVocals = new WaveFileWriter(player.appConfig.RecordingLocation + player.filename + "micVocals" + DateTime.Now.ToShortTimeString().Replace(":", "") + "R", player.micWaveFormat);
            }
        }

        unsafe void MicDataAvailable(object sender, WaveInEventArgs e)
        {
            float[] samples = ToFloat(e.Buffer, e.BytesRecorded, micWaveFormat);
            int channels = micWaveFormat.Channels;
            Mic1VolumeEvent?.Invoke(this, new VolumeEventArgs { Left = Peak(samples, 0, channels) });
            float[] stereo = channels == 2 ? (float[])samples.Clone() : Stereo(samples, channels);
            // the voice through the microphone's VST effects, for the mixer and the files; the pitch keeps the dry voice
            micBuffers.Process(MicEffect, stereo, 0, stereo.Length);
            _out.WriteMic(stereo, stereo.Length);
            Mic2VolumeChanged?.Invoke(this, new VolumeEventArgs { Left = Peak(samples, channels > 1 ? 1 : 0, channels) });
            float[] mono = FirstChannel(samples, channels);
            fixed (float* p = mono)
            {
                micPitchTracker.SampleRate = micWaveFormat.SampleRate;
                micPitchTracker.PitchManager(p, mono.Length);
            }
            WaveFileWriter writer = recorderMicVocals;
            if (recording && writer != null)
            {
                // in the file's own format: StartRecord may have opened it before the capture started
                float[] data = writer.WaveFormat.Channels == 1 ? FirstChannel(stereo, 2) : stereo;
                writer.WriteSamples(data, 0, data.Length);
            }
        }

        void LineInDataAvailable(object sender, WaveInEventArgs e)
        {
            float[] samples = ToFloat(e.Buffer, e.BytesRecorded, lineInWaveFormat);
            LineInVolumeChanged?.Invoke(this, new VolumeEventArgs { Left = Peak(samples, 0, lineInWaveFormat.Channels) });
            WaveFileWriter writer = recorderLineinVocals;
            if (recording && writer != null)
            {
                int channels = lineInWaveFormat.Channels;
                float[] data = writer.WaveFormat.Channels == channels ? samples : (writer.WaveFormat.Channels == 2 ? Stereo(samples, channels) : FirstChannel(samples, channels));
                writer.WriteSamples(data, 0, data.Length);
            }
            AACWriter mix = recorderMixWAV;
            if (recording && mix != null && lineInWaveFormat.Channels == 2)
            {
                mix.WriteBuffer(samples);
            }
        }

        // 32-bit float or 16-bit PCM capture buffer → float samples
        static float[] ToFloat(byte[] buffer, int bytes, WaveFormat format)
        {
            if (format.Encoding == WaveFormatEncoding.IeeeFloat || format.BitsPerSample == 32 && format.Encoding == WaveFormatEncoding.Extensible)
            {
                float[] floats = new float[bytes / 4];
                Buffer.BlockCopy(buffer, 0, floats, 0, floats.Length * 4);
                return floats;
            }
            float[] shorts = new float[bytes / 2];
            for (int i = 0; i < shorts.Length; i++)
            {
                shorts[i] = BitConverter.ToInt16(buffer, i * 2) / 32768f;
            }
            return shorts;
        }

        static float[] FirstChannel(float[] samples, int channels)
        {
            float[] mono = new float[samples.Length / channels];
            for (int i = 0; i < mono.Length; i++)
            {
                mono[i] = samples[i * channels];
            }
            return mono;
        }

        // the first channel of each frame on both sides
        static float[] Stereo(float[] samples, int channels)
        {
            float[] stereo = new float[samples.Length / channels * 2];
            for (int i = 0; i < stereo.Length / 2; i++)
            {
                stereo[2 * i] = stereo[2 * i + 1] = samples[i * channels];
            }
            return stereo;
        }

        static float Peak(float[] samples, int channel, int channels)
        {
            float peak = 0;
            for (int i = channel; i < samples.Length; i += channels)
            {
                peak = Math.Max(peak, Math.Abs(samples[i]));
            }
            return peak;
        }
        #endregion

        #region Webcam background
        IBaseFilter webcamSource;

        // the webcam (deviceMoniker, else the first video input) rendered as the background of an audio song,
        // in the media type PreferMediaType picks from MediaTypes/MediaTypeStrings when one is picked
        static void CheckWebCam(VIPplayer player)
        {
            if (player.deviceMoniker == null)
            {
                DsDevice[] cameras = DsDevice.GetDevicesOfCat(VideoInputDeviceCategory);
                if (cameras.Length == 0)
                {
                    player.BG_IsWebCam = false;
                    return;
                }
                player.deviceMoniker = cameras[0].Mon;
            }
            object source;
            Guid filterId = typeof(IBaseFilter).GUID;
            player.deviceMoniker.BindToObject(null, null, ref filterId, out source);
            player.webcamSource = (IBaseFilter)source;
            int hr = player.m_pGraph.AddFilter(player.webcamSource, "WebCam");
            hr = player.m_pGraph.AddFilter(player.pVMR9, "VMR9");
            player.MediaTypeStrings.Clear();
            player.MediaTypes.Clear();
            IPin output = DsFindPin.ByDirection(player.webcamSource, PinDirection.Output, 0);
            IEnumMediaTypes types;
            AMMediaType[] mt = new AMMediaType[1];
            if (output != null && output.EnumMediaTypes(out types) == 0 && types != null)
            {
                while (types.Next(1, mt, IntPtr.Zero) == 0)
                {
                    player.MediaTypes.Add(mt[0]);
                    player.MediaTypeStrings.Add(mt[0].subType.ToString() + " " + mt[0].sampleSize);
                }
            }
            if (player.PreferMediaType >= 0 && player.PreferMediaType < player.MediaTypes.Count)
            {
                // the resolution chosen in the menu
                hr = player.m_pGraph.ConnectDirect(output, DsFindPin.ByDirection(player.pVMR9, PinDirection.Input, 0), player.MediaTypes[player.PreferMediaType]);
            }
            else
            {
                hr = player.m_pCaptureGraphBuilder.RenderStream(null, new Guid("{73646976-0000-0010-8000-00aa00389b71}"), player.webcamSource, null, player.pVMR9);
            }
            player.OpenUri = player.SongPath;
            player.WC_IsRunning = hr >= 0;
        }

        // the webcam again, in the media type now chosen, while a webcam song's graph runs (else its next song opens it)
        internal void RestartWebCam()
        {
            if (BG_IsWebCam && !WC_IsRunning && m_pGraph != null)
            {
                CheckWebCam(this);
            }
        }

        internal static void StopMultipleCamera(VIPplayer player)
        {
            if (player.webcamSource != null && player.m_pGraph != null)
            {
                int hr = player.m_pGraph.RemoveFilter(player.webcamSource);
            }
            SafeRelease(player.webcamSource);
            player.webcamSource = null;
            player.WC_IsRunning = false;
        }
        #endregion

        #region Dispose helpers
        void Removevideocallback()
        {
            SafeRelease(pEVRVideoDisplay);
            pEVRVideoDisplay = null;
        }

        void RemoveVideoMemoryRenderer()
        {
            SafeRelease(pVMR9);
            pVMR9 = null;
        }

        void RemoveVideoWindowless()
        {
            RemoveVideoMemoryRenderer();
            ReleaseRenderers();
        }

        void CloseInterfacesMF()
        {
            ReleaseRenderers();
            DisposeSample();
            m_pControl = null;
            m_pEvent = null;
            m_pBasicAudio = null;
            m_pCaptureGraphBuilder = null;
        }

        void ReleaseRenderers()
        {
            SafeRelease(pAudioRenderer);
            SafeRelease(pNullWaveIn);
            SafeRelease(pNullWaveMic);
            SafeRelease(pNullWaveMix);
            pAudioRenderer = pNullWaveIn = pNullWaveMic = pNullWaveMix = null;
        }

        int DisposeSample()
        {
            SafeRelease(audioGrabber1);
            SafeRelease(audioGrabber2);
            SafeRelease(audioGrabber3);
            SafeRelease(audioGrabber4);
            audioGrabber1 = audioGrabber2 = audioGrabber3 = audioGrabber4 = null;
            return 0;
        }

        // the mixer output closes
        internal void RemoveAudiocallback()
        {
            _out.OnApplicationClose(this);
            if (output != null)
            {
                output.Stop();
                output.Dispose();
                output = null;
            }
        }

        // the microphone capture stops
        void RemoveAudiocallbackMic1()
        {
            StopCapture(ref micCapture, MicDataAvailable);
            Mic1VolumeEvent?.Invoke(this, new VolumeEventArgs { Left = 0 });
        }

        static void Freem(IntPtr buffer)
        {
            if (buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        // the grabber of track n stops calling its callback, which falls silent
        void RemoveAudioCallback(ISampleGrabber grabber, int track)
        {
            if (grabber != null)
            {
                int hr = grabber.SetCallback(null, 1);
            }
            callbacks[track].IsPlaying = false;
        }

        void RemoveAudiocallbackC1()
        {
            RemoveAudioCallback(audioGrabber1, 0);
        }

        void RemoveAudiocallbackC2()
        {
            RemoveAudioCallback(audioGrabber2, 1);
        }

        void RemoveAudiocallbackC3()
        {
            RemoveAudioCallback(audioGrabber3, 2);
        }

        void RemoveAudiocallbackC4()
        {
            RemoveAudioCallback(audioGrabber4, 3);
        }

        // the VST effects on microphone 1, one per call
        void RemoveMicEffect(int index)
        {
            lock (MicEffect)
            {
                if (index < MicEffect.Count && MicEffect[index] != null)
                {
                    MicEffect[index].Dispose();
                    MicEffect[index] = null;
                }
            }
        }

        void RemoveAudiocallbackM1C1()
        {
            RemoveMicEffect(0);
        }

        void RemoveAudiocallbackM1C2()
        {
            RemoveMicEffect(1);
        }

        void RemoveAudiocallbackM1C3()
        {
            RemoveMicEffect(2);
        }

        void RemoveAudiocallbackM1C4()
        {
            RemoveMicEffect(3);
            lock (MicEffect)
            {
                MicEffect.RemoveAll(effect => effect == null);
            }
        }

        void RemoveMic1Volumecallback()
        {
            Mic1VolumeEvent = null;
        }

        // the level listeners go, and the line-in capture stops with them
        void RemoveVolumecallback()
        {
            Mic2VolumeChanged = null;
            LineInVolumeChanged = null;
            Wave1EnableAsyn();
        }
        #endregion

        #region What the rest of the program calls
        public int OpenMedia()
        {
            return OpenFile();
        }

        public void PlayMedia()
        {
            Play();
        }

        public void PauseMedia()
        {
            Pause();
        }

        public void StopMedia()
        {
            Stop();
        }

        public void no()
        {
            Pause();
        }

        public void bao()
        {
            Play();
        }

        public void SC(short width, short height)
        {
            ResizeVideo(width, height);
        }

        public MFVideoAspectRatioMode AspectRatioMode
        {
            get
            {
                return AspectRatio;
            }
            set
            {
                AspectRatio = value;
            }
        }

        public string AudioTrackName
        {
            get
            {
                return GetAudioTrack();
            }
        }

        public bool HasFilter(string name)
        {
            return FindAudioDevice(name, LegacyFilterCategory) != null;
        }

        // output latency in ms of one buffer
        public int CurrentLatency
        {
            get
            {
                return buffersize * 1000 / 44100;
            }
        }

        VIPplayer smallPlayer;

        // the small preview player beside the song list
        public VIPplayer SmallPlayer
        {
            get
            {
                if (smallPlayer == null)
                {
                    smallPlayer = new VIPplayer { pi = pi };
                }
                return smallPlayer;
            }
        }
        #endregion
    }
}
