// Stand-in for DirectShow pins (part of the DirectShowLib stand-in): a pin keeps the media types it offers,
// what it accepts, the pin it is connected to and the media type of that connection.
namespace DirectShowLib
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal interface IPinHolder
    {
        List<Pin> Pins { get; }
    }

    internal class Pin : IPin
    {
        internal readonly IBaseFilter Filter;
        internal readonly PinDirection Direction;
        internal readonly string Id;
        internal readonly List<AMMediaType> Types = new List<AMMediaType>();
        internal Func<AMMediaType, bool> Accepts = type => true;
        internal Action Connected;
        internal Action Disconnected;
        internal Pin ConnectedTo;
        internal AMMediaType MediaType;

        internal Pin(IBaseFilter filter, PinDirection direction, string id)
        {
            Filter = filter;
            Direction = direction;
            Id = id;
        }

        public int EnumMediaTypes(out IEnumMediaTypes ppEnum)
        {
            ppEnum = new MediaTypeEnumerator(Types);
            return 0;
        }

        public int QueryId(out string Id)
        {
            Id = this.Id;
            return 0;
        }

        internal void Link(Pin other, AMMediaType type)
        {
            ConnectedTo = other;
            MediaType = type.Copy();
            Connected?.Invoke();
        }

        internal void Unlink()
        {
            if (ConnectedTo == null)
            {
                return;
            }
            ConnectedTo = null;
            DsUtils.FreeAMMediaType(MediaType);
            MediaType = null;
            Disconnected?.Invoke();
        }

        // Replaces the offered types (an output pin of a transform filter follows its input connection).
        internal void Offer(params AMMediaType[] types)
        {
            foreach (AMMediaType type in Types)
            {
                DsUtils.FreeAMMediaType(type);
            }
            Types.Clear();
            Types.AddRange(types);
        }

        internal static List<Pin> Of(IBaseFilter filter)
        {
            IPinHolder holder = filter as IPinHolder;
            return holder != null ? holder.Pins : new List<Pin>();
        }
    }

    internal sealed class StreamIdPin : Pin, IMPEG2StreamIdMap
    {
        internal readonly List<int[]> Map = new List<int[]>();

        internal StreamIdPin(IBaseFilter filter, string id) : base(filter, PinDirection.Output, id)
        {
        }

        public int MapStreamId(int ulStreamId, MPEG2Program MediaSampleContent, int ulSubstreamFilterValue, int iDataOffset)
        {
            Map.Add(new int[] { ulStreamId, (int)MediaSampleContent, ulSubstreamFilterValue, iDataOffset });
            return 0;
        }
    }

    internal sealed class MediaTypeEnumerator : IEnumMediaTypes
    {
        private readonly List<AMMediaType> types;
        private int index;

        internal MediaTypeEnumerator(List<AMMediaType> types)
        {
            this.types = types;
        }

        public int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched)
        {
            int fetched = 0;
            while (fetched < cMediaTypes && index < types.Count)
            {
                ppMediaTypes[fetched] = types[index].Copy();
                fetched++;
                index++;
            }
            if (pcFetched != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcFetched, fetched);
            }
            return fetched == cMediaTypes ? 0 : 1;
        }

        public int Reset()
        {
            index = 0;
            return 0;
        }
    }
}
