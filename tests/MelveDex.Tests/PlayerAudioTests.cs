using System;
using System.Runtime.InteropServices;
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
        public void ScoringCountsASungNoteOnlyWhenItIsTheSongsNote()
        {
            int hits = 0, misses = 0;
            string song = MusicNote.FromModelFreq(440f, true, true).Split('(')[0];
            Assert.Equal(1, MusicNote.Scoring(MusicNote.FromModelFreq(446f, true, true).Split('(')[0], song, ref hits, ref misses));
            Assert.Equal(0, MusicNote.Scoring(MusicNote.FromModelFreq(220f, true, true).Split('(')[0], song, ref hits, ref misses));
            Assert.Equal((1, 1), (hits, misses));
        }

        [Fact]
        public void KeyFactorTakesTheSongToTheSingersKeyTheNearestWay()
        {
            Assert.Equal(Math.Pow(2, 2 / 12.0), MusicNote.KeyFactor("C", "D"), 5);
            Assert.Equal(Math.Pow(2, -1 / 12.0), MusicNote.KeyFactor("C", "Bm"), 5);
            Assert.Equal(Math.Pow(2, -6 / 12.0), MusicNote.KeyFactor("A#", "E"), 5);
            Assert.Equal(1f, MusicNote.KeyFactor("Am", "A"));
            Assert.Equal(1f, MusicNote.KeyFactor(string.Empty, "D"));
        }

        [Fact]
        public void MixerTransposesTheSongButNotTheMicrophone()
        {
            var mixer = new AudioMixer(8000) { PitchFactor = 2f };
            mixer.WriteMic(new[] { 0.25f, 0.25f }, 2);
            float[] output = new float[2];
            mixer.Read(output, 0, 2);
            Assert.Equal(new[] { 0.25f, 0.25f }, output);
            mixer.Write(0, new[] { 0.5f, 0.5f }, 2);
            mixer.Read(output, 0, 2);
            Assert.NotEqual(new[] { 0.5f, 0.5f }, output);
            mixer.PitchFactor = 1f;
            mixer.Write(0, new[] { 0.5f, 0.5f }, 2);
            mixer.Read(output, 0, 2);
            Assert.Equal(new[] { 0.5f, 0.5f }, output);
        }

        [Fact]
        public void MixerPlaysTheSelectedTrackWithTheMicrophone()
        {
            var mixer = new AudioMixer(8000) { AudioTrackCount = 2, AudioTrack = 1, Mic1Multiplier = 2f };
            mixer.setVolume(0.5f);
            mixer.Write(0, new[] { 0.8f, 0.8f }, 2);
            mixer.Write(1, new[] { 0.4f, 0.2f }, 2);
            Assert.Equal(0.4f, mixer.Peak);
            mixer.WriteMic(new[] { 0.1f, 0.1f }, 2);
            var output = new float[4];
            Assert.Equal(4, mixer.Read(output, 0, 4));
            Assert.Equal(new[] { 0.4, 0.3, 0, 0 }, Array.ConvertAll(output, x => Math.Round(x, 4)));
        }

        static float[] Grab(AudioGrabberCallback callback, params float[] samples)
        {
            callback.subType = DirectShowLib.MediaSubType.IEEE_FLOAT;
            GCHandle handle = GCHandle.Alloc(samples, GCHandleType.Pinned);
            callback.BufferCB(0, handle.AddrOfPinnedObject(), samples.Length * 4);
            handle.Free();
            return samples;
        }

        [Fact]
        public void GrabberAppliesVolumeAndHandsTheTrackToTheOutput()
        {
            var mixer = new AudioMixer(8000);
            var callback = new AudioGrabberCallback { DSVolume = 50f, Output = mixer };
            Assert.Equal(new[] { 0.4f, -0.2f }, Grab(callback, 0.8f, -0.4f));
            var heard = new float[2];
            mixer.Read(heard, 0, 2);
            Assert.Equal(new[] { 0.4f, -0.2f }, heard);
        }

        [Fact]
        public void GrabberConvertsSixteenBitPcm()
        {
            var callback = new AudioGrabberCallback { bitpersample = 16, subType = DirectShowLib.MediaSubType.PCM, DSVolume = 50f };
            short[] pcm = { 16384, -16384 };
            GCHandle handle = GCHandle.Alloc(pcm, GCHandleType.Pinned);
            callback.BufferCB(0, handle.AddrOfPinnedObject(), 4);
            handle.Free();
            Assert.Equal(new short[] { 8191, -8191 }, pcm);
        }

        [Fact]
        public void GrabberBalanceKeepsOneChannelOrPans()
        {
            Assert.Equal(new[] { 0.3f, 0.3f }, Grab(new AudioGrabberCallback { CurrentBalance = 1 }, 0.9f, 0.3f));
            Assert.Equal(new[] { 0.9f, 0.3f }, Grab(new AudioGrabberCallback { Balance = -50 }, 0.9f, 0.6f));
        }

        [Fact]
        public void GrabberAutomaticVolumeRaisesAQuietTrack()
        {
            float[] block = Grab(new AudioGrabberCallback { AutoVolume = true }, 0.01f, -0.01f);
            Assert.True(block[0] > 0.01f && block[1] < -0.01f);
        }

        [Fact]
        public void MutedTrackIsSilentAndFollowedOnlyOnceTheSongHasPitch()
        {
            var tracker = new Pitch.PitchTracker();
            int detections = 0;
            tracker.PitchDetected += (sender, record) => detections++;
            var mixer = new AudioMixer(8000);
            var callback = new AudioGrabberCallback { IsPlaying = false, Tracker = tracker, Output = mixer };
            Assert.Equal(new[] { 0f, 0f }, Grab(callback, 0.5f, 0.5f));
            Assert.Equal(0, detections);
            callback.HasPitch = true;
            Grab(callback, 0.5f, 0.5f);
            Assert.Equal(1, detections);
            var heard = new float[2] { 1f, 1f };
            mixer.Read(heard, 0, 2);
            Assert.Equal(new[] { 0f, 0f }, heard);
        }

        [Fact]
        public void MicrophoneOutputWritesEveryFrameAsFloatToA32BitBuffer()
        {
            var output = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(NAudio.Wave.WasapiMicOut));
            var map = typeof(NAudio.Wave.WasapiMicOut).GetMethod("map32bitsFloatToInt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, new[] { typeof(float).MakePointerType(), typeof(float).MakePointerType(), typeof(IntPtr), typeof(int) });
            float[] left = { 0.5f, -0.25f }, right = { 0.125f, 1f }, written = new float[4];
            GCHandle[] pins = { GCHandle.Alloc(left, GCHandleType.Pinned), GCHandle.Alloc(right, GCHandleType.Pinned), GCHandle.Alloc(written, GCHandleType.Pinned) };
            map.Invoke(output, new object[] { pins[0].AddrOfPinnedObject(), pins[1].AddrOfPinnedObject(), pins[2].AddrOfPinnedObject(), 2 });
            Array.ForEach(pins, pin => pin.Free());
            Assert.Equal(new[] { 0.5f, 0.125f, -0.25f, 1f }, written);
        }
    }
}
