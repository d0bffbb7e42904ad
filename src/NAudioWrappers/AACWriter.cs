using System;
using MediaFoundation.ReadWrite;
using MediaFoundation.Transform;
using MediaFoundation;
using System.Runtime.InteropServices;
using System.IO;
using NAudio.Wave;

namespace NAudio.Wave
{
    using MediaFoundation;
    using MediaFoundation.Misc;
    using MediaFoundation.Transform;
    using MediaFoundation.ReadWrite;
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
        IMFMediaBuffer _mfMediaBuffer;
        int _maxLength = 0;
        int _curLength = 0;
        long _curBytePosition = 0;
        long _duration = 0;
        int _sampleRate;
        public bool IsInitialized;
        /// <summary>
        /// Constructor for AACWriter
        /// </summary>
        /// <param name="file">Complete path for output .aac file,should not be null or empty</param>
        public AACWriter(string file)
        {
            filename = file;
            _curBytePosition = A.WO.AB(75920);
            _duration = A.WO.AB(75924);
            //Create the output media file.
            _mfWriter = CreateSinkWriter(filename);
            _outputType = InitializeMediaType();
            int hrResult = _mfWriter.AddStream(_outputType, out _streamIndex);
            _inputType = InitializeInputMediaType();
            hrResult = _mfWriter.SetInputMediaType(_streamIndex, _inputType, null);
            hrResult = _mfWriter.BeginWriting();
            IsInitialized = A.WO.AB(75928) != 0;
        }

