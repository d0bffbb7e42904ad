/*
 * Playback-side members of the player: pitch-detection handlers that score the singer against the
 * music and drive talkbox/vocoder plugins, recording start/stop, microphone and line-in toggles,
 * track, balance, volume and position properties, and building of the DirectShow filter graph.
 * Most public calls return at once after queuing their work as a task on mainThreadScheduler, so
 * callers never see the work's result or exceptions. CreateGraph first calls ReleaseInstance to
 * obtain the shared graph and its control interfaces, then opens the media, reads track count,
 * seek capabilities and duration, applies volume, and only then sets m_state to Running.
 * StartRecord only creates writers while m_state is Running, and StopRecord releases every writer
 * so a later start can create new ones. Times exposed here are milliseconds, while the graph's
 * seeking interface uses 100-nanosecond units, hence the factors of 10000.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Jacobi.Vst.Core;
using MediaFoundation;
using MediaFoundation.EVR;
using DirectShowLib;
using NAudio.Wave;
using Pitch;

namespace MelveDex.EVRPlayer
{
    using Monitor = System.Threading.Monitor;
    public partial class VIPplayer : System.Windows.Controls.Image, IMFAsyncCallback, IDisposable
    {
        public event EventHandler<VolumeEventArgs> Mic2VolumeChanged;
        public event EventHandler<VolumeEventArgs> LineInVolumeChanged;

        /// <summary>
        /// Scores each microphone pitch against the most recent music note from
        /// pitchTracker_PitchDetected2; nothing is added until both notes exist. Only the text
        /// before the first '(' of each note string is compared, so any parenthesised suffix on
        /// either note does not affect the match.
        /// </summary>
        private void pitchTracker_PitchDetected1(Pitch.PitchTracker sender, Pitch.PitchTracker.PitchRecord record)
        {
            MicNote = MusicNote.FromModelFreq(record.Pitch, true, true);
            if(MicNote != null)
            {
                if(Music1Note != null)
                {
                    string m1 = MicNote.Split(new char[] { '(' })[0];
                    string m2 = Music1Note.Split(new char[] { '(' })[0];
                    Score += Scoring(m1, m2);
                }
            }
        }
        // the song's sung notes that were its note and those that were not, as Scoring counts them (the window's score)
        internal int Hits { get { return notesHit; } }
        internal int Misses { get { return notesMissed; } }
        /// <summary>
        /// Tracks the music's pitch; Music1Note set here is the reference that
        /// pitchTracker_PitchDetected1 scores against.
        /// </summary>
        private void pitchTracker_PitchDetected2(Pitch.PitchTracker sender, Pitch.PitchTracker.PitchRecord record)
        {
            Music1Note = MusicNote.FromModelFreq(record.Pitch, true, true);
            // WaveForm is cleared by OpenFile, so the HasPitch flag is pushed to the eight audio
            // processors once per song, on the first music pitch detected.
            if(!WaveForm)
            {
                WaveForm = true;
                wavein.HasPitch = waveout.HasPitch = mc2changes.HasPitch = mchanges.HasPitch = WaveForm;
                rev100.HasPitch = rev80.HasPitch = rev115.HasPitch = rev95.HasPitch = WaveForm;
            }
            // The cast keeps only the integer part of the pitch in the first byte of
            // musicPitchBytes.
            musicPitchBytes[0] = (byte)record.Pitch;
            if (PluginEnable)
            {
                for (int c = 0; c < MicEffect.Count; c++)
                {
                    // Only talkbox and vocoder plugins receive the shared vstEvents, and only when
                    // the music note differs from lastnote. Because lastnote is updated inside the
                    // loop, after one matching plugin is sent events for a new note, later
                    // matching plugins in the list see no change for that note.
                    if (MicEffect[c].PluginInfo.PluginID == (int)PredefinePlugin.MDA_Talkbox || MicEffect[c].PluginInfo.PluginID == (int)PredefinePlugin.MDA_Vocoder)
                    {
                        if (Music1Note != lastnote)
                        {
                            ((IVstPluginCommands20)MicEffect[c].PluginCommandStub).ProcessEvents(vstEvents);
                            lastnote = Music1Note;
                        }
                    }
                }
            }
        }
        public void StartRecord()
        {
            // Each branch creates a writer only when its field is null, so calling StartRecord
            // again while recording does not replace an open writer; recording stays false while a
            // writer is initialising.
            switch((AudioRecording)appConfig.RecordOption)
            {
                case AudioRecording.AR_MICSVOCALS:
                    // In this mode at most one mixed recorder is started: the AAC mix when the
                    // mixer and plugins are enabled, otherwise the second mix when line-in is
                    // enabled. File names join the recording folder, song file name, a tag, the
                    // short time with colons removed, and "R".
                    if(recorderMix == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running && appConfig.EnableMixer && PluginEnable)
                    {
                        recorderMix = new AACWriter(appConfig.RecordingLocation + filename + "wav" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R");
                        // Spins with Thread.Yield until the writer reports it is initialised,
                        // keeping recording false meanwhile so the flag only turns true once the
                        // writer is usable.
                        while(!recorderMix.IsInitialized)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                        recording = true;
                    }
                    else if(recorderMixWAV == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running && Wave1Enable)
                    {
                        recorderMixWAV = new AACWriter(appConfig.RecordingLocation + filename + "wav2" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R");
                        while(!recorderMixWAV.IsInitialized)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                        recording = true;
                    }
                    if(plottwo != null)
                    {
                        plottwo.Recorded = 1;
                    }
                    break;
                case AudioRecording.AR_VOCALS:
                    // Vocals mode writes microphone and line-in to separate WAV files, each in its
                    // own stream's wave format; the microphone file also needs plugins enabled.
                    if(recorderMicVocals == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running && PluginEnable)
                    {
                        recorderMicVocals = new WaveFileWriter(appConfig.RecordingLocation + filename + "micVocals" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R", micWaveFormat);
                        while(recorderMicVocals == null)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                    }
                    if(recorderLineinVocals == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running)
                    {
                        recorderLineinVocals = new WaveFileWriter(appConfig.RecordingLocation + filename + "bgMusic" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R", lineInWaveFormat);
                        while(recorderLineinVocals == null)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                    }
                    if(plottwo != null)
                    {
                        plottwo.Recorded = 1;
                    }
                    // Set at the end of the case whether or not either writer was created by this
                    // call.
                    recording = true;
                    break;
                case AudioRecording.AR_ALL:
                    // AR_ALL combines both other modes: one mixed recorder chosen as in
                    // AR_MICSVOCALS, plus the separate microphone and line-in WAV files.
                    if(recorderMix == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running && appConfig.EnableMixer && PluginEnable)
                    {
                        recorderMix = new AACWriter(appConfig.RecordingLocation + filename + "wav" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R");
                        while(!recorderMix.IsInitialized)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                        recording = true;
                    }
                    else if(recorderMixWAV == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running && Wave1Enable)
                    {
                        recorderMixWAV = new AACWriter(appConfig.RecordingLocation + filename + "wav2" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R");
                        while(!recorderMixWAV.IsInitialized)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                        recording = true;
                    }
                    if(recorderMicVocals == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running && PluginEnable)
                    {
                        recorderMicVocals = new WaveFileWriter(appConfig.RecordingLocation + filename + "micVocals" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R", micWaveFormat);
                        while(recorderMicVocals == null)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                    }
                    if(recorderLineinVocals == null && appConfig.EnableAudioRecord == 1 && m_state == PlayerState.Running)
                    {
                        recorderLineinVocals = new WaveFileWriter(appConfig.RecordingLocation + filename + "bgMusic" + System.DateTime.Now.ToShortTimeString().Replace(":","") + "R", lineInWaveFormat);
                        while(recorderLineinVocals == null)
                        {
                            System.Threading.Thread.Yield();
                            recording = false;
                        }
                        recording = true;
                    }
                    if(plottwo != null)
                    {
                        plottwo.Recorded = 1;
                    }
                    recording = true;
                    break;

            }
            // plot2 is flagged for every option, including a RecordOption that matches none of the
            // cases.
            if (plot2 != null) plot2.Recorded = true;
        }
        public void StopRecord()
        {
            // The flag is cleared and the thread sleeps 500 ms before any writer is closed, so the
            // flag change always comes before the writers are released.
            recording = false;
            if (plottwo != null) plottwo.Recorded = 0;
            Thread.Sleep(500);
            if (plot2 != null) plot2.Recorded = false;
            // Each writer is closed, disposed and set to null; the null is what lets StartRecord
            // create a fresh writer next time.
            if(recorderMix != null)
            {
                recorderMix.Close();
                recorderMix.Dispose();
                recorderMix = null;
            }
            if(recorderMicVocals != null)
            {
                recorderMicVocals.Close();
                recorderMicVocals.Dispose();
                recorderMicVocals = null;
            }
            if(recorderLineinVocals != null)
            {
                recorderLineinVocals.Close();
                recorderLineinVocals.Dispose();
                recorderLineinVocals = null;
            }
            if(recorderMixWAV != null)
            {
                recorderMixWAV.Close();
                recorderMixWAV.Dispose();
                recorderMixWAV = null;
            }
            if(plottwo != null)
            {
                plottwo.Recorded = 0;
            }
        }
        /// <summary>
        /// Enables plugin processing after the microphone is set up; if a recording is already
        /// under way, MP3BitRate is applied at once.
        /// </summary>
        public void MicStart()
        {
            ManageMic();
            PluginEnable = true;
            if(recording) MP3BitRate(this);
        }
        public void MicStop()
        { Task taskone = Task.Factory.StartNew(RemoveAudiocallbackMic1); }
        public void LineInStart()
        {
            manageLineIn();
            PluginEnable = true;
            Wave1Enable = true;
        }
        public void LineInStop()
        {
            // Wave1EnableAsyn runs before Wave1Enable is cleared.
            Wave1EnableAsyn();
            Wave1Enable = false;
        }

        /// <summary>
        /// Mixes an attenuated copy of the buffer back into itself, delayed by NumberOfSamples, and
        /// writes the first count values back in place. Example: buf [10,20,30,40], count 4,
        /// NumberOfSamples 1, volume 0.5 gives [10,25,40,55]. The tail beyond count is computed but
        /// not copied back. buf must hold at least count ints, and NumberOfSamples is expected to
        /// be between 0 and count.
        /// </summary>
        private unsafe void bufferChange(int* buf, int count, int NumberOfSamples, double volume)
        {
            int[] data = new int[count + NumberOfSamples];
            int i = 0, j = 0;
            for (i = 0; i < NumberOfSamples; i++)
            {
                data[i] = *(buf + i);
            }
            j = 0;
            while (i < count)
            {
                // Sample i gets the sample NumberOfSamples earlier scaled by volume; the cast
                // truncates toward zero.
                data[i] = *(buf + i) + (int)(*(buf + j) * volume);
                i++; j++;
            }
            while (j < count)
            {
                data[i] = (int)(*(buf + j) * volume);
                i++; j++;
            }
            System.Runtime.InteropServices.Marshal.Copy(data, 0, (IntPtr)buf, count);
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // Passes application exit to seperateAudio so it can react to the player closing.
            seperateAudio.OnApplicationClose(this);
        }

        internal MFVideoAspectRatioMode AspectRatio
        {
            get
            {
                MFVideoAspectRatioMode x;
                // The HRESULT is not checked, so on failure the returned mode is whatever the
                // native call left in x.
                int hr = NativeMethodsEVR.GetAspectRatioMode(pEVRVideoDisplay, out x);
                return x;
            }
            set
            {
                if (player == Player.MediaPlay)
                {
                    // The aspect mode is left alone for the three song types that CreateGraph
                    // opens with audioPlay instead of VideoPlay, and when there is no EVR display.
                    if (pEVRVideoDisplay != null && SongType != "mrrachmanikus61" && SongType != "mrrachmanikus62" && SongType != "mrschump")
                    {
                        int hr = NativeMethodsEVR.SetAspectRatioMode(pEVRVideoDisplay, value);
                    }
                }
                else
                {
                    if (pEVRVideoDisplay != null && SongType != "mrrachmanikus61" && SongType != "mrrachmanikus62" && SongType != "mrschump")
                    {
                        int hr = NativeMethodsEVR.SetAspectRatioMode(pEVRVideoDisplay, value);
                    }
                }
            }
        }

        public bool AutoVolume
        {
            get
            {
                // The getter reads appConfig while the setter only pushes the value to the eight
                // processors, so reading back gives the configured value, not the last one
                // assigned.
                return appConfig.EnableAutoVolume == 1;
            }
            set
            {
                wavein.AutoVolume = waveout.AutoVolume = mc2changes.AutoVolume = mchanges.AutoVolume = value;
                rev100.AutoVolume = rev80.AutoVolume = rev115.AutoVolume = rev95.AutoVolume = value;
            }
        }      

        public int OpenFile()
        {
            // Resets per-song state, then picks the playback path: MediaPlay for the three
            // mixer-style song types unless the driver is DSound, MediaFoundation otherwise. The
            // device thread runs as a queued task, so the return value is 0 unless starting that
            // task throws, in which case it is 1; the open's own outcome is not reported here.
            Action DeviceThread = DeviceThreadFuncone;
            Action DeviceThread2 = DeviceThreadFuncone;
            PlayerState RestartState;

            RestartState = PlayerState.Closed;
            int hr = 0;
            ShowMenu = false;
            try
            {
                SongMaxVolume = 100; WaveForm = false;
                MicSPL = LineinSPL = Score = 0;
                MicNote = Music1Note = null;
                // SongType is stored lower-cased so later comparisons here, in AspectRatio and in
                // CreateGraph, match regardless of the caller's case.
                AudioTrackCount = 0; SongType = SongType.ToLower();
                if ((SongType == "nhacvang" || SongType == "pm" || SongType == "publicmixer") && appConfig.AudioDriver != "DSound")
                {
                    AudioChannel = 0;
                    player = Player.MediaPlay;
                    Task task = Task.Factory.StartNew(DeviceThread, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler);
                }
                else
                {
                    AudioChannel = 0;
                    player = Player.MediaFoundation;
                    Task task = Task.Factory.StartNew(DeviceThread2, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler);
                }
                if (hr != 0)
                {
                    m_state = RestartState;
                }
            }
            catch (Exception)
            {
                return 1;
            }
            return hr;
        }
        /// <summary>
        /// Reports the current track or channel as text. With more than two tracks it gives "Track"
        /// plus the index; with exactly two it maps the track index, and with fewer it maps
        /// CurrentBalance, to "100%" or "0%". Unswapped, index or balance 0 reads "100%"; with
        /// IsSwap, 1 does. Example: IsSwap false, two tracks, CurrentAudioTrack 0 gives "100%".
        /// </summary>
        public string GetAudioTrack()
        {
            if (IsSwap)
            {
                if (AudioTrackCount > 2)
                {
                    return string.Concat("Track", CurrentAudioTrack);
                }
                else if (AudioTrackCount == 2)
                {
                    if (CurrentAudioTrack == 1)
                    {
                        return "100%";
                    }
                    return "0%";
                }
                if (CurrentBalance == 1)
                {
                    return "100%";
                }
                return "0%";
            }
            if (AudioTrackCount > 2)
            {
                return string.Concat("Track", CurrentAudioTrack);
            }
            else if (AudioTrackCount == 2)
            {
                if (CurrentAudioTrack == 0)
                {
                    return "100%";
                }
                return "0%";
            }
            if (CurrentBalance == 0)
            {
                return "100%";
            }
            return "0%";

        }
        public void SetAudioTrack(string value)
        {
            // Runs on mainThreadScheduler; when the player is Stopped it only calls CheckTask.
            // Values other than "100%", "0%" or a string starting with "audio" (any case) change
            // nothing.
            Task task = Task.Factory.StartNew(() =>
            {
                if (m_state == PlayerState.Stopped)
                { CheckTask(); return; }
                bool restart = false;
                // The "audio" path calls SetActiveAudioTrack without an index, so any number after
                // the prefix is not read here.
                if (value.ToLower().StartsWith("audio"))
                {
                    SetActiveAudioTrack();
                    restart = true;
                }
                else
                {
                    // With two or more tracks, "100%" selects track 1; with fewer, it sets
                    // CurrentBalance to 1 when swapped and 0 otherwise, the value GetAudioTrack
                    // reads back as "100%". rev100's balance is reset in both cases.
                    if (value == "100%")
                    {
                        if (AudioTrackCount >= 2)
                        {
                            SetActiveAudioTrack(1);
                            restart = true;
                        }
                        else
                        {
                            if (IsSwap)
                            {
                                CurrentBalance = 1;
                            }
                            else
                            {
                                CurrentBalance = 0;
                            }
                        }
                        if (rev100 != null)
                        {
                            rev100.Balance = 0;
                        }
                    }
                    if (value == "0%")
                    {
                        // Mirror of the "100%" case: track 0, or the opposite CurrentBalance.
                        if (AudioTrackCount >= 2)
                        {
                            SetActiveAudioTrack(0);
                            restart = true;
                        }
                        else
                        {
                            if (IsSwap)
                            {
                                CurrentBalance = 0;
                            }
                            else
                            {
                                CurrentBalance = 1;
                            }
                        }
                        if (rev100 != null)
                        {
                            rev100.Balance = 0;
                        }
                    }
                }
                // A track switch is applied by queuing a seek to the position read now and
                // starting the notify loop, so playback resumes where it was.
                if (restart)
                {
                    Tasks.Add(new Job(Command.Seek, Position));
                    Task task1 = Task.Factory.StartNew(NotifyMessageLoop);
                }
            }, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler);
        }

        public long Duration
        {
            get
            {
                // Milliseconds, set by CreateGraph only when the graph reports a positive
                // duration; otherwise the previous song's value remains.
                return Songlength;
            }
        }

        /// <summary>
        /// Play, Pause and Stop each queue their handler on mainThreadScheduler and return without
        /// waiting.
        /// </summary>
        public void Play()
        { Task taskone = Task.Factory.StartNew(DeviceThread1untwo, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler); }
        public void Pause()
        { Task taskone = Task.Factory.StartNew(DeviceThread2untwo, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler); }
        public void Stop()
        { Task taskone = Task.Factory.StartNew(DeviceThread3untwo, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler); }

        public long Position
        {
            get
            {
                long x = 0;
                // Returns 0 while Closed. On the MediaFoundation path the seek position is in 100
                // ns units, so 15,000,000 becomes 1500 ms; the other path reads Position_2.
                if (m_state != PlayerState.Closed)
                {
                    if (player == Player.MediaFoundation && mSeek != null)
                    {
                        int hr = mSeek.GetCurrentPosition(out x);
                        x = x / 10000;
                    }                        
                    else
                    {
                        x = Position_2;
                    }
                }
                return x;
            }
            set
            {
                // The seek runs later on mainThreadScheduler under m_Lock and is skipped with a
                // CheckTask call when Stopped. Using Monitor.Enter with lock_taken means the
                // finally block releases the lock only if it was actually acquired.
                Task taskone = Task.Factory.StartNew(() =>
                {
                    if ((m_state == PlayerState.Stopped))
                    { CheckTask(); return; }
                    bool lock_taken = false;
                    try
                    {
                        Monitor.Enter(m_Lock, ref lock_taken);
                        if (player == Player.MediaFoundation)
                        {
                            // Milliseconds are scaled back to 100 ns units; the start is set
                            // absolutely and the stop position is left unchanged. A failing
                            // HRESULT throws inside the task, which no caller awaits.
                            DsLong dsLong = new DsLong(value * 10000);
                            int hr = mSeek.SetPositions(dsLong, AMSeekingSeekingFlags.AbsolutePositioning, null, AMSeekingSeekingFlags.NoPositioning);
                            DsError.ThrowExceptionForHR(hr);
                        }
                        else
                        {
                            new PositionSetter { owner = this, position = value }.Apply();
                        }
                    }
                    finally
                    {
                        if (lock_taken)
                        {
                            Monitor.Exit(m_Lock);
                        }
                    }
                }, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler);
            }
        }

        public int Balance
        {
            get
            {
                // On the MediaFoundation path balance is stored as WebcamPosition, otherwise as
                // Balance_2; the setter makes the same choice while holding m_Lock.
                if (player == Player.MediaFoundation)
                {
                    return WebcamPosition;
                }
                return Balance_2;
            }
            set
            {
                bool lock_taken = false;
                try
                {
                    Monitor.Enter(m_Lock, ref lock_taken);
                    if (player == Player.MediaFoundation)
                    {
                        WebcamPosition = value;
                    }
                    else
                    {
                        Balance_2 = value;
                    }
                }
                finally
                {
                    if (lock_taken)
                    {
                        Monitor.Exit(m_Lock);
                    }
                }
            }
        }
        public double Volume
        {
            get
            {
                return CurrentAudioLevel;
            }
            set
            {
                // multiplifactor is the level relative to PredefineVolume, which CreateGraph sets
                // to 100, so a level of 80 gives wavein a factor of 0.8 and plottwo 80 / 100 =
                // 0.8.
                CurrentAudioLevel = value;
                Volume_2 = (float)CurrentAudioLevel;
                multiplifactor = Volume_2 / PredefineVolume;
                wavein.setVolume(multiplifactor);
                if (plottwo != null)
                {
                    plottwo.setVolume((float)CurrentAudioLevel / 100);
                }
            }
        }

        public void ResizeVideo(IntPtr lParam)
        {
            // Queued on mainThreadScheduler. On the MediaFoundation path the height from
            // CalcWindowSize is applied to image1 and to this control through their dispatchers;
            // VideoResizeByLParam is applied in both player modes.
            Task task = Task.Factory.StartNew(() =>
            {
                if (player == Player.MediaFoundation)
                {
                    int size = CalcWindowSize(lParam);
                    if (player == Player.MediaFoundation)
                    {
                        if(image1 != null)
                            image1.Dispatcher.BeginInvoke((Action)(() => image1.Height = size));
                        Dispatcher.BeginInvoke((Action)(() => Height = size));
                    }
                }
                new VideoResizeByLParam { owner = this, lParam = lParam }.Apply();
            }, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler);
        }
        public void ResizeVideo(short width, short height)
        {
            Action DeviceThread = DeviceThreadFuncone;
            // Sizes that are zero or negative in either dimension are ignored.
            if (width > 0 && height > 0)
            {
                Task task = Task.Factory.StartNew(new VideoResize { owner = this, width = width, height = height }.Apply, System.Threading.CancellationToken.None, TaskCreationOptions.LongRunning, mainThreadScheduler);
            }
        }

        public void SetFullScreen(bool fullscreenMode)
        {
            // Runs synchronously on the caller's thread, and the result is not checked.
            int hr = NativeMethodsEVR.SetFullscreen(pEVRVideoDisplay, fullscreenMode);
        }

        public void CycleAudioTrack()
        {
            // Cycles through 0..AudioTrackCount inclusive, so with two tracks the index goes 0, 1,
            // 2, 0. The resulting "AudioN" string takes SetAudioTrack's "audio" path.
            CurrentAudioTrack = CurrentAudioTrack + 1;
            if (CurrentAudioTrack > AudioTrackCount)
            {
                CurrentAudioTrack = 0;
            }
            string atrack = "Audio" + CurrentAudioTrack.ToString();
            SetAudioTrack(atrack);
        }

        /// <summary>
        /// Opens pUrl in the graph prepared by ReleaseInstance. On a nonzero HRESULT it marks the
        /// player Closed, reports through SetBasicGraph and returns that code; on success it sets
        /// up tracks, seeking, notification, volume and duration and returns 0 with the state
        /// Running.
        /// </summary>
        int CreateGraph(string pUrl, Guid guid)
        {
            ReleaseInstance();
            int hr = 0;
            clsid = guid;
            switch (SongType.ToLower())
            {
                // "mroevg" stops any running cameras and plays as video with CurrentBalance 1.
                case "mroevg":
                    if (WC_IsRunning)
                    {
                        StopMultipleCamera(this);
                    }
                    hr = VideoPlay(pUrl);
                    CurrentBalance = 1;
                    break;
                case "mrschump":
                case "mrrachmanikus61":
                case "mrrachmanikus62":
                    // The three audio-only song types start the webcam when a webcam background is
                    // wanted and it is not already running, set CurrentBalance to 2 and open
                    // through audioPlay.
                    if (BG_IsWebCam && !WC_IsRunning)
                    {
                        CheckWebCam(this);
                    }
                    CurrentBalance = 2;
                    hr = audioPlay(pUrl);
                    break;
                case "nhacvang":
                case "publicmixer":
                case "rbgc":
                case "rbgm":
                    if (WC_IsRunning)
                    {
                        StopMultipleCamera(this);
                    }
                    hr = VideoPlay(pUrl);
                    break;
                default:
                    if (WC_IsRunning)
                    {
                        StopMultipleCamera(this);
                    }
                    if (appConfig.AudioDriver == "DSound")
                    {
                        hr = VideoPlay(pUrl);
                    }
                    else
                    {
                        hr = VideoPlay(pUrl);
                    }
                    break;
            }
            // ConfigureGraph runs before the result is checked, so it is applied even when opening
            // failed.
            ConfigureGraph(m_pGraph);
            if (hr != 0)
            {
                m_state = PlayerState.Closed;
                SetBasicGraph(m_hwndEvent, 3, new IntPtr(hr), IntPtr.Zero);
                return hr;
            }
            // A filter-pin count of 0 is treated as two tracks, which sends GetAudioTrack and
            // SetAudioTrack through their two-track branches.
            AudioTrackCount = getFilterPin();
            if (AudioTrackCount == 0)
            {
                AudioTrackCount = 2;
            }
            // Seek capabilities and the event notify window must succeed; a failing HRESULT throws
            // out of CreateGraph.
            int hr2 = mSeek.GetCapabilities(out seekingCapabilities);
            DsError.ThrowExceptionForHR(hr2);
            hr2 = m_pEvent.SetNotifyWindow(m_hwndEvent, m_EventMsg, IntPtr.Zero);
            DsError.ThrowExceptionForHR(hr2);
            mediaelement.Tempo = Tempo;
            mediaelement.Balance = 0;
            if (appConfig.AudioDriver == "asio")
            {
                plottwo.Balance = 0;
                plottwo.player = Player.MediaPlay;
            }
            if (plottwo != null)
            {
                plottwo.AudioTrackCount = AudioTrackCount;
            }
            // Applies DefaultTrack through the queued SetAudioTrack, so it takes effect after
            // CreateGraph returns.
            SetAudioTrack(DefaultTrack);
            Volume_2 = (float)CurrentAudioLevel;
            multiplifactor = Volume_2;
            SongMaxVolume = 100;
            AudioType = 3000;
            LineinLevel = 1000;
            PredefineVolume = 100.0f;
            // PredefineVolume was just set to 100, so the second branch runs: a unity multiply
            // factor on plottwo, wavein and waveout, with the level carried by DSVolume and
            // plottwo's setVolume.
            if (PredefineVolume != 100)
            {
                canvolumn = false;
                multiplifactor = Volume_2 / PredefineVolume;
                if (plottwo != null)
                {
                    plottwo.multiplyFactor = multiplifactor;
                    plottwo.setVolume(Volume_2 / 100);
                }
                wavein.DSVolume = waveout.DSVolume = Volume_2;
                wavein.AutoVolume = appConfig.EnableAutoVolume == 1;
                wavein.setVolume(multiplifactor);
                waveout.setVolume(multiplifactor);
            }
            else
            {
                canvolumn = true;
                multiplifactor = Volume_2;
                if (plottwo != null)
                {
                    plottwo.multiplyFactor = 1.0f;
                    plottwo.setVolume(Volume_2 / 100);
                }
                wavein.DSVolume = waveout.DSVolume = Volume_2;
                wavein.AutoVolume = appConfig.EnableAutoVolume == 1;
                waveout.setVolume(1.0f);
                wavein.setVolume(1.0f);
            }
            UpdateVolume();
            long duration = 0;
            // GetDuration is in 100 ns units; dividing by 10000 stores milliseconds in Songlength.
            mSeek.GetDuration(out duration);
            if (duration > 0)
            {
                Songlength = duration / 10000;
            }
            m_state = PlayerState.Running;
            EnablePlay(IsPlaying(m_state));
            return 0;
        }

        /// <summary>
        /// Resets volume state and prepares shared graph objects before each open. The filter
        /// graph, audio renderer, null renderers and video filter are created only when their
        /// fields are null, so they are reused across songs. A new capture graph builder is
        /// attached to the graph on every call.
        /// </summary>
        void ReleaseInstance()
        {
            InitHandWebGL();
            SetPlayerValue();
            int hr = 0;
            CurrentVolume = SongMaxVolume = 100; multiplifactor = 1.0f;
            canvolumn = true;
            lPresent = lSwap = 0;
            if (m_pGraph == null)
            {
                m_pGraph = new FilterGraph() as IFilterGraph2;
            }
            if (m_pGraph != null)
            {
                // The `as` casts leave a field null when the graph does not expose that interface.
                m_pControl = m_pGraph as IMediaControl;
                m_pEvent = m_pGraph as IMediaEventEx;
                mSeek = m_pGraph as IMediaSeeking;
                m_pBasicAudio = m_pGraph as IBasicAudio;
            }
            // The DSound driver renders through a filter for DSPlaybackDevice; any other driver
            // gets null renderers for the main output, line-in, microphone and mix streams.
            if (appConfig.AudioDriver == "DSound")
            {
                if (pAudioRenderer == null)
                {
                    pAudioRenderer = CreateFilter(DSPlaybackDevice);
                }
            }
            else
            {
                if (pAudioRenderer == null)
                {
                    pAudioRenderer = (IBaseFilter)new NullRenderer();
                }
                if (pNullWaveIn == null)
                {
                    pNullWaveIn = (IBaseFilter)new NullRenderer();
                }
                if (pNullWaveMic == null)
                {
                    pNullWaveMic = (IBaseFilter)new NullRenderer();
                }
                if (pNullWaveMix == null)
                {
                    pNullWaveMix = (IBaseFilter)new NullRenderer();
                }
            }
            if(pVMR9 == null)
            {
                pVMR9 = AddFilter();
            }
            m_pCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            hr = m_pCaptureGraphBuilder.SetFiltergraph(m_pGraph);
            // A failing SetFiltergraph HRESULT throws, which aborts CreateGraph before any media
            // is opened.
            DsError.ThrowExceptionForHR(hr);
        }
    }
}
