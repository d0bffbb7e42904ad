namespace MelveDex.Tests;
using System;
using System.IO;
using System.Linq;
using A;
using Xunit;

// The player's MPEG-2 graph reads the audio streams of the file as "MpegStreamReader" (A.MpegStreamReader):
// their stream ids map the demultiplexer pins, and their order tells a swapped vocal/music pair.
public class PlayerGraphTests
{
    [Fact]
    public void ParserListsAudioStreamsWithIdsInFileOrder()
    {
        // 2048-byte sectors: pack header, second MPEG audio stream (0xC1), first (0xC0), private stream (AC3),
        // then a megabyte of payload bytes (among them the byte values the scan also counts as headers)
        byte[] bytes = new byte[1100000];
        new Random(1).NextBytes(bytes);
        new byte[] { 0, 0, 1, 0xBA, 0x44, 0, 0, 0x05, 0x00, 0x31, 0x80 }.CopyTo(bytes, 0);
        new byte[] { 0, 0, 1, 0xC1, 0x07, 0xEC }.CopyTo(bytes, 2048);
        new byte[] { 0, 0, 1, 0xC0, 0x07, 0xEC }.CopyTo(bytes, 4096);
        new byte[] { 0, 0, 1, 0xBD, 0x07, 0xEC }.CopyTo(bytes, 6144);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".vob");
        File.WriteAllBytes(path, bytes);
        try
        {
            MpegStreamReader parser = new MpegStreamReader(path);
            parser.Parse();
            int[] ids = parser.AudioStreams.Select(s => s.StreamId).ToArray();
            int count = parser.AudioStreamCount;
            parser.Close();
            Assert.Equal(new[] { 193, 192, 189 }, ids);
            Assert.Equal(3, count);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
