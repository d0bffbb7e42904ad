namespace Seltator;

// The header of an .lrc file ([al:], [ar:], [ti:], [by:] tags), its path and its language code.
internal sealed class LrcIni
{
    public string Album;
    public string Artist;
    public string Title;
    public string Editor;
    public string Filename;
    public string LanguageCode;
}
