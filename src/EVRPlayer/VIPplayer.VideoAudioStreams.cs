/*
 * Builds the DirectShow audio side of the player for a video file, and exposes the track list,
 * event accessors and teardown. AddAudiostreamsFromVideo loads the file into an async reader
 * source filter. For up to four source output pins it then chains a preferred decoder, a sample
 * grabber with its own audio callback, and a numbered downmixer. Each fully wired chain is
 * recorded as an AudioStream in _audiostreams, and CurrentAudioTrack is picked from the song type,
 * the swap flag and DefaultTrack. Event add/remove accessors update their backing delegates with
 * compare-exchange loops. Dispose flags stopping, releases graph and renderer interfaces according
 * to the active player kind, stops the ASIO driver, removes the callbacks and resets the audio
 * lists.
 */
using DirectShowLib;
using MediaFoundation;
using MediaFoundation.EVR;
using MediaFoundation.Misc;
using MediaFoundation.ReadWrite;
using NAudio.Dsp;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Interop;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Threading;
using System.Text;
using System.Windows.Threading;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Timer = System.Threading.Timer;
using VideoCodecReader = Seltator.Utilitaire.VideoCodecReader;
using StreamInfo = A.MpegStreamReader.StreamInfo;

namespace MelveDex.EVRPlayer
{
    public partial class VIPplayer : Image, IMFAsyncCallback, IDisposable
    {

