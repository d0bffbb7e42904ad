/*
 * Captures a microphone through WASAPI in exclusive mode, runs each block through an optional
 * chain of VST plugins and writes the result straight into an exclusive-mode WASAPI output buffer.
 * The constructor reads gain, sync mode, bit depth and sample rate from the application settings.
 * Init must then pick the render format, open both devices and allocate the plugin buffers before
 * Play starts the worker thread. On each device event or timed wake, that thread asks CaptureMic1
 * to fill as many frames as the render buffer has free. CaptureMic1 converts 16-bit capture
 * samples to soft-clipped floats, runs the plugin chain, writes the output, feeds the pitch
 * tracker and raises Mic1DataAvailable, and Stop ends the loop and joins the thread.
 */
using System;
using System.Threading;
using NAudio.Wave;
using NAudio.CoreAudioApi;
using System.Runtime.InteropServices;
using Pitch;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows;
using System.Collections.Generic;
using MelveDex;
using Jacobi.Vst.Interop.Host;
namespace NAudio.Wave
{
    /// <summary>
    /// Plays a WASAPI microphone (capture) through its VST effects on a WASAPI output device, in exclusive mode
    /// </summary>
    public class WasapiMicOut 
    {
        #region Variables
        /// <summary>
        /// Scales a 16-bit sample into roughly -1..1: 32767 × 3.051851e-05 ≈ 1.0, so a full-scale
        /// sample maps to about 1.
        /// </summary>
        const float SHORT_TO_FLOAT = 3.051851e-05f;
        const float INT_TO_FLOAT = 4.656613e-10f;
        /// <summary>
        /// Client for the output device. Init uses it without a null check, so the constructor's
        /// device argument must not be null when Init runs.
        /// </summary>
        AudioClient audioClient;
        /// <summary>
        /// Client for the capture device. It stays null when no microphone was given, and Init also
        /// sets it to null when no capture format fits, so PlayThread and Dispose test it before
        /// use.
        /// </summary>
        AudioClient Mic1Client;
        AudioRenderClient renderClient;
        /// <summary>
        /// Capture service taken from Mic1Client in Init and handed to CaptureMic1 on every pass of
        /// the playback loop.
        /// </summary>
        AudioCaptureClient captureClient;
        IntPtr hfile;
        /// <summary>
        /// After each CaptureMic1 call these point into whichever plugin buffer pair holds the
        /// final signal. They are not copies, so the data behind them changes with the next block.
        /// </summary>
        public unsafe float* micBufferL;
        public unsafe float* micBufferR;
        /// <summary>
        /// Bytes per frame of the render format, e.g. 2 channels × 16 bits / 8 = 4.
        /// </summary>
        int frameSize;
        /// <summary>
        /// Silence written into the whole render buffer once, before the output stream starts.
        /// </summary>
        byte[] audioBuffer;
        /// <summary>
        /// Backs Volume; the constructor replaces the 10 with the GainMain setting.
        /// </summary>
        float gain = 10;
        /// <summary>
        /// Peak absolute value of the last captured block, updated by CaptureMic1 and passed along
        /// with Mic1DataAvailable.
        /// </summary>
        public float Mic1Vol = 0;
        public bool Mic1Enable = false;
        int latencyMilliseconds;
        /// <summary>
        /// In event mode this starts as the device period in milliseconds, but Init then replaces
        /// it with the length of the whole render buffer in milliseconds. PlayThread uses it for
        /// its wait timeout and its final pause.
        /// </summary>
        int refTimesPerMillisec;
        /// <summary>
        /// Taken from the SoundExclusiveMode setting: true selects event-driven output, false
        /// selects timed polling.
        /// </summary>
        bool isUsingEventSync;
        /// <summary>
        /// Auto-reset event that WASAPI signals when the output wants data; it is created only in
        /// event mode.
        /// </summary>
        EventWaitHandle frameEventWaitHandle;
        /// <summary>
        /// Written by Play, Pause and Stop on the caller's thread and read by PlayThread on every
        /// loop pass; volatile makes the worker see each change without a lock.
        /// </summary>
        private volatile PlaybackState playbackState;        
        private Thread playbackThread;
        /// <summary>
        /// Format the microphone was opened with; CaptureMic1 checks its channel count and bit
        /// depth.
        /// </summary>
        private WaveFormat waveFormat;
        /// <summary>
        /// Format the output device was opened with. Init chooses it, and CaptureMic1 uses its bit
        /// depth to select the float or 16-bit writer.
        /// </summary>
        private WaveFormat waveFormat2;
        /// <summary>
        /// Delegate list behind Mic1DataAvailable, changed only through the compare-and-swap
        /// accessors below.
        /// </summary>
        private EventHandler<FloatBufferEventArgs> mic1DataAvailable;
         SynchronizationContext syncContext;
        public int Recorded = 0;
        public int BufferSize = 0;
        public bool EnableMic1effect = false;
        /// <summary>
        /// Plugins applied to the microphone in list order; null or empty means the clipped capture
        /// is played as is.
        /// </summary>
        public List<VstPluginContext> MicEffect = null;
        public Pitch.PitchTracker pitchtrackerMic;
        /// <summary>
        /// Three separate two-in, two-out plugin buffer sets, one per BitDeep case in CaptureMic1:
        /// buffers for 0, buffers2 for 32 and buffers3 for 24.
        /// </summary>
        VSTBufferInfo buffers;
        VSTBufferInfo buffers2;
        VSTBufferInfo buffers3;

