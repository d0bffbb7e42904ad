namespace MelveDex.Tests;
using System.Collections.Generic;
using System.IO;
using MediaFoundation.EVR;
using MelveDex.EVRPlayer;
using Xunit;

public class ConfigTests
{
    [WindowsFact]
    public void SavedSettingsReadBackTheSame()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
        string again = dir + "again" + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(again);
        try
        {
            Config saved = new Config();
            saved.MusicEffect = new List<string> { "reverb.dll", "echo.dll" };
            saved.MicEffect = new List<string> { "pitch.dll", "delay.dll" };
            saved.AspectRatio = MFVideoAspectRatioMode.MFVideoARMode_PanScan;
            saved.EVRVideoMode = FilterTech.VMR9;
            saved.PreferAudioDecoder = AudioDecoder.VST;
            saved.SampleType = 2;
            saved.Mic2 = "USB microphone";
            saved.Latency = 40;
            saved.Topmost = true;
            saved.EnableSmallVideo = true;
            saved.SaveConfig(dir);

            Config read = new Config();
            read.ReadConfig(dir);
            Assert.Equal(saved.MusicEffect, read.MusicEffect);
            Assert.Equal(saved.MicEffect, read.MicEffect);
            Assert.Equal(saved.AspectRatio, read.AspectRatio);
            Assert.Equal(saved.EVRVideoMode, read.EVRVideoMode);
            Assert.Equal(saved.PreferAudioDecoder, read.PreferAudioDecoder);
            Assert.Equal(2, read.SampleType);
            Assert.Equal("", read.Mic3);
            Assert.True(read.EnableSmallVideo);
            read.SaveConfig(again);
            Assert.Equal(File.ReadAllText(dir + "Configure.ini"), File.ReadAllText(again + "Configure.ini"));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