        /// <summary>
        /// Returns true only when the file loads into the source filter and every later step
        /// through track selection finishes without throwing. Any exception after the load is
        /// swallowed and yields false. Filters already added to the graph and AudioTrackCount
        /// increments stay in place when that happens. Each audio branch also fills the matching
        /// audioCallbackN format fields and may append to _audiostreams.
        /// </summary>
        bool AddAudiostreamsFromVideo(string Filename)
        {
            // Holds each HRESULT in turn; zero is success and negative values are failures that
            // either throw or are reported by CheckHr.
            int hr = 0;
            bool AudioAdded = false;
            IBaseFilter source;


            try
            {
                // Creating the reader is the first step that can fail. In that case the user sees
                // a message box and the method returns false before anything is added to the
                // graph.
                source = (IBaseFilter)new AsyncReader();

            }
            catch { MessageBoxResult result = System.Windows.MessageBox.Show("Missing AsyncFilter (.ax) File in Instalation folder, Forgot put Files in \"Virtual True\" and then Export virtual drive? or You just don't have \"Virtual True\" installed?"); return false; }


            // Holds the decoder for the first two branches. The third and fourth branches use
            // their own locals. If PreferAudioDecoder matches none of the three decoder choices,
            // the variable keeps its earlier value.
            IBaseFilter AudioFilter = null;
            // Filled only for "DuettSong" files. Entry i becomes the name of track i, and the list
            // is also searched for DefaultTrack when the starting track is chosen.
            List<string> Audiotracknames = new List<string>();



            // The file is analysed only while IsSwap is not already true, so a swap flag set
            // earlier survives this call. The result later decides between track 1 and track 2.
            if (IsSwap != true) IsSwap = CommonStreamAnalysis(Filename);






            // The reader is disposed as soon as the codec names are copied out; only the list is
            // kept.
            if (SongType == "DuettSong")
            {
                VideoCodecReader vtr = new VideoCodecReader(Filename);
                Audiotracknames = vtr.GetCodecNames();
                vtr.Dispose();
            }
            // A negative result is only shown in a message box by CheckHr and does not stop the
            // method, so the load below is still attempted.
            hr = graphBuilder.AddFilter(source, "Source");
            CheckHr(hr, "Could not add the source filter to the graph.");



            // We have to do this everytime we switch to a different data source
            IFileSourceFilter filter = (IFileSourceFilter)source;
            // A failure here also goes through CheckHr, which does not throw; the cast on the line
            // above would already have thrown if the source lacked the interface.
            if (filter == null) { CheckHr(E_FAIL, "The source filter cannot load files."); }

            // Only a zero result enters the graph-building block. Any other result skips it and
            // returns false, and the finally block that releases source and filter belongs to that
            // block.
            hr = filter.Load(Filename, null);




            if (hr == 0)
            {
                try
                {
                    // The splitter must be in the graph before RenderStream below can use it as
                    // the sink.
                    hr = graphBuilder.AddFilter(audioSplitter, "VMR9 audio splitter");
                    DsError.ThrowExceptionForHR(hr);

                    // Renders the source's video stream into audioSplitter through the capture
                    // graph builder. Failure throws and ends in the outer catch.
                    hr = captureGraphBuilder.RenderStream(null, new Guid("{73646976-0000-0010-8000-00aa00389b71}") /*Mediatype.Video*/, source, null, audioSplitter);
                    DsError.ThrowExceptionForHR(hr);



                    // First branch: unlike the next three, its source pin is found by
                    // CommonStreamAnalysis for the Dolby AC-3 subtype rather than by pin index. A
                    // null result skips the whole branch.
                    IPin AC3outAudioPin = CommonStreamAnalysis(source as IFileSourceFilter, Filename, MediaSubType.DOLBY_AC3);

                    if (AC3outAudioPin != null)
                    {
                        // Counted as soon as the pin exists, before any connection is known to
                        // succeed.
                        AudioTrackCount += 1;


                        // The three checks are independent ifs on PreferAudioDecoder, so at most
                        // one of them assigns.
                        if (PreferAudioDecoder == AudioDecoder.FFDShow) AudioFilter = new FFDShow() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.MediaPortal) AudioFilter = new MediaPortalAC3Filter() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.LAV) AudioFilter = new LAudioFilterAsClass() as IBaseFilter;

                        hr = graphBuilder.AddFilter(AudioFilter as IBaseFilter, "Audio Decoder");
                        CheckHr(hr, "Could not add the audio decoder to the graph.");

                        // The grabber output is connected to this downmixer further down, so it
                        // must already be in the graph.
                        hr = graphBuilder.AddFilter(audioDownMixer as IBaseFilter, "Audio Downmixer");
                        DsError.ThrowExceptionForHR(hr);

                        AMMediaType mt2 = new AMMediaType();



                        // Connects source pin to decoder input. The result decides whether the
                        // decoder's output types are checked below.
                        hr = graphBuilder.Connect(AC3outAudioPin, DsFindPin.ByDirection(AudioFilter as IBaseFilter, PinDirection.Input, 0));
                        IPin audioOut1 = DsFindPin.ByDirection(AudioFilter as IBaseFilter, PinDirection.Output, 0);

                        // Copies the shared buffersize into this branch's callback before the
                        // grabber is wired.
                        audioCallback1.Buffersize = buffersize;
                        sampleGrabber1 = (ISampleGrabber)new SampleGrabber();
                        // Defaults the grabber to audio with a wave format block and PCM samples;
                        // the loop below may switch the subtype to IEEE float.
                        mt2.majorType = MediaType.Audio;
                        mt2.formatType = FormatType.WaveEx;
                        mt2.subType = MediaSubType.PCM;

                        // Runs only when the decoder was connected. The decoder's output types are
                        // walked one at a time, and the first IEEE float type found makes the
                        // grabber request float. When none is offered the grabber stays at PCM.
                        if (hr == 0)
                        {
                            AMMediaType[] mediaTypes = new AMMediaType[1];
                            IEnumMediaTypes enumMediaTypes;
                            audioOut1.EnumMediaTypes(out enumMediaTypes);
                            if (enumMediaTypes != null)
                            {
                                while (enumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                                {
                                    if (mediaTypes[0].subType == MediaSubType.IEEE_FLOAT)
                                    {
                                        mt2.subType = MediaSubType.IEEE_FLOAT;
                                        break;
                                    }
                                    DsUtils.FreeAMMediaType(mediaTypes[0]);
                                }
                                SafeRelease(enumMediaTypes);
                            }
                        }

                        // The requested type must be set on the grabber before it is added and
                        // connected, or it would not constrain the connection.
                        hr = sampleGrabber1.SetMediaType(mt2);
                        IBaseFilter grabberFilter = (IBaseFilter)sampleGrabber1;
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        hr = graphBuilder.AddFilter(grabberFilter, "Sample Grabber");
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        // Samples are not buffered, the grabber keeps running after the first
                        // sample, and callback mode 1 delivers each sample's buffer to
                        // audioCallback1. Each call runs only if the one before returned zero; any
                        // negative result throws and ends in the outer catch.
                        hr = sampleGrabber1.SetBufferSamples(false);
                        if (hr == 0) hr = sampleGrabber1.SetOneShot(false);
                        if (hr == 0) hr = sampleGrabber1.SetCallback((ISampleGrabberCB)audioCallback1, 1);
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        DsUtils.FreeAMMediaType(mt2);

                        // Decoder output to grabber input, then grabber output to downmixer input.
                        // Only the second result is kept in hr and tested below.
                        hr = graphBuilder.Connect(audioOut1, DsFindPin.ByDirection(grabberFilter, PinDirection.Input, 0));
                        hr = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter, PinDirection.Output, 0), DsFindPin.ByDirection(audioDownMixer as IBaseFilter, PinDirection.Input, 0));

                        // When the grabber-to-downmixer link succeeded, the negotiated media type
                        // is read back. Its format block is treated as WAVEFORMATEXTENSIBLE, and
                        // bit depth, subtype and subformat go to the callback so it can interpret
                        // the raw buffers.
                        if (hr == 0)
                        {
                            sampleGrabber1.GetConnectedMediaType(mt2);
                            DirectShowLib.WaveFormatExtensible format = (DirectShowLib.WaveFormatExtensible)Marshal.PtrToStructure(mt2.formatPtr, typeof(DirectShowLib.WaveFormatExtensible));
                            audioCallback1.bitpersample = format.wBitsPerSample;
                            audioCallback1.subType = mt2.subType;
                            audioCallback1.subformat = format.SubFormat;
                        }
                        DsUtils.FreeAMMediaType(mt2);



                        // Returns the first downmixer pin that is still unconnected. The stream is
                        // recorded only when there is none, so a partly wired downmixer adds no
                        // track.
                        IPin audiopin2 = DsFindPin.ByConnectionStatus(audioDownMixer as IBaseFilter,
                            PinConnectedStatus.Unconnected, 0);


                        if (audiopin2 == null)
                        {
                            // The first branch always gets id 0. In a duet song its name is the
                            // first codec name, otherwise "Sound Track: 1".
                            AudioStream ac310 = new AudioStream();
                            ac310.id = 0;
                            ac310.language = 1036;


                            if (SongType == "DuettSong")
                                ac310.Name = Audiotracknames[0];

                            else
                                ac310.Name = "Sound Track: 1";


                            // The entry is added only if the list does not already contain an
                            // equal AudioStream, so calling this again for the same file does not
                            // duplicate it.
                            if (!_audiostreams.Contains(ac310))
                                _audiostreams.Add(ac310);
                        }
                        else
                            SafeRelease(audiopin2);


                    }

