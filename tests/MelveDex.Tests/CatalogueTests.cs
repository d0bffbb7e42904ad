namespace MelveDex.Tests;

using System.IO;
using System.Text;
using A;
using Xunit;

public class CatalogueTests
{
    [Fact]
    public void Probe()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        Directory.CreateDirectory(dir);
        File.WriteAllText(dir + "expandedList.txt", "1,Hello,Sing,,Au,Pr,/x/a.mp3,.mp3,,,0,zzzz,0,False,0,,,0,\n", Encoding.Unicode);
        GM gm = new GM(dir, "", "");
        Assert.Single(gm.lists);
    }
}
