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
    public void MpegStreamReaderFindsCodesAtAnyOffsetAndFillsEachStreamsSlot()
    {
        // pack header, sequence header and GOP at offsets off the 4-byte grid (a stray byte 3 before the pack);
        // a video sector, a header sector with frame rate code 3 and bit rate code 8; an end code 11 bytes
        // before the end, then its 10 s time
        byte[] bytes = new byte[8192];
        Put(bytes, 4, 0x03, 0, 0, 1, 0xBA, 0, 0, 0, 0x05, 0x00, 0x00, 0x80);
        Put(bytes, 29, 0, 0, 1, 0xB3);
        Put(bytes, 41, 0, 0, 1, 0xB8, 0xA0, 0x00, 0x19, 0x00);
        Put(bytes, 2048, 0, 0, 1, 0xB0, 0x07, 0, 0, 0, 0, 0, 0x12);
        Put(bytes, 4096, 0xB7, 0x80, 0x10, 0x10, 0x18, 0x40);
        Put(bytes, 8181, 0, 0, 1, 0xB9, 0x00, 0x00, 0xD9, 0xDD, 0x00);
        string path = TempFile(bytes);
        try
        {
            using MpegStreamReader reader = new MpegStreamReader(path);
            reader.Analyze();
            Assert.Equal("PAL", reader.Pack.MediaType);
            Assert.Equal(100.0, reader.Pack.GroupTime);
            Assert.Equal(10.0, reader.Pack.DurationSeconds, 9);
            Assert.Equal((2, 112, 3), (reader.Streams[0].StreamType, reader.Streams[0].FrameRate, reader.Streams[0].BitRate));
            Assert.Equal((181, 25, 128), (reader.Streams[1].StreamType, reader.Streams[1].FrameRate, reader.Streams[1].BitRate));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void MpegStreamReaderEndsTheExtensionSearchAtTheFileEnd()
    {
        // a sequence header and user data, then a slice start code (00 00 01 01) every 64 bytes and no code 0x20
        byte[] bytes = new byte[262144];
        Put(bytes, 4, 0, 0, 1, 0xB3);
        Put(bytes, 12, 0, 0, 1, 0xB2);
        for (int at = 64; at < bytes.Length - 64; at += 64)
        {
            Put(bytes, at, 0, 0, 1, 0x01);
        }
        string path = TempFile(bytes);
        try
        {
            using MpegStreamReader reader = new MpegStreamReader(path);
            Assert.True(System.Threading.Tasks.Task.Run(reader.Analyze).Wait(TimeSpan.FromSeconds(10)));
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
            using VideoCodecReader missing = new VideoCodecReader(path + ".none");
            Assert.Empty(missing.GetCodecNames());
        }
        finally
        {
            File.Delete(path);
        }
    }
}
