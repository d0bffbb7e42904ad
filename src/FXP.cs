namespace MelveDex
{
    using System;
    using System.IO;
    using System.Text;

    // A VST preset file (.fxp, big-endian): the header, then the program's parameters (FxCk) or its opaque
    // chunk (FPCh; FBCh for a bank's chunk, which has 128 reserved bytes where a program has its name). The player saves one per loaded effect and loads it back at start.
    public class FXP
    {
        public string ChunkMagic;
        public int ByteSize;
        public string FxMagic;
        public int Version;
        public string FxID;
        public int FxVersion;
        public int ProgramCount;
        public int ParameterCount;
        public string Name = string.Empty;
        public int ChunkSize;
        public byte[] ChunkData = new byte[0];
        public float[] Parameters = new float[0];

        private bool IsChunk
        {
            get { return FxMagic == "FPCh" || FxMagic == "FBCh"; }
        }

        private bool IsBank
        {
            get { return FxMagic == "FBCh"; }
        }

        public void ReadFile(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                ChunkMagic = Encoding.ASCII.GetString(reader.ReadBytes(4));
                ByteSize = ReadInt(reader);
                FxMagic = Encoding.ASCII.GetString(reader.ReadBytes(4));
                Version = ReadInt(reader);
                FxID = Encoding.ASCII.GetString(reader.ReadBytes(4));
                FxVersion = ReadInt(reader);
                int count = ReadInt(reader);
                if (IsChunk)
                    ProgramCount = count;
                else
                    ParameterCount = count;
                byte[] name = reader.ReadBytes(IsBank ? 128 : 28);
                Name = IsBank ? string.Empty : Encoding.ASCII.GetString(name).TrimEnd('\0');
                if (IsChunk)
                {
                    ChunkSize = ReadInt(reader);
                    ChunkData = reader.ReadBytes(ChunkSize);
                }
                else
                {
                    Parameters = new float[ParameterCount];
                    for (int i = 0; i < ParameterCount; i++)
                        Parameters[i] = BitConverter.Int32BitsToSingle(ReadInt(reader));
                }
            }
        }

        // The size field counts the bytes that follow it; it is worked out here from what is written.
        public void WriteFile(string path)
        {
            using (MemoryStream body = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(body))
            {
                writer.Write(Encoding.ASCII.GetBytes(FxMagic.PadRight(4).Substring(0, 4)));
                WriteInt(writer, Version);
                writer.Write(Encoding.ASCII.GetBytes(FxID.PadRight(4).Substring(0, 4)));
                WriteInt(writer, FxVersion);
                WriteInt(writer, IsChunk ? ProgramCount : ParameterCount);
                byte[] name = new byte[IsBank ? 128 : 28];
                if (!IsBank)
                    Encoding.ASCII.GetBytes(Name ?? string.Empty, 0, Math.Min((Name ?? string.Empty).Length, 27), name, 0);
                writer.Write(name);
                if (IsChunk)
                {
                    WriteInt(writer, ChunkData.Length);
                    writer.Write(ChunkData);
                }
                else
                {
                    for (int i = 0; i < ParameterCount; i++)
                        WriteInt(writer, BitConverter.SingleToInt32Bits(Parameters[i]));
                }
                writer.Flush();
                ByteSize = (int)body.Length;
                using (BinaryWriter file = new BinaryWriter(File.Create(path)))
                {
                    file.Write(Encoding.ASCII.GetBytes(ChunkMagic.PadRight(4).Substring(0, 4)));
                    WriteInt(file, ByteSize);
                    file.Write(body.ToArray());
                }
            }
        }

        private static int ReadInt(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(4);
            if (bytes.Length < 4)
                throw new EndOfStreamException();
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        private static void WriteInt(BinaryWriter writer, int value)
        {
            writer.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }
    }
}
