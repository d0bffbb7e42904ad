// Stand-in for DirectShowLib's GUID holders (major types, subtypes, format types of DirectShow media types).
namespace DirectShowLib
{
    using System;

    public static class MediaType
    {
        public static readonly Guid Audio = new Guid("73647561-0000-0010-8000-00aa00389b71");
        public static readonly Guid Stream = new Guid("e436eb83-524f-11ce-9f53-0020af0ba770");
        internal static readonly Guid Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
    }

    public static class MediaSubType
    {
        public static readonly Guid PCM = new Guid("00000001-0000-0010-8000-00aa00389b71");
        public static readonly Guid IEEE_FLOAT = new Guid("00000003-0000-0010-8000-00aa00389b71");
        public static readonly Guid MPEG1Audio = new Guid("e436eb87-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid DOLBY_AC3 = new Guid("e06d802c-db46-11cf-b4d1-00805f6cbbea");
    }

    public static class FormatType
    {
        public static readonly Guid WaveEx = new Guid("05589f81-c356-11ce-bf01-00aa0055595a");
    }
}
