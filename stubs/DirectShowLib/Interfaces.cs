// Stand-in for the DirectShow interfaces of DirectShowLib: only the methods MelveDex calls.
// The graph objects of this library are managed classes that implement them.
namespace DirectShowLib
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("56a86895-0ad4-11ce-b03a-0020af0ba770")]
    public interface IBaseFilter
    {
    }

    public interface IPin
    {
        int EnumMediaTypes(out IEnumMediaTypes ppEnum);

        int QueryId(out string Id);
    }

    public interface IEnumMediaTypes
    {
        int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched);

        int Reset();
    }

    public interface IFileSourceFilter
    {
        int Load(string pszFileName, AMMediaType pmt);
    }

    public interface IFilterGraph2
    {
        int AddFilter(IBaseFilter pFilter, string pName);

        int RemoveFilter(IBaseFilter pFilter);

        int Connect(IPin ppinOut, IPin ppinIn);

        int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt);

        int Abort();
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IFilterGraph2 pfg);

        int RenderStream(DsGuid PinCategory, DsGuid MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
    }

    public interface IMediaControl
    {
        int Run();

        int Pause();

        int Stop();

        int GetState(int msTimeout, out FilterState pfs);
    }

    public interface IMediaEventEx
    {
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);

        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);

        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    public interface IMediaSeeking
    {
        int GetCapabilities(out AMSeekingSeekingCapabilities pCapabilities);

        int GetDuration(out long pDuration);

        int GetStopPosition(out long pStop);

        int GetCurrentPosition(out long pCurrent);

        int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags);

        int SetRate(double dRate);
    }

    public interface IBasicAudio
    {
    }

    public interface IVideoFrameStep
    {
        int Step(int dwFrames, object pStepObject);
    }

    public interface IAMStreamSelect
    {
        int Count(out int pcStreams);

        int Info(int lIndex, out AMMediaType ppmt, out AMStreamSelectInfoFlags pdwFlags, out int plcid, out int pdwGroup, out string ppszName, out object ppObject, out object ppUnk);

        int Enable(int lIndex, AMStreamSelectEnableFlags dwFlags);
    }

    public interface ISampleGrabber
    {
        int SetOneShot(bool OneShot);

        int SetMediaType(AMMediaType pmt);

        int GetConnectedMediaType(AMMediaType pmt);

        int SetBufferSamples(bool BufferThem);

        int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
    }

    public interface ISampleGrabberCB
    {
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    public interface IMpeg2Demultiplexer
    {
        int CreateOutputPin(AMMediaType pMediaType, string pszPinName, out IPin ppIPin);
    }

    public interface IMPEG2StreamIdMap
    {
        int MapStreamId(int ulStreamId, MPEG2Program MediaSampleContent, int ulSubstreamFilterValue, int iDataOffset);
    }
}