                    // Releases the AC-3 pin whether or not the branch succeeded; the other
                    // branches release their pins inside their own blocks.
                    if (AC3outAudioPin != null)
                        SafeRelease(AC3outAudioPin);



                    // Second branch: source output pin 1, if present, gets its own downmixer,
                    // decoder, grabber and audioCallback2. It runs the same steps as the first
                    // branch.
                    IPin extractorAudiopin2 = DsFindPin.ByDirection(source, PinDirection.Output, 1);



                    if (extractorAudiopin2 != null)
                    {

                        AudioTrackCount += 1;



                        // A separate downmixer per branch keeps the streams on separate chains.
                        hr = graphBuilder.AddFilter(audioDownMixer2 as IBaseFilter, "Audio Downmixer2");
                        DsError.ThrowExceptionForHR(hr);



                        // A new decoder instance is created here, so the first branch's decoder is
                        // not shared.
                        if (PreferAudioDecoder == AudioDecoder.FFDShow) AudioFilter = new FFDShow() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.MediaPortal) AudioFilter = new MediaPortalAC3Filter() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.LAV) AudioFilter = new LAudioFilterAsClass() as IBaseFilter;
                        hr = graphBuilder.AddFilter(AudioFilter as IBaseFilter, "Audio Decoder");
                        CheckHr(hr, "Could not add the audio decoder to the graph.");


                        AMMediaType mt2 = new AMMediaType();

                        hr = graphBuilder.Connect(extractorAudiopin2, DsFindPin.ByDirection(AudioFilter as IBaseFilter, PinDirection.Input, 0));
                        IPin audioOut1 = DsFindPin.ByDirection(AudioFilter as IBaseFilter, PinDirection.Output, 0);

                        audioCallback2.Buffersize = buffersize;
                        sampleGrabber2 = (ISampleGrabber)new SampleGrabber();
                        mt2.majorType = MediaType.Audio;
                        mt2.formatType = FormatType.WaveEx;
                        mt2.subType = MediaSubType.PCM;