        /// <summary>
        /// Must be set before capture runs, since CaptureMic1 reads EnableNotes on every block.
        /// </summary>
        internal Config config = null;
        #endregion
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
        private static extern void CopyMemory(IntPtr memDest, IntPtr memSrc, int length);
                #region Constructors
        /// <summary>
        /// Output and microphone constructor
        /// </summary>
        /// <param name="device">Output Device</param>
        /// <param name="mic1">Microphone Device</param>
        public WasapiMicOut(MMDevice device, MMDevice mic1)
        {
            // The settings below are read only here, so later changes to them take effect only in
            // a new instance.
            this.syncContext = SynchronizationContext.Current;
            gain = MelveDex.Properties.Settings.Default.GainMain;
            isUsingEventSync = MelveDex.Properties.Settings.Default.SoundExclusiveMode;
            Mic1Multiplier = MelveDex.Properties.Settings.Default.MicGain;
            BitDeep = MelveDex.Properties.Settings.Default.InputBits;
            SampleRate = MelveDex.Properties.Settings.Default.InputSampleRate;
            // Either device may be null; the matching client then stays null.
            if (device != null)
            {
                audioClient = device.AudioClient;
            }

            if (mic1 != null)
            {
                Mic1Client = mic1.AudioClient;
            }
        }
        /// <summary>
        /// Selects both the render format in Init (0 means IEEE float, anything else 16-bit PCM)
        /// and the CaptureMic1 case that runs. Only 0, 32 and 24 capture anything.
        /// </summary>
        public int BitDeep = 0;
        /// <summary>
        /// Requested rate for the render format. PlayThread also uses SampleRate / 1000 as the
        /// smallest block worth filling.
        /// </summary>
        public int SampleRate = 0;
        public int LastFill = 0;
        public int LeftOver = 0;
        /// <summary>
        /// Add and remove use a lock-free retry loop, so subscriptions from several threads don't
        /// overwrite each other while the playback thread reads the field.
        /// </summary>
        public event EventHandler<FloatBufferEventArgs> Mic1DataAvailable
        {
            add
            {
                // Reads the current list, builds the combined list, and stores it only if the
                // field still holds what was read. If another thread changed it in between,
                // CompareExchange returns the newer list and the loop retries with it.
                EventHandler<FloatBufferEventArgs> current = mic1DataAvailable, previous;
                do
                {
                    previous = current;
                    EventHandler<FloatBufferEventArgs> combined = (EventHandler<FloatBufferEventArgs>)Delegate.Combine((Delegate)previous, (Delegate)value);
                    current = Interlocked.CompareExchange<EventHandler<FloatBufferEventArgs>>(ref mic1DataAvailable, combined, previous);
                } while ((object)current != (object)previous);
            }
            remove
            {
                // Same retry loop as add, but with Delegate.Remove; removing a handler that isn't
                // subscribed leaves the list unchanged.
                EventHandler<FloatBufferEventArgs> current = mic1DataAvailable, previous;
                do
                {
                    previous = current;
                    EventHandler<FloatBufferEventArgs> combined = (EventHandler<FloatBufferEventArgs>)Delegate.Remove((Delegate)previous, (Delegate)value);
                    current = Interlocked.CompareExchange<EventHandler<FloatBufferEventArgs>>(ref mic1DataAvailable, combined, previous);
                } while ((object)current != (object)previous);
            }
        }
        /// <summary>
        /// Places three little-endian bytes in the top 24 bits of an int, then divides by
        /// int.MaxValue. For example, bytes 00 00 40 give 0x40000000 / int.MaxValue ≈ 0.5.
        /// </summary>
        private unsafe float convert24bits(byte* ptr)
        {

            int i = (ptr[2] << 24) | (ptr[1] << 16) | (ptr[0] << 8);
            return (i / (float)int.MaxValue);
        }
        /// <summary>
        /// Reads the same three-byte layout from sourceBuffer, stepping loc bytes per sample, and
        /// writes every other float of targetBuffer (indices 0, 2, 4, …) while n runs to
        /// frameCount. Each value is doubled, limited to ±1 and, inside that range, shaped by 1.5x
        /// − 0.5x³; a doubled value of 0.5 becomes 0.6875. Returns the largest value written, or 0
        /// if none is positive.
        /// </summary>
        private unsafe float mapwait32bitsFloatTo1(byte* sourceBuffer, float* targetBuffer, int frameCount, int loc)
        {
            float max = 0;
            for (int n = 0; n < frameCount; n += 2)
            {
                IntPtr wpos = (IntPtr)targetBuffer + n * 4;
                float x = (sourceBuffer[2] << 24) | (sourceBuffer[1] << 16) | (sourceBuffer[0] << 8);
                int auxgain = 2;
                *(float*)wpos = x  * auxgain;
                if (*(float*)wpos <= -1)
                    *(float*)wpos = -1;
                else
                    if (*(float*)wpos >= 1)
                        *(float*)wpos = 1;
                    else
                        *(float*)wpos = 1.5f * *(float*)wpos - 0.5f * *(float*)wpos * *(float*)wpos * *(float*)wpos;
                max = Math.Max(max, *(float*)wpos);
                sourceBuffer += loc;
            }
            return max;
        }
        /// <summary>
        /// Writes only the left channel, as packed 24-bit little-endian samples. Each float is
        /// scaled to the int range and its top three bytes are stored, so 0.5 becomes about
        /// 0x40000000, stored as the bytes 00 00 40.
        /// </summary>
        private unsafe void map24bitsFloatToInt(float* srcleft, IntPtr waveBuffer, int bufferFrameCount)
        {
            float f;
            byte* vp = (byte*)waveBuffer.ToPointer();
            for (int n = 0; n < bufferFrameCount; n++)
            {
                f = srcleft[n] * int.MaxValue;
                *vp++ = (byte)((int)f >> 8);
                *vp++ = (byte)((int)f >> 16);
                *vp++ = (byte)((int)f >> 24);
            }
        }
        // 32-bit output is IEEE float: Init picks 32 bits only as float (WaveFormatExtensible at 32 bits is float too)
        private unsafe void map32bitsFloatToInt(float* srcleft, float* srcright, IntPtr waveBuffer, int bufferFrameCount)
        {
            // Interleaves left and right as L, R, L, R…, so the device buffer must hold
            // bufferFrameCount × 8 bytes.
            float* pcmbuffer = (float*)waveBuffer.ToPointer();
            for (int n = 0; n < bufferFrameCount; n++)
            {
                *pcmbuffer++ = srcleft[n];
                *pcmbuffer++ = srcright[n];
            }
        }
        /// <summary>
        /// Interleaves left and right as 16-bit samples, scaled by short.MaxValue and truncated
        /// toward zero, so 0.5 becomes 16383. The scaling assumes samples within ±1.
        /// </summary>
        private unsafe void map16bitsFloatToInt(float* srcleft, float* srcright, IntPtr waveBuffer, int bufferFrameCount)
        {
            short* pcmBuffer = (short*)waveBuffer.ToPointer();
            for (int n = 0; n < bufferFrameCount; n++)
                 {
                     *pcmBuffer++ = (short)(srcleft[n] * short.MaxValue);
                     *pcmBuffer++ = (short)(srcright[n] * short.MaxValue);
                 }
        }
        