        IMFMediaType InitializeInputMediaType()
        {
            _sampleRate = A.WO.AB(75728);
            IMFMediaType mfMediaType;
            int hr = MFExtern.MFCreateMediaType(out mfMediaType);

            hr = mfMediaType.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Audio);
            hr = mfMediaType.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, MFMediaType.Float);

            //Input type of the sink writer
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_NUM_CHANNELS, A.WO.AB(75732));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_SAMPLES_PER_SECOND, A.WO.AB(75736));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_BITS_PER_SAMPLE, A.WO.AB(75740));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_PREFER_WAVEFORMATEX, A.WO.AB(75744));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_BLOCK_ALIGNMENT, A.WO.AB(75748));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_AVG_BYTES_PER_SECOND, A.WO.AB(75752));

            return mfMediaType;
        }

        private IMFMediaType InitializeMediaType()
        {
            IMFMediaType mfMediaType = null;
            int hr = MFExtern.MFCreateMediaType(out mfMediaType);

            //Major Type is Audio
            hr = mfMediaType.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Audio);
            //Media Subtype 
            hr = mfMediaType.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, MFMediaType.AAC);
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AAC_AUDIO_PROFILE_LEVEL_INDICATION, A.WO.AB(75756));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_NUM_CHANNELS, A.WO.AB(75760));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_BITS_PER_SAMPLE, A.WO.AB(75764));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_AVG_BYTES_PER_SECOND, A.WO.AB(75768));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_SAMPLES_PER_SECOND, A.WO.AB(75772));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AVG_BITRATE, A.WO.AB(75776));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AAC_PAYLOAD_TYPE, A.WO.AB(75780));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_BLOCK_ALIGNMENT, A.WO.AB(75784));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_PREFER_WAVEFORMATEX, A.WO.AB(75788));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_FIXED_SIZE_SAMPLES, A.WO.AB(75792));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_ALL_SAMPLES_INDEPENDENT, A.WO.AB(75796));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_COMPRESSED, A.WO.AB(75800));
            return mfMediaType;
        }

        private IMFMediaType InitializeMediaType_MP3()
        {
            IMFMediaType mfMediaType = null;
            int hr = MFExtern.MFCreateMediaType(out mfMediaType);
            //Major Type is Audio
            hr = mfMediaType.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Audio);
            //Media Subtype 
            hr = mfMediaType.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, MFMediaType.MP3);

            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_NUM_CHANNELS, A.WO.AB(75804));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_BITS_PER_SAMPLE, A.WO.AB(75808));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_AVG_BYTES_PER_SECOND, A.WO.AB(75812));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_SAMPLES_PER_SECOND, A.WO.AB(75816));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AVG_BITRATE, A.WO.AB(75820));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_BLOCK_ALIGNMENT, A.WO.AB(75824));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_AUDIO_PREFER_WAVEFORMATEX, A.WO.AB(75828));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_FIXED_SIZE_SAMPLES, A.WO.AB(75832));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_ALL_SAMPLES_INDEPENDENT, A.WO.AB(75836));
            hr = mfMediaType.SetUINT32(MFAttributesClsid.MF_MT_COMPRESSED, A.WO.AB(75840));

            return mfMediaType;
        }

        public void Close()
        {
            int hr = _mfWriter.Finalize_();
        }

        /// <summary>
        /// Dispose method for releasing COM objects
        /// </summary>
        public void Dispose()
        {
            int hr = Marshal.ReleaseComObject(_inputType);
            hr = Marshal.ReleaseComObject(_outputType);
            hr = Marshal.ReleaseComObject(_mfWriter);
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

            int hr = MFExtern.MFCreateAttributes(out mfAttributes, A.WO.AB(75844));
            hr = mfAttributes.SetUINT32(MFAttributesClsid.MF_READWRITE_ENABLE_HARDWARE_TRANSFORMS, A.WO.AB(75848));

            IMFSinkWriter sinkWriter;

            try
            {
                hr = MFExtern.MFCreateSinkWriterFromURL(outputFile, null, mfAttributes, out sinkWriter);
            }
            catch (COMException)
            {
                throw new ArgumentException(A.VO.AB(63493));
            }
            finally
            {
                hr = Marshal.ReleaseComObject(mfAttributes);
            }

            return sinkWriter;
        }

        public void WriteBuffer(float[] stereo)
        {
            if(stereo.Length == 0)
            {
                return;
            }

            int hr;
            hr = MFExtern.MFCreateMemoryBuffer(stereo.Length * A.WO.AB(75852), out _mfMediaBuffer);

            int maxLength;
            IMFSample pSample;
            hr = MFExtern.MFCreateSample(out pSample);
            hr = pSample.AddBuffer(_mfMediaBuffer);
            IntPtr pAudioData = IntPtr.Zero;
            int curLength;
            hr = _mfMediaBuffer.Lock(out pAudioData, out maxLength, out curLength);

            if(maxLength > A.WO.AB(75856))
            {
                _duration = this.GetDurationFromBytes(stereo.Length * A.WO.AB(75860));
                maxLength = stereo.Length / A.WO.AB(75864);

                Marshal.Copy(stereo, 0, pAudioData, stereo.Length);

                hr = _mfMediaBuffer.SetCurrentLength(stereo.Length * A.WO.AB(75872));
                hr = _mfMediaBuffer.Unlock();

                hr = pSample.SetSampleTime(_curBytePosition);
                hr = pSample.SetSampleDuration(_duration);

                hr = _mfWriter.WriteSample(_streamIndex, pSample);

                _curBytePosition += _duration;
            }
            else
            {
                hr = _mfMediaBuffer.Unlock();
            }

            hr = Marshal.ReleaseComObject(pSample);
            hr = Marshal.ReleaseComObject(_mfMediaBuffer);
        }

        public unsafe void WriteBuffer(float* stereo, int length)
        {
            if( stereo == null )
            {
                return;
            }

            int hr;
            hr = MFExtern.MFCreateMemoryBuffer(length * A.WO.AB(75880), out _mfMediaBuffer);

            int maxLength;
            IMFSample pSample;
            hr = MFExtern.MFCreateSample(out pSample);
            hr = pSample.AddBuffer(_mfMediaBuffer);
            IntPtr pAudioData;
            int curLength;
            hr = _mfMediaBuffer.Lock(out pAudioData, out maxLength, out curLength);

            if(maxLength > A.WO.AB(75884))
            {
                _duration = this.GetDurationFromBytes(length * A.WO.AB(75888));
                maxLength = length / A.WO.AB(75892);

                float* tmp = (float*)pAudioData.ToPointer();

                while(maxLength-- > 0)
                {
                    *tmp++ = *stereo++;
                }

                hr = _mfMediaBuffer.SetCurrentLength(length * A.WO.AB(75912));
                hr = _mfMediaBuffer.Unlock();

                hr = pSample.SetSampleTime(_curBytePosition);
                hr = pSample.SetSampleDuration(_duration);

                hr = _mfWriter.WriteSample(_streamIndex, pSample);

                _curBytePosition += _duration;
            }
            else
            {
                hr = _mfMediaBuffer.Unlock();
            }

            hr = Marshal.ReleaseComObject(pSample);
            hr = Marshal.ReleaseComObject(_mfMediaBuffer);
        }
        private long GetDurationFromBytes(int bytes)
        {
            long retval = (long)A.WO.AB(75916) * (long)bytes / _sampleRate;
            return retval;
        }

        ~AACWriter()
        {
        }
    }
}