                        // Same float-over-PCM check as the first branch, applied to this branch's
                        // decoder output.
                        if (hr == 0)
                        {
                            AMMediaType[] mediaTypes = new AMMediaType[1];
                            IEnumMediaTypes enumMediaTypes;
                            audioOut1.EnumMediaTypes(out enumMediaTypes);
                            if (enumMediaTypes != null)
                            {
                                while (enumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                                {
                                    if (mediaTypes[0].subType == MediaSubType.IEEE_FLOAT)
                                    {
                                        mt2.subType = MediaSubType.IEEE_FLOAT;
                                        break;
                                    }
                                    DsUtils.FreeAMMediaType(mediaTypes[0]);
                                }
                                SafeRelease(enumMediaTypes);
                            }
                        }

                        hr = sampleGrabber2.SetMediaType(mt2);
                        IBaseFilter grabberFilter = (IBaseFilter)sampleGrabber2;
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        hr = graphBuilder.AddFilter(grabberFilter, "Sample Grabber");
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        // Same callback setup as the first branch, but it reports to
                        // audioCallback2.
                        hr = sampleGrabber2.SetBufferSamples(false);
                        if (hr == 0) hr = sampleGrabber2.SetOneShot(false);
                        if (hr == 0) hr = sampleGrabber2.SetCallback((ISampleGrabberCB)audioCallback2, 1);
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        DsUtils.FreeAMMediaType(mt2);

                        hr = graphBuilder.Connect(audioOut1, DsFindPin.ByDirection(grabberFilter, PinDirection.Input, 0));
                        hr = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter, PinDirection.Output, 0), DsFindPin.ByDirection(audioDownMixer2 as IBaseFilter, PinDirection.Input, 0));

                        if (hr == 0)
                        {
                            sampleGrabber2.GetConnectedMediaType(mt2);
                            DirectShowLib.WaveFormatExtensible format = (DirectShowLib.WaveFormatExtensible)Marshal.PtrToStructure(mt2.formatPtr, typeof(DirectShowLib.WaveFormatExtensible));
                            audioCallback2.bitpersample = format.wBitsPerSample;
                            audioCallback2.subType = mt2.subType;
                            audioCallback2.subformat = format.SubFormat;
                        }
                        DsUtils.FreeAMMediaType(mt2);



                        IPin audiopin2 = DsFindPin.ByConnectionStatus(audioDownMixer2 as IBaseFilter,
                            PinConnectedStatus.Unconnected, 0);

                        if (audiopin2 == null)
                        {
                            AudioStream aextractor2 = new AudioStream();
                            // Id 1 and the name "Sound Track: 2" or the second codec name mark
                            // this as the second track.
                            aextractor2.id = 1;
                            aextractor2.language = 3079;


                            if (SongType == "DuettSong")
                                aextractor2.Name = Audiotracknames[1];

                            else
                                aextractor2.Name = "Sound Track: 2";



                            if (!_audiostreams.Contains(aextractor2))
                            {
                                // An entry whose name is exactly "Sound Track: 1" goes to the
                                // front of the list. Outside duet songs this branch's name is
                                // always "Sound Track: 2", so it is appended. In a duet song, a
                                // codec name that happens to equal "Sound Track: 1" would be moved
                                // to the head.
                                if (aextractor2.Name == "Sound Track: 1")
                                    _audiostreams.Insert(0, aextractor2);
                                else
                                    _audiostreams.Add(aextractor2);
                            }
                        }
                        else
                            SafeRelease(audiopin2);

                        // The pin is released after its branch is wired; the graph connection does
                        // not depend on this local reference.
                        SafeRelease(extractorAudiopin2);
                    }



                    // Third branch: source output pin 2 follows the same steps with downmixer 3,
                    // its own decoder, sampleGrabber3 and audioCallback3.
                    IPin MPEGoutAudioPin = DsFindPin.ByDirection(source, PinDirection.Output, 2);


                    if (MPEGoutAudioPin != null)
                    {
                        // Kept separate from AudioFilter so the first two branches' decoder
                        // variable is left unchanged.
                        IBaseFilter MPEGfilter = null;

                        AudioTrackCount += 1;


                        hr = graphBuilder.AddFilter(audioDownMixer3 as IBaseFilter, "Audio Downmixer3");

                        DsError.ThrowExceptionForHR(hr);

                        if (PreferAudioDecoder == AudioDecoder.FFDShow) MPEGfilter = new FFDShow() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.MediaPortal) MPEGfilter = new MediaPortalAC3Filter() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.LAV) MPEGfilter = new LAudioFilterAsClass() as IBaseFilter;

                        hr = graphBuilder.AddFilter(MPEGfilter, "Audio Decoder");
                        CheckHr(hr, "Could not add the audio decoder to the graph.");

                        AMMediaType mt2 = new AMMediaType();


                        hr = graphBuilder.Connect(MPEGoutAudioPin, DsFindPin.ByDirection(MPEGfilter, PinDirection.Input, 0));
                        IPin audioOut1 = DsFindPin.ByDirection(MPEGfilter, PinDirection.Output, 0);

                        audioCallback3.Buffersize = buffersize;
                        sampleGrabber3 = (ISampleGrabber)new SampleGrabber();
                        mt2.majorType = MediaType.Audio;
                        mt2.formatType = FormatType.WaveEx;
                        mt2.subType = MediaSubType.PCM;

                        // Float is requested only if this decoder connected and offers IEEE float;
                        // otherwise the grabber asks for PCM.
                        if (hr == 0)
                        {
                            AMMediaType[] mediaTypes = new AMMediaType[1];
                            IEnumMediaTypes enumMediaTypes;
                            audioOut1.EnumMediaTypes(out enumMediaTypes);
                            if (enumMediaTypes != null)
                            {
                                while (enumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                                {
                                    if (mediaTypes[0].subType == MediaSubType.IEEE_FLOAT)
                                    {
                                        mt2.subType = MediaSubType.IEEE_FLOAT;
                                        break;
                                    }
                                    DsUtils.FreeAMMediaType(mediaTypes[0]);
                                }
                                SafeRelease(enumMediaTypes);
                            }
                        }

                        hr = sampleGrabber3.SetMediaType(mt2);
                        IBaseFilter grabberFilter = (IBaseFilter)sampleGrabber3;
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        hr = graphBuilder.AddFilter(grabberFilter, "Sample Grabber");
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        // The chained zero checks mean the callback is registered only if
                        // buffering and one-shot were both set successfully.
                        hr = sampleGrabber3.SetBufferSamples(false);
                        if (hr == 0) hr = sampleGrabber3.SetOneShot(false);
                        if (hr == 0) hr = sampleGrabber3.SetCallback((ISampleGrabberCB)audioCallback3, 1);
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        DsUtils.FreeAMMediaType(mt2);

                        hr = graphBuilder.Connect(audioOut1, DsFindPin.ByDirection(grabberFilter, PinDirection.Input, 0));
                        hr = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter, PinDirection.Output, 0), DsFindPin.ByDirection(audioDownMixer3 as IBaseFilter, PinDirection.Input, 0));

                        if (hr == 0)
                        {
                            sampleGrabber3.GetConnectedMediaType(mt2);
                            DirectShowLib.WaveFormatExtensible format = (DirectShowLib.WaveFormatExtensible)Marshal.PtrToStructure(mt2.formatPtr, typeof(DirectShowLib.WaveFormatExtensible));
                            audioCallback3.bitpersample = format.wBitsPerSample;
                            audioCallback3.subType = mt2.subType;
                            audioCallback3.subformat = format.SubFormat;
                        }
                        DsUtils.FreeAMMediaType(mt2);



                        IPin audiopin2 = DsFindPin.ByConnectionStatus(audioDownMixer3 as IBaseFilter,
                            PinConnectedStatus.Unconnected, 0);

                        if (audiopin2 == null)
                        {
                            AudioStream aextractor3 = new AudioStream();
                            // Id 2 and "Sound Track: 3", or the third codec name in a duet song.
                            aextractor3.id = 2;
                            aextractor3.language = 1053;



                            if (SongType == "DuettSong")
                                aextractor3.Name = Audiotracknames[2];

                            else
                                aextractor3.Name = "Sound Track: 3";



                            if (!_audiostreams.Contains(aextractor3))
                            {
                                // With default naming this branch is always appended, since its
                                // name is "Sound Track: 3".
                                if (aextractor3.Name == "Sound Track: 1")
                                    _audiostreams.Insert(0, aextractor3);
                                else
                                    _audiostreams.Add(aextractor3);
                            }
                        }
                        else
                            SafeRelease(audiopin2);

                        SafeRelease(MPEGoutAudioPin);

                    }



                    // Fourth and last branch: source output pin 3 with downmixer 4, sampleGrabber4
                    // and audioCallback4. Any further source pins get no chain.
                    IPin fourthAudioPin = DsFindPin.ByDirection(source, PinDirection.Output, 3);


                    if (fourthAudioPin != null)
                    {
                        AudioTrackCount += 1;
                        IBaseFilter fourthFilter = null;

                        hr = graphBuilder.AddFilter(audioDownMixer4 as IBaseFilter, "Audio Downmixer4");
                        DsError.ThrowExceptionForHR(hr);

                        if (PreferAudioDecoder == AudioDecoder.FFDShow) fourthFilter = new FFDShow() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.MediaPortal) fourthFilter = new MediaPortalAC3Filter() as IBaseFilter;
                        if (PreferAudioDecoder == AudioDecoder.LAV) fourthFilter = new LAudioFilterAsClass() as IBaseFilter;

                        hr = graphBuilder.AddFilter(fourthFilter, "Audio Decoder");
                        CheckHr(hr, "Could not add the audio decoder to the graph.");

                        AMMediaType mt2 = new AMMediaType();

                        // Connects the fourth pin to its own decoder; later steps run whether or
                        // not this link succeeded, but the type check is skipped on failure.
                        hr = graphBuilder.Connect(fourthAudioPin, DsFindPin.ByDirection(fourthFilter, PinDirection.Input, 0));
                        IPin audioOut1 = DsFindPin.ByDirection(fourthFilter, PinDirection.Output, 0);

                        audioCallback4.Buffersize = buffersize;
                        sampleGrabber4 = (ISampleGrabber)new SampleGrabber();
                        mt2.majorType = MediaType.Audio;
                        mt2.formatType = FormatType.WaveEx;
                        mt2.subType = MediaSubType.PCM;

                        if (hr == 0)
                        {
                            AMMediaType[] mediaTypes = new AMMediaType[1];
                            IEnumMediaTypes enumMediaTypes;
                            audioOut1.EnumMediaTypes(out enumMediaTypes);
                            if (enumMediaTypes != null)
                            {
                                while (enumMediaTypes.Next(1, mediaTypes, IntPtr.Zero) == 0)
                                {
                                    if (mediaTypes[0].subType == MediaSubType.IEEE_FLOAT)
                                    {
                                        mt2.subType = MediaSubType.IEEE_FLOAT;
                                        break;
                                    }
                                    DsUtils.FreeAMMediaType(mediaTypes[0]);
                                }
                                SafeRelease(enumMediaTypes);
                            }
                        }

                        hr = sampleGrabber4.SetMediaType(mt2);
                        IBaseFilter grabberFilter = (IBaseFilter)sampleGrabber4;
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        hr = graphBuilder.AddFilter(grabberFilter, "Sample Grabber");
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        // Sets up sampleGrabber4 the same way, with audioCallback4 receiving each
                        // buffer.
                        hr = sampleGrabber4.SetBufferSamples(false);
                        if (hr == 0) hr = sampleGrabber4.SetOneShot(false);
                        if (hr == 0) hr = sampleGrabber4.SetCallback((ISampleGrabberCB)audioCallback4, 1);
                        if (hr < 0) Marshal.ThrowExceptionForHR(hr);

                        DsUtils.FreeAMMediaType(mt2);

                        hr = graphBuilder.Connect(audioOut1, DsFindPin.ByDirection(grabberFilter, PinDirection.Input, 0));
                        hr = graphBuilder.Connect(DsFindPin.ByDirection(grabberFilter, PinDirection.Output, 0), DsFindPin.ByDirection(audioDownMixer4 as IBaseFilter, PinDirection.Input, 0));

                        if (hr == 0)
                        {
                            sampleGrabber4.GetConnectedMediaType(mt2);
                            DirectShowLib.WaveFormatExtensible format = (DirectShowLib.WaveFormatExtensible)Marshal.PtrToStructure(mt2.formatPtr, typeof(DirectShowLib.WaveFormatExtensible));
                            audioCallback4.bitpersample = format.wBitsPerSample;
                            audioCallback4.subType = mt2.subType;
                            audioCallback4.subformat = format.SubFormat;
                        }
                        DsUtils.FreeAMMediaType(mt2);



                        IPin audiopin2 = DsFindPin.ByConnectionStatus(audioDownMixer4 as IBaseFilter,
                            PinConnectedStatus.Unconnected, 0);

                        if (audiopin2 == null)
                        {
                            AudioStream aextractor4 = new AudioStream();
                            // Id 3 and "Sound Track: 4", or the fourth codec name in a duet song.
                            aextractor4.id = 3;
                            aextractor4.language = 1033;

                            if (SongType == "DuettSong")
                                aextractor4.Name = Audiotracknames[3];

                            else
                                aextractor4.Name = "Sound Track: 4";

                            if (!_audiostreams.Contains(aextractor4))
                            {
                                if (aextractor4.Name == "Sound Track: 1")
                                    _audiostreams.Insert(0, aextractor4);
                                else
                                    _audiostreams.Add(aextractor4);
                            }
                        }
                        else
                            SafeRelease(audiopin2);

                        SafeRelease(fourthAudioPin);
                    }



                    // Stays false until capabilities are read and a starting track is chosen, so
                    // an exception in either step still returns false.
                    AudioAdded = false;

                    // Reads the seeking capabilities of mySoundSource into opennigCapabilities; a
                    // failure throws into the catch below.
                    hr = mySoundSource.GetCapabilities(out opennigCapabilities);
                    DsError.ThrowExceptionForHR(hr);



                    // Picks the starting track. Duet: the codec name index plus one, so a
                    // DefaultTrack at index 0 gives 1 and a name not in the list gives -1 + 1 = 0.
                    // Swapped: "Left" gives 2, anything else gives 1. Not swapped: "Left" gives 0,
                    // anything else gives 1.
                    if (SongType == "DuettSong")
                        CurrentAudioTrack = Audiotracknames.IndexOf(DefaultTrack) + 1;



                    else if (IsSwap == true && DefaultTrack == "Left")
                        CurrentAudioTrack = 2;


                    else if (IsSwap == true && DefaultTrack != "Left")
                        CurrentAudioTrack = 1;


                    else if (DefaultTrack == "Left")
                        CurrentAudioTrack = 0;
                    else
                        CurrentAudioTrack = 1;

                    AudioAdded = true;
                }
                catch (Exception)
                {

                }

                finally
                {
                    // Runs after success or a swallowed exception. Both source and filter refer to
                    // the same reader object through two interfaces, and both references are
                    // released and cleared.
                    hr = SafeRelease(source);
                    source = null;
                    hr = SafeRelease(filter);
                    filter = null;
                }

            }
            return AudioAdded;
        }


        /// <summary>
        /// Returns the live _audiostreams list itself, so callers see later additions. Dispose
        /// assigns a new list, so a reference taken before Dispose keeps the old entries.
        /// </summary>
        public List<VIPplayer.AudioStream> AudioTracks
        {
            get
            {
                return _audiostreams;
            }
        }

        #region PlayStarted event
        /// <summary>
        /// Adds a subscriber without a lock. The loop reads the current delegate, builds the
        /// combined one, and swaps it in only if the field still holds what was read. If another
        /// thread changed the field meanwhile, CompareExchange returns that new value, which
        /// differs from newhandler, and the combine is retried from it.
        /// </summary>
        public event PlayerEventHandler PlayStarted
        {
            add
            {
                PlayerEventHandler handler = PlayerPlayStarted;
                PlayerEventHandler newhandler;
                do
                {
                    newhandler = handler;
                    PlayerEventHandler tempHander = (PlayerEventHandler)
                        Delegate.Combine(newhandler, value);
                    handler = Interlocked.CompareExchange<PlayerEventHandler>(
                        ref PlayerPlayStarted, tempHander, newhandler);
                } while (handler != newhandler);
            }

            // Same retry loop as add, using Delegate.Remove. Removing a handler that is not
            // subscribed leaves the list unchanged and still ends after one pass.
            remove
            {
                PlayerEventHandler handler = PlayerPlayStarted;
                PlayerEventHandler newhandler;
                do
                {
                    newhandler = handler;
                    PlayerEventHandler tempHander = (PlayerEventHandler)
                        Delegate.Remove(newhandler, value);
                    handler = Interlocked.CompareExchange<PlayerEventHandler>(
                        ref PlayerPlayStarted, tempHander, newhandler);
                } while (handler != newhandler);

            }
        }



        /// <summary>
        /// Invokes every PlayStarted subscriber synchronously on the calling thread; nothing
        /// happens when there are none.
        /// </summary>
        void OnPlayStarted(PlayerEventArgs e)
        {
            if (PlayerPlayStarted != null)
            {
                PlayerPlayStarted(this, e);
            }
        }
        #endregion

        #region MusicNoteChanged event
        /// <summary>
        /// Lock-free subscribe for MusicNoteChanged; the loop repeats until no other thread has
        /// replaced NoteEventMusic between the read and the swap.
        /// </summary>
        public event NoteEventHandler MusicNoteChanged
        {
            add
            {
                NoteEventHandler handler = NoteEventMusic;
                NoteEventHandler newhandler;
                do
                {
                    newhandler = handler;
                    NoteEventHandler tempHander = (NoteEventHandler)
                        Delegate.Combine(newhandler, value);
                    handler = Interlocked.CompareExchange<NoteEventHandler>(
                        ref NoteEventMusic, tempHander, newhandler);
                } while (handler != newhandler);
            }

            // Lock-free unsubscribe for MusicNoteChanged, retried the same way as the add
            // accessor.
            remove
            {
                NoteEventHandler handler = NoteEventMusic;
                NoteEventHandler newhandler;
                do
                {
                    newhandler = handler;
                    NoteEventHandler tempHander = (NoteEventHandler)
                        Delegate.Remove(newhandler, value);
                    handler = Interlocked.CompareExchange<NoteEventHandler>(
                        ref NoteEventMusic, tempHander, newhandler);
                } while (handler != newhandler);

            }
        }



        /// <summary>
        /// Raises MusicNoteChanged synchronously on the caller's thread when at least one handler
        /// is attached.
        /// </summary>
        void OnMusicNoteChanged(NoteEventArgs e)
        {
            if (NoteEventMusic != null)
            {
                NoteEventMusic(this, e);
            }
        }
        #endregion

        #region MicNoteChanged event
        /// <summary>
        /// Lock-free subscribe for MicNoteChanged on NoteEventMic, with the same read, combine and
        /// compare-exchange retry.
        /// </summary>
        public event NoteEventHandler MicNoteChanged
        {
            add
            {
                NoteEventHandler handler = NoteEventMic;
                NoteEventHandler newhandler;
                do
                {
                    newhandler = handler;
                    NoteEventHandler tempHander = (NoteEventHandler)
                        Delegate.Combine(newhandler, value);
                    handler = Interlocked.CompareExchange<NoteEventHandler>(
                        ref NoteEventMic, tempHander, newhandler);
                } while (handler != newhandler);
            }

            // Lock-free unsubscribe for MicNoteChanged, retried until the compare-exchange sees
            // the value it started from.
            remove
            {
                NoteEventHandler handler = NoteEventMic;
                NoteEventHandler newhandler;
                do
                {
                    newhandler = handler;
                    NoteEventHandler tempHander = (NoteEventHandler)
                        Delegate.Remove(newhandler, value);
                    handler = Interlocked.CompareExchange<NoteEventHandler>(
                        ref NoteEventMic, tempHander, newhandler);
                } while (handler != newhandler);

            }
        }



        /// <summary>
        /// Raises MicNoteChanged synchronously on the caller's thread when at least one handler is
        /// attached.
        /// </summary>
        void OnMicNoteChanged(NoteEventArgs e)
        {
            if (NoteEventMic != null)
            {
                NoteEventMic(this, e);
            }
        }
        #endregion




        /// <summary>
        /// Teardown runs in a fixed order. The stopping flag is set and resetdrives is signalled
        /// first. Graph interfaces are closed and the video callback removed next. Then the Media
        /// Foundation renderer or the windowless renderer is torn down, depending on the player
        /// kind. Looping is cleared and the ASIO driver stopped before the audio callbacks are
        /// removed.
        /// </summary>
        public void Dispose()
        {
            stopping = true;
            if (resetdrives != null) resetdrives.Set();
            CloseInterfaces();
            Removevideocallback();


            if (player == Player.MediaFoundation)
            {
                RemoveVideoMemoryRenderer();
                CloseInterfacesMF();
            }
            else
            {
                // The returned code is kept but not checked, so teardown continues whatever
                // DisposeSample reports.
                Int32 Hr = DisposeSample();
                RemoveVideoWindowless();
            }


            islooping = isloopingtemp = false;


            if (Asiodriver != null) Asiodriver.Stop();



            // Waits 100 ms after the ASIO driver is stopped and before the audio and microphone
            // callbacks and audiofloat buffers are removed.
            Thread.Sleep(100);
            RemoveAudiocallback();
            DX9ScreenHelperTemp = null;
            RemoveAudiocallbackMic1();
            Freem(audiofloat4);
            Freem(audiofloat5);
            RemoveAudiocallbackC1();
            RemoveAudiocallbackC2();
            RemoveAudiocallbackC3();
            RemoveAudiocallbackC4();
            RemoveAudiocallbackM1C1();
            RemoveAudiocallbackM1C2();
            RemoveAudiocallbackM1C3();
            RemoveAudiocallbackM1C4();
            RemoveMic1Volumecallback();
            _streamTemp = null;
            // New empty lists replace the stream info and track list rather than clearing the old
            // ones, so earlier references from AudioTracks are left untouched.
            AudioInfo = new List<StreamInfo>();
            _audiostreams = new List<AudioStream>();
            RemoveVolumecallback();

        }

        /// <summary>
        /// Reports a negative HRESULT in a message box and returns normally without throwing, so
        /// callers continue after a failure. Zero and positive codes show nothing.
        /// </summary>
        static void CheckHr(int hr, string message)
        {
            if (hr < 0)
            {
                MessageBoxResult result = MessageBox.Show(message);
            }
        }

        #region Mic1VolumeChanged event
        /// <summary>
        /// Lock-free subscribe and unsubscribe for Mic1VolumeChanged, with the same
        /// compare-exchange retry loop as the other events, on the Mic1VolumeEvent field.
        /// </summary>
        public event EventHandler<VolumeEventArgs> Mic1VolumeChanged
        {
            add
            {
                EventHandler<VolumeEventArgs> handler = Mic1VolumeEvent;
                EventHandler<VolumeEventArgs> newhandler;
                do
                {
                    newhandler = handler;
                    EventHandler<VolumeEventArgs> tempHander = (EventHandler<VolumeEventArgs>)
                        Delegate.Combine(newhandler, value);
                    handler = Interlocked.CompareExchange<EventHandler<VolumeEventArgs>>(
                        ref Mic1VolumeEvent, tempHander, newhandler);
                } while (handler != newhandler);
            }

            // Removes a handler from Mic1VolumeEvent, retrying until no other thread has changed
            // the field between the read and the swap.
            remove
            {
                EventHandler<VolumeEventArgs> handler = Mic1VolumeEvent;
                EventHandler<VolumeEventArgs> newhandler;
                do
                {
                    newhandler = handler;
                    EventHandler<VolumeEventArgs> tempHander = (EventHandler<VolumeEventArgs>)
                        Delegate.Remove(newhandler, value);
                    handler = Interlocked.CompareExchange<EventHandler<VolumeEventArgs>>(
                        ref Mic1VolumeEvent, tempHander, newhandler);
                } while (handler != newhandler);

            }
        }
        #endregion
    }
}
