namespace MelveDex.Tests;

using System.Linq;
using A;
using Xunit;

public class LanguageTests
{
    // what the EN/VN/DE/FR language items put in yp.Language
    private static readonly string[] Codes = { VO.AB(7259), VO.AB(14016), VO.AB(14027), VO.AB(14038) };

    [Fact]
    public void EachLanguageGetsItsText()
    {
        Assert.Equal(new[] { "Requester", "Người yêu cầu", "Requester", "Chanson demandée par" }, Codes.Select(XJ.CB));
        Assert.Equal(new[] { "Next song is ", "Bài hát tiếp theo là ", "Als nächstes kommt: ", "La prochaine chanson : " }, Codes.Select(XJ.IB));
        Assert.Equal(4, Codes.Select(XJ.DB).Distinct().Count());
    }

    [Fact]
    public void AnyOtherLanguageFallsBackAsEachSwitchSays()
    {
        // a settings file of an older version may hold "English"
        foreach (string other in new[] { "English", null })
        {
            Assert.Equal(XJ.DB(VO.AB(7259)), XJ.DB(other));
            Assert.Equal(XJ.EB(VO.AB(14016)), XJ.EB(other));
            Assert.DoesNotContain(XJ.IB(other), Codes.Select(XJ.IB));
        }
    }
}
