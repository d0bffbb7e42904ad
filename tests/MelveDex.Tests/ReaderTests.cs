namespace MelveDex.Tests;
using System;
using System.IO;
using A;
using Seltator.Utilitaire;
using Xunit;

public class ReaderTests
{
    private static string TempFile(byte[] bytes)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
        File.WriteAllBytes(path, bytes);
        return path;
    }

    private static void Put(byte[] bytes, int offset, params byte[] values)
    {
        values.CopyTo(bytes, offset);
    }

    [Fact]
    public void MpegStreamReaderReadsPackHeaderAndCountsStreams()
    {
        // four 2048-byte sectors: pack header, MPEG audio packet, private-stream packet, nothing
        byte[] bytes = new byte[8192];
        Put(bytes, 0, 0, 0, 1, 0xBA, 0x44, 0, 0, 0x05, 0x00, 0x31, 0x80);
        Put(bytes, 2048, 0, 0, 1, 0xC0, 0x07, 0xEC);
        Put(bytes, 4096, 0, 0, 1, 0xBD, 0x07, 0xEC);
        string path = TempFile(bytes);
        try
        {
            using MpegStreamReader reader = new MpegStreamReader(path);
            reader.Analyze();
            Assert.Equal("PAL", reader.Pack.MediaType);
            Assert.Equal(1.5, reader.Pack.AspectRatio);
            Assert.Equal((0x31 << 9) | 1, reader.Pack.MuxRate);
            Assert.Equal(8192 / (reader.Pack.MuxRate * 50 / 8.0), reader.Pack.DurationSeconds, 9);
            Assert.Equal(2, reader.StreamCount);
            Assert.Equal(132, reader.Streams[0].StreamType);
            Assert.Equal(130, reader.Streams[1].StreamType);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void VideoCodecReaderNamesBothCodecs()
    {
        byte[] bytes = new byte[64];
        Put(bytes, 0, (byte)'R', (byte)'I', (byte)'F', (byte)'F');
        Put(bytes, 8, (byte)'A', (byte)'V', (byte)'I', (byte)' ');
        Put(bytes, 14, (byte)'d', (byte)'i', (byte)'v', (byte)'x');
        Put(bytes, 27, (byte)'X', (byte)'V', (byte)'I', (byte)'D');
        string path = TempFile(bytes);
        try
        {
            using VideoCodecReader reader = new VideoCodecReader(path);
            Assert.Equal(new[] { "DIVX", "XVID" }, reader.GetCodecNames());
        }
        finally
        {
            File.Delete(path);
        }
    }
}
