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
    }
}
