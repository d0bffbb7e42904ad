// Stand-in for the MediaFoundation namespace of MediaFoundation.NET: the async callback the player implements,
// the service getter of the video renderer and its service GUID, the presentation descriptor type.
namespace MediaFoundation
{
    using System;

    // The player class implements it; no member of it is called.
    public interface IMFAsyncCallback
    {
    }

    public interface IMFGetService
    {
        int GetService(Guid guidService, Guid riid, out object ppvObject);
    }

    public static class MFServices
    {
        public static readonly Guid MR_VIDEO_RENDER_SERVICE = new Guid("1092a86c-ab1a-459a-a336-831fbc4d11ff");
    }

    public interface IMFPresentationDescriptor
    {
    }
}

// Stand-in for MediaFoundation.Transform of MediaFoundation.NET: the transform type the EVR is initialized with.
namespace MediaFoundation.Transform
{
    public interface IMFTransform
    {
    }
}

// Stand-in for MediaFoundation.ReadWrite of MediaFoundation.NET: the player pieces import the namespace and use
// none of its types (the sink writer AACWriter needs comes from NAudio.Wasapi); the source reader type keeps it.
namespace MediaFoundation.ReadWrite
{
    public interface IMFSourceReader
    {
    }
}
