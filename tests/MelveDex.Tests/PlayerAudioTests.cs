using System;
using MelveDex.EVRPlayer;
using Xunit;

namespace MelveDex.Tests
{
    public class PlayerAudioTests
    {
        [Fact]
        public void FromModelFreqNamesTheNearestNote()
        {
            Assert.Equal("69 A4 (+0 cents)", MusicNote.FromModelFreq(440f, true, true));
            Assert.Equal("70 Bb4 (-7 cents)", MusicNote.FromModelFreq(464.16f, false, true));
            Assert.Equal("61 C# (+20 cents)", MusicNote.FromModelFreq(280.4f, true, false));
        }

        [Fact]
        public void FromModelFreqGivesNoNoteWithoutPitch()
        {
            Assert.Null(MusicNote.FromModelFreq(0f, true, true));
            Assert.Null(MusicNote.FromModelFreq(float.NaN, true, true));
        }

        [Fact]
        public void MixerPlaysTheSelectedTrackWithTheMicrophone()
        {
            var mixer = new AudioMixer(8000) { AudioTrackCount = 2, AudioTrack = 1, Mic1Multiplier = 2f };
            mixer.setVolume(0.5f);
            mixer.Write(0, new[] { 0.8f, 0.8f }, 2);
            mixer.Write(1, new[] { 0.4f, 0.2f }, 2);
            mixer.WriteMic(new[] { 0.1f, 0.1f }, 2);
            var output = new float[4];
            Assert.Equal(4, mixer.Read(output, 0, 4));
            Assert.Equal(new[] { 0.4, 0.3, 0, 0 }, Array.ConvertAll(output, x => Math.Round(x, 4)));
        }

        [Fact]
        public void MixerLeavesTheSongToTheGraphUnderMediaFoundation()
        {
            var mixer = new AudioMixer(8000) { player = Player.MediaFoundation };
            mixer.Write(-1, new[] { 0.5f, 0.5f }, 2);
            mixer.WriteMic(new[] { 0.25f, -0.25f }, 2);
            var output = new float[2];
            mixer.Read(output, 0, 2);
            Assert.Equal(new[] { 0.25f, -0.25f }, output);
        }

        [Fact]
        public void ProcessorBalanceAndAutomaticVolume()
        {
            var processor = new AudioProcessor { Balance = 100 };
            var block = new[] { 0.5f, 0.5f };
            Assert.Equal(0.5f, processor.Process(block, 2, 2));
            Assert.Equal(new[] { 0f, 0.5f }, block);

            processor = new AudioProcessor { AutoVolume = true };
            block = new[] { 0.01f, -0.01f };
            processor.Process(block, 2, 1);
            Assert.True(block[0] > 0.01f && block[1] < -0.01f);
        }

        [Fact]
        public void ProcessorFeedsThePitchTrackerOnlyOnceTheSongHasPitch()
        {
            var tracker = new Pitch.PitchTracker();
            int detections = 0;
            tracker.PitchDetected += (sender, record) => detections++;
            var processor = new AudioProcessor { Tracker = tracker };
            processor.Process(new float[64], 64, 2);
            Assert.Equal(0, detections);
            processor.HasPitch = true;
            processor.Process(new float[64], 64, 2);
            Assert.Equal(1, detections);
        }
    }
}
