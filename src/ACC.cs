namespace A;

// a word control that is not there yet (the lyric engines' "no group word" value)
internal sealed class ACC
{
    internal static LyricWord AB;
}
