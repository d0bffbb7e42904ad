// Stand-in for the third-party MPEG splitter filter MMSPLITTER the player probes audio types with. A managed
// filter: its input takes the byte stream of a file reader; once connected it finds the streams of the file
// (video first, then audio; pin ids "0", "1", ...) and offers each on an output pin. It selects streams the
// way splitters do through IAMStreamSelect: one enabled stream per group (0 video, 1 audio).
namespace MelveDex.EVRPlayer
{
    using System.Collections.Generic;
    using System.Linq;
    using DirectShowLib;

    public class MMSPLITTER : IBaseFilter, IAMStreamSelect, IPinHolder
    {
        private readonly List<Pin> pins = new List<Pin>();
        private readonly List<Pin> outputs = new List<Pin>();
        private readonly List<bool> enabled = new List<bool>();

        public MMSPLITTER()
        {
            Pin input = new Pin(this, PinDirection.Input, "Input");
            input.Accepts = type => type.majorType == MediaType.Stream;
            input.Connected = () =>
            {
                List<int> ids = MpegStreams.Find(Reader.FileOf(input));
                ids = ids.FindAll(id => id >= 0xE0).Concat(ids.FindAll(id => id < 0xE0)).ToList();
                foreach (int id in ids)
                {
                    Pin output = new Pin(this, PinDirection.Output, outputs.Count.ToString());
                    output.Types.Add(MpegStreams.TypeOf(id));
                    enabled.Add(!outputs.Exists(p => Group(p) == Group(output)));
                    outputs.Add(output);
                    pins.Add(output);
                }
            };
            input.Disconnected = () =>
            {
                pins.RemoveAll(p => p.Direction == PinDirection.Output);
                outputs.Clear();
                enabled.Clear();
            };
            pins.Add(input);
        }

        List<Pin> IPinHolder.Pins => pins;

        public int Count(out int pcStreams)
        {
            pcStreams = outputs.Count;
            return 0;
        }

        public int Info(int lIndex, out AMMediaType ppmt, out AMStreamSelectInfoFlags pdwFlags, out int plcid, out int pdwGroup, out string ppszName, out object ppObject, out object ppUnk)
        {
            ppmt = null;
            pdwFlags = 0;
            plcid = 0;
            pdwGroup = 0;
            ppszName = null;
            ppObject = null;
            ppUnk = null;
            if (lIndex < 0 || lIndex >= outputs.Count)
            {
                return unchecked((int)0x80004005);
            }
            Pin output = outputs[lIndex];
            ppmt = output.Types[0].Copy();
            pdwFlags = enabled[lIndex] ? AMStreamSelectInfoFlags.Enabled : 0;
            pdwGroup = Group(output);
            ppszName = (pdwGroup == 1 ? "Audio " : "Video ") + output.Id;
            return 0;
        }

        public int Enable(int lIndex, AMStreamSelectEnableFlags dwFlags)
        {
            if (lIndex < 0 || lIndex >= outputs.Count)
            {
                return unchecked((int)0x80070057);
            }
            for (int i = 0; i < outputs.Count; i++)
            {
                if (Group(outputs[i]) == Group(outputs[lIndex]))
                {
                    enabled[i] = i == lIndex && (dwFlags & AMStreamSelectEnableFlags.Enable) != 0;
                }
            }
            return 0;
        }

        private static int Group(Pin output)
        {
            return output.Types[0].majorType == MediaType.Audio ? 1 : 0;
        }
    }
}