        #endregion
        /// <summary>
        /// Render format chosen by Init; a value set before Init does not last, because Init
        /// assigns waveFormat2 again.
        /// </summary>
        public WaveFormat waveformat
        {
            get { return waveFormat2; }
            set { waveFormat2 = value; }
        }
        #region Init
        /// <summary>
        /// Init
        /// </summary>
        public void Init()
        {
            WaveFormat outputFormat;
            WaveFormat outputFormat2;
            // SoundLatency in milliseconds becomes 100-ns units, e.g. 10 ms → 100000, and is
            // raised to the device's minimum period if smaller.
            long requestedDuration = (int)(MelveDex.Properties.Settings.Default.SoundLatency * 10000);
            if (requestedDuration < audioClient.MinimumDevicePeriod)
            {
                requestedDuration = (int)audioClient.MinimumDevicePeriod;
            }

            // BitDeep 0 asks for 32-bit IEEE float stereo; any other value asks for 16-bit PCM
            // stereo at SampleRate.
            if (BitDeep == 0)
                waveFormat2 = WaveFormat.CreateIeeeFloatWaveFormat(SampleRate, 2);
            else waveFormat2 = new WaveFormat(SampleRate, 2);
            WaveFormatExtensible closestSampleRateFormat;
            // If the device rejects that format, its suggested closest format is used when one is
            // offered. Otherwise Init tries float, then 32-, 24- and 16-bit extensible at the same
            // rate, then 44.1 kHz 16-bit mono, and throws NotSupportedException when none is
            // accepted.
            if (!audioClient.IsFormatSupported(AudioClientShareMode.Exclusive, waveFormat2, out closestSampleRateFormat))
            {
                if (closestSampleRateFormat == null)
                {
                    WaveFormat correctSampleRateFormat = WaveFormat.CreateIeeeFloatWaveFormat(SampleRate, 2);
                    if (!audioClient.IsFormatSupported(AudioClientShareMode.Exclusive, correctSampleRateFormat))
                    {
                        WaveFormatExtensible[] possibleSampleRates = new []
                                                                         {
                                                                             new WaveFormatExtensible(waveFormat2.SampleRate,32,waveFormat2.Channels),
                                                                             new WaveFormatExtensible(waveFormat2.SampleRate,24,waveFormat2.Channels),
                                                                             new WaveFormatExtensible(waveFormat2.SampleRate,16,waveFormat2.Channels),
                                                                         };
                        // Keeps the first format the device accepts; a rejected one is reset to
                        // null, so null after the loop means none fit.
                        foreach (WaveFormatExtensible sampleRateFormat in possibleSampleRates)
                        {
                            correctSampleRateFormat = sampleRateFormat;
                            if (audioClient.IsFormatSupported(AudioClientShareMode.Exclusive, correctSampleRateFormat))
                            {
                                break;
                            }
                            correctSampleRateFormat = null;
                        }
                        if (correctSampleRateFormat == null)
                        {
                            correctSampleRateFormat = new WaveFormatExtensible(44100, 16, 1);
                            if (!audioClient.IsFormatSupported(AudioClientShareMode.Exclusive, correctSampleRateFormat))
                            {
                                throw new NotSupportedException("Can't find a supported format to use");
                            }
                        }
                    }
                    waveFormat2 = correctSampleRateFormat;
                }
                else
                {
                    waveFormat2 = closestSampleRateFormat;
                }
            }
            frameSize = waveFormat2.Channels * (waveFormat2.BitsPerSample / 8);
            // The capture side is always asked for 16-bit at the render sample rate, which matches
            // CaptureMic1, whose converters only read 16-bit samples. The float case uses the
            // extensible header, the other case plain stereo.
            if (BitDeep == 0)
            {
                outputFormat = new WaveFormatExtensible(waveFormat2.SampleRate, 16, waveFormat2.Channels);
                outputFormat2 = new WaveFormatExtensible(waveFormat2.SampleRate, 16, waveFormat2.Channels);
            }
            else
            {
                outputFormat = new WaveFormat(waveFormat2.SampleRate, 16, 2);
                outputFormat2 = new WaveFormat(waveFormat2.SampleRate, 16, 2);
            }
            if (isUsingEventSync)
            {
                // In exclusive event mode WASAPI requires buffer duration and periodicity to be
                // equal, so requestedDuration is passed for both. NoPersist keeps volume and mute
                // changes from being saved.
                audioClient.Initialize(AudioClientShareMode.Exclusive, AudioClientStreamFlags.EventCallback | AudioClientStreamFlags.NoPersist, requestedDuration, requestedDuration, waveFormat2, Guid.Empty);

                // Can't get latency when using event sync
                refTimesPerMillisec = (int)(audioClient.DefaultDevicePeriod / 10000);
                // Auto-reset, so each signal wakes the playback loop once; the handle is given to
                // the client before Start.
                this.frameEventWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
                audioClient.SetEventHandle(frameEventWaitHandle.SafeWaitHandle.DangerousGetHandle());
            }
            else
            {
                // Passing 0 for duration and period lets the device use its default; the effective
                // latency is read back and sets the polling interval.
                audioClient.Initialize(AudioClientShareMode.Exclusive, AudioClientStreamFlags.NoPersist, 0, 0, waveFormat2, Guid.Empty);

                // Get back the effective latency from AudioClient
                latencyMilliseconds = (int)(audioClient.StreamLatency / 10000);
            }
            // Frame count granted by the device; every later buffer size is derived from it.
            this.BufferSize =  audioClient.BufferSize; 
            // Create Buffers
            this.refTimesPerMillisec = (BufferSize * 1000) / waveFormat2.SampleRate;
            this.renderClient = audioClient.AudioRenderClient;

            if (Mic1Client != null)
            {

                // The three candidate formats are tried in order, and the first call's out
                // parameter becomes the third candidate. The capture client gets twice
                // refTimesPerMillisec as its buffer duration. If no format is accepted, the
                // microphone is disabled and Init throws after the render client is already set
                // up.
                if (Mic1Client.IsFormatSupported(AudioClientShareMode.Exclusive, outputFormat, out closestSampleRateFormat))
                {
                    Mic1Client.Initialize(AudioClientShareMode.Exclusive, AudioClientStreamFlags.NoPersist,
                                          refTimesPerMillisec*2, 
                                          0, outputFormat, Guid.Empty);
                    this.captureClient = Mic1Client.AudioCaptureClient;
                    waveFormat = outputFormat;
                }
                else if(Mic1Client.IsFormatSupported(AudioClientShareMode.Exclusive, outputFormat2))
                {
                    Mic1Client.Initialize(AudioClientShareMode.Exclusive, AudioClientStreamFlags.NoPersist,
                                          refTimesPerMillisec*2, 0,
                                          outputFormat2, Guid.Empty);
                    this.captureClient = Mic1Client.AudioCaptureClient;
                    waveFormat = outputFormat2;
                }
                else if (Mic1Client.IsFormatSupported(AudioClientShareMode.Exclusive, closestSampleRateFormat))
                {
                    Mic1Client.Initialize(AudioClientShareMode.Exclusive, AudioClientStreamFlags.NoPersist,
                                          refTimesPerMillisec*2, 0,
                                          closestSampleRateFormat, Guid.Empty);
                    this.captureClient = Mic1Client.AudioCaptureClient;
                    waveFormat = closestSampleRateFormat;
                }
                else
                {
                    Mic1Enable = false;
                    Mic1Client = null;
                    throw new ArgumentException("Mic1 Input Format Not Supported");
                }

            }
            // Sized from the final render format, e.g. 480 frames × 4 bytes = 1920 bytes, so it
            // fills the whole render buffer.
            audioBuffer = new byte[BufferSize * frameSize];
        
            for (int i = 0; i < BufferSize * frameSize; i += 2) audioBuffer[i] = 0;
            // One buffer set per CaptureMic1 case, so each bit-depth path keeps its own plugin
            // memory.
            buffers = VSTBufferInfo.ForProcessing(2,2); //left, right , inputs and outputs
            buffers2 = VSTBufferInfo.ForProcessing(2,2); //left, right , inputs and outputs
            buffers3 = VSTBufferInfo.ForProcessing(2,2); //left, right , inputs and outputs
                       
        }
        #endregion
        /// <summary>
        /// Runs on the worker thread started by Play and loops until playbackState becomes Stopped.
        /// </summary>
        private unsafe void PlayThread()
        {
            // Any exception in capture, plugin processing or output ends this thread without being
            // reported and without changing playbackState.
            try
            {
                // Used only in event mode; when polling, the array holds null and is never waited
                // on.
                WaitHandle[] waitHandles = new WaitHandle[]{frameEventWaitHandle};
                int renderFrames;
                
                // Capture starts first. The whole render buffer is then filled with silence and
                // released, and the output stream starts only if GetBuffer returned a buffer.
                if (this.Mic1Client != null)
                    this.Mic1Client.Start();
               
                IntPtr ptr = renderClient.GetBuffer(BufferSize);
                if (ptr != IntPtr.Zero)
                {
                    Marshal.Copy(audioBuffer, 0, ptr, (int)audioBuffer.Length);
                    renderClient.ReleaseBuffer(BufferSize, AudioClientBufferFlags.None);
                    audioClient.Start();
                }
                // Each pass waits for the device event, with a timeout of twice
                // refTimesPerMillisec milliseconds, or sleeps half the stream latency when
                // polling. While Paused the loop keeps waking but writes nothing.
                while (playbackState != PlaybackState.Stopped)
                {
                    if (isUsingEventSync)
                        WaitHandle.WaitAny(waitHandles, 2 * this.refTimesPerMillisec, true);
                    else Thread.Sleep(latencyMilliseconds / 2);
                    if (playbackState == PlaybackState.Playing)
                    {
                        int numFramesAvailable=0;
                        // Free render frames are the buffer size minus the frames still queued,
                        // e.g. 480 − 300 = 180. Blocks under one millisecond of audio (48 frames
                        // at 48000 Hz) are skipped until more space frees up.
                        numFramesAvailable = BufferSize - audioClient.CurrentPadding;
                        if (numFramesAvailable >= SampleRate / 1000)
                        {
                            this.CaptureMic1(captureClient, numFramesAvailable);
                        }
                    }

                }
                // After the loop, a pause of half the buffer length gives queued audio time to
                // play. Both streams are then stopped and reset, so a later Play starts from empty
                // buffers.
                Thread.Sleep(this.refTimesPerMillisec / 2);

                audioClient.Stop();
                if (Mic1Client != null)
                    Mic1Client.Stop();

                if (playbackState == PlaybackState.Stopped)
                {
                    audioClient.Reset();
                    if (Mic1Client != null)
                        Mic1Client.Reset();
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Soft clipper applied to every captured sample. Inputs at or beyond ±2/3 become ±1, and
        /// smaller ones follow (9/4)x − (9/8)x³; for example, 0.2 gives 0.45 − 0.009 = 0.441.
        /// </summary>
        private float ClampValueToRegion(float x)
        {
            if (x <= -2f / 3f) return -1f;
            if (x >= 2f / 3f) return 1f;
            return (9f / 4f) * x - (9f / 8f) * x * x * x;

        }
        #region Play,Stop

        /// <summary>
        /// Play
        /// </summary>
        public void Play()
        {
            // From Stopped, a new worker thread is created. From Paused, only the state changes
            // and the running thread resumes writing. While Playing, nothing happens.
            if (playbackState != PlaybackState.Playing)
            {
                if (playbackState == PlaybackState.Stopped)
                {
                    playbackThread = new Thread(PlayThread);
                    playbackThread.Start();
                }
                playbackState = PlaybackState.Playing;
            }
        }

        /// <summary>
        /// Stop
        /// </summary>
        public void Stop()
        {
            // Join blocks until PlayThread has stopped and reset both clients, so Stop must not be
            // called on the worker thread itself, for example from a Mic1DataAvailable handler.
            if (playbackState != PlaybackState.Stopped)
            {
                playbackState = PlaybackState.Stopped;
                playbackThread.Join();
                playbackThread = null;
            }
        }

        /// <summary>
        /// Pause
        /// </summary>
        public void Pause()
        {
            // Only Playing can be paused. The worker thread keeps running and waking, but no
            // capture or output happens until Play.
            if (playbackState == PlaybackState.Playing)
            {
                playbackState = PlaybackState.Paused;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gain
        /// </summary>
        public float Volume
        {
            // Reads and writes gain, first loaded from the GainMain setting.
            get { return gain; }
            set { gain = value; }
        }
        /// <summary>
        /// PlaybackState
        /// </summary>
        public PlaybackState PlaybackState
        {
            get { return playbackState; }
        }

        #endregion
        /// <summary>
        /// This field initializer runs before the constructor, which replaces 18 with the MicGain
        /// setting. The value multiplies every 16-bit sample before clipping.
        /// </summary>
        public float Mic1Multiplier = 18; 
        /// <summary>
        /// Fills at most numFramesAvailable frames, the free space of the render buffer, so the
        /// output never receives more frames than it reported free.
        /// </summary>
        private unsafe void CaptureMic1(AudioCaptureClient MicClient, int numFramesAvailable)
        {
            float max = 0;
            int TotalFrameCount = 0;
            // Only the 32 and 24 cases use read to loop over packets; case 0 takes a single packet
            // per call.
            int read = MicClient.GetNextPacketSize();
            switch (this.BitDeep)
            {                
                case 0:
                    {
                        IntPtr pData ;
                        AudioClientBufferFlags flags;
                        int frameCount;
                        int renderFrames;
                        pData = MicClient.GetBuffer(out frameCount, out flags);
                        if (pData != IntPtr.Zero)
                        {
                            // Silent packets are not read; zeros are written for the same number
                            // of frames.
                            if ((flags & AudioClientBufferFlags.Silent) != AudioClientBufferFlags.Silent)
                            {
                                // Only 16-bit capture data is converted. With any other width no
                                // frames are added, and TotalFrameCount stays 0.
                                if (waveFormat.Channels == 1)
                                {
                                    if (waveFormat.BitsPerSample == 16)
                                    {
                                        short* ptr = (short*)pData.ToPointer();
                                        for (int i = 0; i < frameCount && i < numFramesAvailable; i += 1)
                                        {
                                            // Mono input is copied to both channels. For example,
                                            // 500 × 18 × SHORT_TO_FLOAT ≈ 0.275, which the clipper
                                            // turns into about 0.595.
                                            buffers.Input[0].Buffer[TotalFrameCount] = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                            buffers.Input[1].Buffer[TotalFrameCount] = buffers.Input[0].Buffer[TotalFrameCount];
                                            // i and TotalFrameCount are equal in this case, so the
                                            // peak is taken from the sample just written.
                                            if (Math.Abs(buffers.Input[0].Buffer[i]) > max)
                                                max = Math.Abs(buffers.Input[0].Buffer[i]);
                                            TotalFrameCount += 1;
                                        }
                                    }
                                }
                                else if (waveFormat.BitsPerSample == 16)
                                {
                                    short* ptr = (short*)pData.ToPointer();
                                    for (int i = 0; i < frameCount && i < numFramesAvailable; i += 1)
                                    {
                                        // Stereo input is interleaved left then right; the left
                                        // sample goes into a local first because ptr advances once
                                        // per channel.
                                        float sample = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                        buffers.Input[1].Buffer[TotalFrameCount] = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                        buffers.Input[0].Buffer[TotalFrameCount] = sample;
                                        if (Math.Abs(buffers.Input[0].Buffer[i]) > max)
                                            max = Math.Abs(buffers.Input[0].Buffer[i]);
                                        TotalFrameCount += 1;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < frameCount && i < numFramesAvailable; i += 1)
                                {
                                    buffers.Input[1].Buffer[TotalFrameCount] = 0;
                                    buffers.Input[0].Buffer[TotalFrameCount] = 0;
                                    TotalFrameCount += 1;
                                }
                            }
                            // The whole packet is released even when numFramesAvailable ended the
                            // loop early, so frames past that limit are dropped.
                            MicClient.ReleaseBuffer(frameCount);
                            Mic1Vol = max;
                        }                            
                        // Plugins alternate direction: even positions read Input and write Output,
                        // odd positions read Output and write Input. With three plugins the data
                        // goes In→Out, Out→In, In→Out, so an odd count leaves the result in Output
                        // and an even count leaves it in Input.
                        if (MicEffect != null && MicEffect.Count > 0)
                        {
                            foreach (var item in MicEffect)
                            {
                                // Block size is set to this block's frame count before each call,
                                // since the count can differ from one block to the next.
                                item.PluginCommandStub.SetBlockSize(TotalFrameCount);
                                if (MicEffect.IndexOf(item) % 2 == 0)
                                    item.PluginCommandStub.ProcessReplacing(buffers.Input, buffers.Output);
                                else item.PluginCommandStub.ProcessReplacing(buffers.Output, buffers.Input);
                            }
                            if (MicEffect.Count % 2==0)
                            {
                                micBufferL = buffers.Input[0].Buffer;
                                micBufferR = buffers.Input[1].Buffer;
                            }
                            else
                            {
                                micBufferL = buffers.Output[0].Buffer;
                                micBufferR = buffers.Output[1].Buffer;
                            }
                        }
                        else
                        { 
                            micBufferL = buffers.Input[0].Buffer;
                            micBufferR = buffers.Input[1].Buffer;
                        }
                        
                        // Space for numFramesAvailable frames is requested, but only
                        // TotalFrameCount frames are written and released, and that can be fewer.
                        // The writer is chosen by the render format's bit depth.
                        IntPtr waveBuffer = renderClient.GetBuffer(numFramesAvailable);
                        if (waveBuffer != IntPtr.Zero)
                        {
                            if (waveFormat2.BitsPerSample == 32)
                                map32bitsFloatToInt(micBufferL, micBufferR, waveBuffer, TotalFrameCount);
                            else if (waveFormat2.BitsPerSample == 16)
                                map16bitsFloatToInt(micBufferL, micBufferR, waveBuffer, TotalFrameCount);
                            renderClient.ReleaseBuffer(TotalFrameCount, AudioClientBufferFlags.None);
                        }

                        // The pitch tracker reads Input's left channel, which holds the
                        // unprocessed capture only when the chain has at most one plugin.
                        if (config.EnableNotes)
                        {
                            this.pitchtrackerMic.PitchManager(buffers.Input[0].Buffer, TotalFrameCount);
                        }

                        // Handlers run on the playback thread; the buffer behind the pointer they
                        // get is overwritten by the next block.
                        if (mic1DataAvailable != null)
                            mic1DataAvailable(this, new FloatBufferEventArgs(micBufferL, TotalFrameCount, Mic1Vol));
                   
                        break;
                    }
                // Unlike case 0, this case drains packets in a loop. It keeps calling GetBuffer
                // while GetNextPacketSize reports data and fewer than numFramesAvailable frames
                // are gathered, appending to buffers2 from index TotalFrameCount.
                case 32:
                    {
                        IntPtr pData;
                        AudioClientBufferFlags flags;
                        int frameCount;
                        int renderFrames;
                        // For example, with 180 free frames and packets of 96, the first packet
                        // adds 96 and the second adds 84; its last 12 frames are dropped when it
                        // is released.
                        while (read > 0 && TotalFrameCount < numFramesAvailable)
                        {
                            pData = MicClient.GetBuffer(out frameCount, out flags);
                            if (pData != IntPtr.Zero)
                            {
                                if ((flags & AudioClientBufferFlags.Silent) != AudioClientBufferFlags.Silent)
                                {
                                    if (waveFormat.Channels == 1)
                                    {
                                        if (waveFormat.BitsPerSample == 16)
                                        {
                                            short* ptr = (short*)pData.ToPointer();
                                            for (int i = 0; i < frameCount && TotalFrameCount < numFramesAvailable; i += 1)
                                            {
                                                buffers2.Input[0].Buffer[TotalFrameCount] = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                                buffers2.Input[1].Buffer[TotalFrameCount] = buffers2.Input[0].Buffer[TotalFrameCount];
                                                if (Math.Abs(buffers2.Input[0].Buffer[TotalFrameCount]) > max)
                                                    max = Math.Abs(buffers2.Input[0].Buffer[TotalFrameCount]);
                                                TotalFrameCount += 1;
                                            }
                                        }
                                    }
                                    else if (waveFormat.BitsPerSample == 16)
                                    {
                                        short* ptr = (short*)pData.ToPointer();
                                        for (int i = 0; i < frameCount && TotalFrameCount < numFramesAvailable; i += 1)
                                        {
                                            float sample = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                            buffers2.Input[1].Buffer[TotalFrameCount] = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                            buffers2.Input[0].Buffer[TotalFrameCount] = sample;
                                            if (Math.Abs(buffers2.Input[0].Buffer[TotalFrameCount]) > max)
                                                max = Math.Abs(buffers2.Input[0].Buffer[TotalFrameCount]);
                                            TotalFrameCount += 1;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < frameCount && TotalFrameCount < numFramesAvailable; i += 1)
                                    {
                                        buffers2.Input[1].Buffer[TotalFrameCount] = 0;
                                        buffers2.Input[0].Buffer[TotalFrameCount] = 0;
                                        TotalFrameCount += 1;
                                    }
                                }
                                MicClient.ReleaseBuffer(frameCount);
                                Mic1Vol = max;
                            }
                            // The next packet size is read here; a size of 0 ends the loop.
                            read = MicClient.GetNextPacketSize();
                        }
                        // Same alternating plugin chain as case 0, on buffers2.
                        if (MicEffect != null && MicEffect.Count > 0)
                        {
                            foreach (var item in MicEffect)
                            {
                                item.PluginCommandStub.SetBlockSize(TotalFrameCount);
                                if (MicEffect.IndexOf(item) % 2 == 0)
                                    item.PluginCommandStub.ProcessReplacing(buffers2.Input, buffers2.Output);
                                else item.PluginCommandStub.ProcessReplacing(buffers2.Output, buffers2.Input);
                            }
                            if (MicEffect.Count % 2 == 0)
                            {
                                micBufferL = buffers2.Input[0].Buffer;
                                micBufferR = buffers2.Input[1].Buffer;
                            }
                            else
                            {
                                micBufferL = buffers2.Output[0].Buffer;
                                micBufferR = buffers2.Output[1].Buffer;
                            }
                        }
                        else
                        {
                            micBufferL = buffers2.Input[0].Buffer;
                            micBufferR = buffers2.Input[1].Buffer;
                        }
                        
                        // Same output step as case 0: request the free space, write and release
                        // TotalFrameCount frames.
                        IntPtr waveBuffer = renderClient.GetBuffer(numFramesAvailable);
                        if (waveBuffer != IntPtr.Zero)
                        {
                            if (waveFormat2.BitsPerSample == 32)
                                map32bitsFloatToInt(micBufferL, micBufferR, waveBuffer, TotalFrameCount);
                            else if (waveFormat2.BitsPerSample == 16)
                                map16bitsFloatToInt(micBufferL, micBufferR, waveBuffer, TotalFrameCount);
                            
                            renderClient.ReleaseBuffer(TotalFrameCount, AudioClientBufferFlags.None);
                        }

                        if (config.EnableNotes)
                        {
                            this.pitchtrackerMic.PitchManager(buffers2.Input[0].Buffer, TotalFrameCount);
                        }
                        if (mic1DataAvailable != null)
                            mic1DataAvailable(this, new FloatBufferEventArgs(micBufferL, TotalFrameCount, Mic1Vol));
                        break;
                    }
                // Same packet loop, plugin chain and output steps as case 32, using buffers3.
                case 24:
                    {
                        IntPtr pData;
                        AudioClientBufferFlags flags;
                        int frameCount;
                        int renderFrames;
                        while (read > 0 && TotalFrameCount < numFramesAvailable)
                        {
                            pData = MicClient.GetBuffer(out frameCount, out flags);
                            if (pData != IntPtr.Zero)
                            {
                                if ((flags & AudioClientBufferFlags.Silent) != AudioClientBufferFlags.Silent)
                                {
                                    if (waveFormat.Channels == 1)
                                    {
                                        if (waveFormat.BitsPerSample == 16)
                                        {
                                            short* ptr = (short*)pData.ToPointer();
                                            for (int i = 0; i < frameCount && TotalFrameCount < numFramesAvailable; i += 1)
                                            {
                                                buffers3.Input[0].Buffer[TotalFrameCount] = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                                buffers3.Input[1].Buffer[TotalFrameCount] = buffers3.Input[0].Buffer[TotalFrameCount];
                                                if (Math.Abs(buffers3.Input[0].Buffer[TotalFrameCount]) > max)
                                                    max = Math.Abs(buffers3.Input[0].Buffer[TotalFrameCount]);
                                                TotalFrameCount += 1;
                                            }
                                        }
                                    }
                                    else if (waveFormat.BitsPerSample == 16)
                                    {
                                        short* ptr = (short*)pData.ToPointer();
                                        for (int i = 0; i < frameCount && TotalFrameCount < numFramesAvailable; i += 1)
                                        {
                                            float sample = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                            buffers3.Input[1].Buffer[TotalFrameCount] = ClampValueToRegion((*ptr++) * Mic1Multiplier * SHORT_TO_FLOAT);
                                            buffers3.Input[0].Buffer[TotalFrameCount] = sample;
                                            if (Math.Abs(buffers3.Input[0].Buffer[TotalFrameCount]) > max)
                                                max = Math.Abs(buffers3.Input[0].Buffer[TotalFrameCount]);
                                            TotalFrameCount += 1;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < frameCount && TotalFrameCount < numFramesAvailable; i += 1)
                                    {
                                        buffers3.Input[1].Buffer[TotalFrameCount] = 0;
                                        buffers3.Input[0].Buffer[TotalFrameCount] = 0;
                                        TotalFrameCount += 1;
                                    }
                                }
                                MicClient.ReleaseBuffer(frameCount);
                                Mic1Vol = max;
                            }
                            read = MicClient.GetNextPacketSize();
                        }
                        if (MicEffect != null && MicEffect.Count > 0)
                        {
                            foreach (var item in MicEffect)
                            {
                                item.PluginCommandStub.SetBlockSize(TotalFrameCount);
                                if (MicEffect.IndexOf(item) % 2 == 0)
                                    item.PluginCommandStub.ProcessReplacing(buffers3.Input, buffers3.Output);
                                else item.PluginCommandStub.ProcessReplacing(buffers3.Output, buffers3.Input);
                            }
                            if (MicEffect.Count % 2 == 0)
                            {
                                micBufferL = buffers3.Input[0].Buffer;
                                micBufferR = buffers3.Input[1].Buffer;
                            }
                            else
                            {
                                micBufferL = buffers3.Output[0].Buffer;
                                micBufferR = buffers3.Output[1].Buffer;
                            }
                        }
                        else
                        {
                            micBufferL = buffers3.Input[0].Buffer;
                            micBufferR = buffers3.Input[1].Buffer;
                        }
                        
                        IntPtr waveBuffer = renderClient.GetBuffer(numFramesAvailable);
                        if (waveBuffer != IntPtr.Zero)
                        {
                            if (waveFormat2.BitsPerSample == 32)
                                map32bitsFloatToInt(micBufferL, micBufferR, waveBuffer, TotalFrameCount);
                            else if (waveFormat2.BitsPerSample == 16)
                                map16bitsFloatToInt(micBufferL, micBufferR, waveBuffer, TotalFrameCount);
                             renderClient.ReleaseBuffer(TotalFrameCount, AudioClientBufferFlags.None);
                        }
                        if (config.EnableNotes)
                        {
                            this.pitchtrackerMic.PitchManager(buffers3.Input[0].Buffer, TotalFrameCount);
                        }
                        if (mic1DataAvailable != null)
                            mic1DataAvailable(this, new FloatBufferEventArgs(micBufferL, TotalFrameCount, Mic1Vol));
                        break;
                    }
                // Any other BitDeep value captures and writes nothing on this call.
                default:
                    break;
            }
        }

        /// <summary>
        /// Releases both audio clients and drops the service objects taken from them. Stop should
        /// come first, since the worker thread uses these clients until it exits.
        /// </summary>
        public void Dispose()
        {
            if (audioClient != null)
            {
                GC.SuppressFinalize(this);
                audioClient.Dispose();
                audioClient = null;
                renderClient = null;
            }
            // The microphone client is released on its own, so it is freed even when the output
            // client is already gone.
            if (Mic1Client != null)
            {
                Mic1Client.Dispose();
                Mic1Client = null;
                captureClient = null;
            }
        }
    }
}
