namespace MelveDex;

// The Monitor window's screens menu by language: the player's screens item (XJ.ML..PL: en, vi, de, fr).
internal static class MenuNames
{
    internal static string English = A.XJ.ML;
    internal static string MChinese = A.XJ.NL;
    internal static string TChinese = A.XJ.OL;
    internal static string JapaneseText = A.XJ.PL;
}
