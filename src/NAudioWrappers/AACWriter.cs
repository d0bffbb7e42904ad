/*
 * Encodes interleaved float samples into an AAC file through a Media Foundation sink writer. The
 * constructor starts Media Foundation, opens the writer on the file path, registers an AAC output
 * stream and a float input type on it, then begins writing. Each WriteBuffer call wraps one block
 * of samples in a fresh buffer and sample, stamps it with a running time and a duration derived
 * from its byte size, and hands it to the writer. Close finalizes the file, and Dispose releases
 * the media types and the writer.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using NAudio.Wave;

namespace NAudio.Wave
{
    using MediaFoundation;
    using System.Runtime.InteropServices;
    using System;
    using System.IO;

    /// <summary>
    /// Writes float audio samples to an AAC file through a Media Foundation sink writer
    /// </summary>
    public class AACWriter : IDisposable
    {
        //media type of sink writer's output
        IMFMediaType _outputType = null;
        //media type of sink writer's input
        IMFMediaType _inputType = null;
        //sink writer for the output file
        IMFSinkWriter _mfWriter = null;

        // Output file name
        public string filename;
        //Stream index of writer's output
        int _streamIndex;
        /// <summary>
        /// Holds the buffer only while a WriteBuffer call runs; each call creates a new one and
        /// releases it before returning.
        /// </summary>
        IMFMediaBuffer _mfMediaBuffer;
        int _maxLength = 0;
        int _curLength = 0;
        /// <summary>
        /// Running start time given to each written sample: it starts from the constructor's value
        /// and grows by each written sample's duration, so consecutive samples abut without gaps.
        /// </summary>
        long _curBytePosition = 0;
        /// <summary>
        /// Duration of the most recently written sample, recomputed on every write from that
        /// block's byte count.
        /// </summary>
        long _duration = 0;
        /// <summary>
        /// Set while the input type is built and used as the divisor in GetDurationFromBytes; a
        /// zero here makes that long division throw DivideByZeroException.
        /// </summary>
        int _sampleRate;
        public bool IsInitialized;
        /// <summary>
        /// Constructor for AACWriter
        /// </summary>
        /// <param name="file">Complete path for output .aac file,should not be null or empty</param>
        public AACWriter(string file)
        {
            filename = file;
            // Seeds the running sample time and duration before any sample is written.
            _curBytePosition = A.WO.AB(75920);
            _duration = A.WO.AB(75924);
            //Create the output media file.
            MediaFoundationApi.Startup();
            _mfWriter = CreateSinkWriter(filename);
            _outputType = InitializeMediaType();
            // The order matters: AddStream returns the stream index that SetInputMediaType and
            // every WriteSample need, and the writer accepts samples only after BeginWriting.
            _mfWriter.AddStream(_outputType, out _streamIndex);
            _inputType = InitializeInputMediaType();
            _mfWriter.SetInputMediaType(_streamIndex, _inputType, null);
            _mfWriter.BeginWriting();
            IsInitialized = A.WO.AB(75928) != 0;
        }

        /// <summary>
        /// Describes the uncompressed float samples callers pass in; the writer converts from this
        /// type to the AAC output type added with the stream.
        /// </summary>
        IMFMediaType InitializeInputMediaType()
        {
            // The duration math uses this field, which comes from its own lookup and not from the
            // samples-per-second value set below.
            _sampleRate = A.WO.AB(75728);
            IMFMediaType mfMediaType;
            mfMediaType = MediaFoundationApi.CreateMediaType();

            mfMediaType.SetGUID(MediaFoundationAttributes.MF_MT_MAJOR_TYPE, MediaTypes.MFMediaType_Audio);
            mfMediaType.SetGUID(MediaFoundationAttributes.MF_MT_SUBTYPE, AudioSubtypes.MFAudioFormat_Float);

            //Input type of the sink writer
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_NUM_CHANNELS, A.WO.AB(75732));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_SAMPLES_PER_SECOND, A.WO.AB(75736));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_BITS_PER_SAMPLE, A.WO.AB(75740));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_PREFER_WAVEFORMATEX, A.WO.AB(75744));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_BLOCK_ALIGNMENT, A.WO.AB(75748));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_AVG_BYTES_PER_SECOND, A.WO.AB(75752));

            return mfMediaType;
        }

        /// <summary>
        /// Describes the compressed AAC stream stored in the file; it is passed to AddStream before
        /// the input type is set.
        /// </summary>
        private IMFMediaType InitializeMediaType()
        {
            IMFMediaType mfMediaType = null;
            mfMediaType = MediaFoundationApi.CreateMediaType();

            //Major Type is Audio
            mfMediaType.SetGUID(MediaFoundationAttributes.MF_MT_MAJOR_TYPE, MediaTypes.MFMediaType_Audio);
            //Media Subtype 
            mfMediaType.SetGUID(MediaFoundationAttributes.MF_MT_SUBTYPE, AudioSubtypes.MFAudioFormat_AAC);
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AAC_AUDIO_PROFILE_LEVEL_INDICATION, A.WO.AB(75756));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_NUM_CHANNELS, A.WO.AB(75760));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_BITS_PER_SAMPLE, A.WO.AB(75764));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_AVG_BYTES_PER_SECOND, A.WO.AB(75768));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_SAMPLES_PER_SECOND, A.WO.AB(75772));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AVG_BITRATE, A.WO.AB(75776));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AAC_PAYLOAD_TYPE, A.WO.AB(75780));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_BLOCK_ALIGNMENT, A.WO.AB(75784));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_PREFER_WAVEFORMATEX, A.WO.AB(75788));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_FIXED_SIZE_SAMPLES, A.WO.AB(75792));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_ALL_SAMPLES_INDEPENDENT, A.WO.AB(75796));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_COMPRESSED, A.WO.AB(75800));
            return mfMediaType;
        }

        /// <summary>
        /// Builds an MP3 output type the same way as the AAC one, differing only in subtype and
        /// attribute set.
        /// </summary>
        private IMFMediaType InitializeMediaType_MP3()
        {
            IMFMediaType mfMediaType = null;
            mfMediaType = MediaFoundationApi.CreateMediaType();
            //Major Type is Audio
            mfMediaType.SetGUID(MediaFoundationAttributes.MF_MT_MAJOR_TYPE, MediaTypes.MFMediaType_Audio);
            //Media Subtype 
            mfMediaType.SetGUID(MediaFoundationAttributes.MF_MT_SUBTYPE, AudioSubtypes.MFAudioFormat_MP3);

            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_NUM_CHANNELS, A.WO.AB(75804));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_BITS_PER_SAMPLE, A.WO.AB(75808));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_AVG_BYTES_PER_SECOND, A.WO.AB(75812));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_SAMPLES_PER_SECOND, A.WO.AB(75816));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AVG_BITRATE, A.WO.AB(75820));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_BLOCK_ALIGNMENT, A.WO.AB(75824));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_AUDIO_PREFER_WAVEFORMATEX, A.WO.AB(75828));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_FIXED_SIZE_SAMPLES, A.WO.AB(75832));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_ALL_SAMPLES_INDEPENDENT, A.WO.AB(75836));
            mfMediaType.SetUINT32(MediaFoundationAttributes.MF_MT_COMPRESSED, A.WO.AB(75840));

            return mfMediaType;
        }

        /// <summary>
        /// Completes the file through the sink writer; after this call the writer takes no more
        /// samples.
        /// </summary>
        public void Close()
        {
            _mfWriter.DoFinalize();
        }

        /// <summary>
        /// Dispose method for releasing COM objects
        /// </summary>
        public void Dispose()
        {
            // Releases only the COM references held in fields, so Close has to come first for the
            // file to be completed.
            Marshal.ReleaseComObject(_inputType);
            Marshal.ReleaseComObject(_outputType);
            Marshal.ReleaseComObject(_mfWriter);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Create sink writer for the output file
        /// </summary>
        /// <param name="outputFile">output file name with complete path</param>
        /// <returns>sink writer for writing to file</returns>
        private static IMFSinkWriter CreateSinkWriter(string outputFile)
        {
            IMFAttributes mfAttributes;

            // Creates the attribute store handed to the writer and sets its hardware-transform
            // flag.
            mfAttributes = MediaFoundationApi.CreateAttributes(A.WO.AB(75844));
            mfAttributes.SetUINT32(MediaFoundationAttributes.MF_READWRITE_ENABLE_HARDWARE_TRANSFORMS, A.WO.AB(75848));

            IMFSinkWriter sinkWriter;

            try
            {
                // With no byte stream given, the writer creates the file from the path itself and
                // picks the container from the file extension.
                MediaFoundationInterop.MFCreateSinkWriterFromURL(outputFile, null, mfAttributes, out sinkWriter);
            }
            catch (COMException)
            {
                // A failure to open the file reaches callers as an ArgumentException instead of
                // the COM error.
                throw new ArgumentException(A.VO.AB(63493));
            }
            finally
            {
                // The attributes are released whether or not the writer was created, since the
                // writer is the only object returned.
                Marshal.ReleaseComObject(mfAttributes);
            }

            return sinkWriter;
        }

        /// <summary>
        /// Writes one block of floats as a single sample; a null array throws at the Length check.
        /// </summary>
        public void WriteBuffer(float[] stereo)
        {
            // An empty block returns before any COM object is created, so nothing needs releasing.
            if(stereo.Length == 0)
            {
                return;
            }

            // The buffer size in bytes is the float count times a per-element factor.
            _mfMediaBuffer = MediaFoundationApi.CreateMemoryBuffer(stereo.Length * A.WO.AB(75852));

            int maxLength;
            IMFSample pSample;
            pSample = MediaFoundationApi.CreateSample();
            pSample.AddBuffer(_mfMediaBuffer);
            IntPtr pAudioData = IntPtr.Zero;
            int curLength;
            // Locking yields a pointer to the buffer memory and its capacity in maxLength, checked
            // next.
            _mfMediaBuffer.Lock(out pAudioData, out maxLength, out curLength);

            // Only a buffer whose capacity exceeds the threshold is filled and written; otherwise
            // it is unlocked and the block is dropped, with no time advance.
            if(maxLength > A.WO.AB(75856))
            {
                // The duration is taken from the byte count before maxLength is overwritten below.
                _duration = this.GetDurationFromBytes(stereo.Length * A.WO.AB(75860));
                maxLength = stereo.Length / A.WO.AB(75864);

                // Copies every float in the array straight into the locked memory.
                Marshal.Copy(stereo, 0, pAudioData, stereo.Length);

                // The current length tells the writer how many bytes in the buffer hold valid
                // data.
                _mfMediaBuffer.SetCurrentLength(stereo.Length * A.WO.AB(75872));
                _mfMediaBuffer.Unlock();

                pSample.SetSampleTime(_curBytePosition);
                pSample.SetSampleDuration(_duration);

                _mfWriter.WriteSample(_streamIndex, pSample);

                // Advancing by this duration makes the next sample start where this one ends.
                _curBytePosition += _duration;
            }
            else
            {
                _mfMediaBuffer.Unlock();
            }

            // The sample and buffer are released on every path, so the writer keeps only its own
            // references.
            Marshal.ReleaseComObject(pSample);
            Marshal.ReleaseComObject(_mfMediaBuffer);
        }

        /// <summary>
        /// Pointer overload of the array version; the caller must keep at least length floats
        /// readable at stereo.
        /// </summary>
        public unsafe void WriteBuffer(float* stereo, int length)
        {
            // A null pointer returns before any COM object is created.
            if( stereo == null )
            {
                return;
            }

            _mfMediaBuffer = MediaFoundationApi.CreateMemoryBuffer(length * A.WO.AB(75880));

            int maxLength;
            IMFSample pSample;
            pSample = MediaFoundationApi.CreateSample();
            pSample.AddBuffer(_mfMediaBuffer);
            IntPtr pAudioData;
            int curLength;
            _mfMediaBuffer.Lock(out pAudioData, out maxLength, out curLength);

            if(maxLength > A.WO.AB(75884))
            {
                _duration = this.GetDurationFromBytes(length * A.WO.AB(75888));
                // maxLength is reused as the count of floats still to copy.
                maxLength = length / A.WO.AB(75892);

                float* tmp = (float*)pAudioData.ToPointer();

                // The post-decrement stops the loop after exactly maxLength floats, advancing both
                // pointers by one float each pass.
                while(maxLength-- > 0)
                {
                    *tmp++ = *stereo++;
                }

                _mfMediaBuffer.SetCurrentLength(length * A.WO.AB(75912));
                _mfMediaBuffer.Unlock();

                pSample.SetSampleTime(_curBytePosition);
                pSample.SetSampleDuration(_duration);

                _mfWriter.WriteSample(_streamIndex, pSample);

                _curBytePosition += _duration;
            }
            else
            {
                _mfMediaBuffer.Unlock();
            }

            Marshal.ReleaseComObject(pSample);
            Marshal.ReleaseComObject(_mfMediaBuffer);
        }
        /// <summary>
        /// Converts a byte count into a sample duration in proportion to bytes over the sample
        /// rate.
        /// </summary>
        private long GetDurationFromBytes(int bytes)
        {
            // Both factors are widened to long before multiplying, so the product of the
            // multiplier and a large byte count cannot overflow int before division.
            return (long)A.WO.AB(75916) * (long)bytes / _sampleRate;
        }

        /// <summary>
        /// The finalizer has no body, so finalization releases nothing; cleanup happens only
        /// through Dispose, which also suppresses this finalizer.
        /// </summary>
        ~AACWriter()
        {
        }
    }
}
