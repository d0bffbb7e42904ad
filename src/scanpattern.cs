namespace MelveDex;

// The naming pattern of a song folder (read by MusicState from a pattern file): the position, counted from 1,
// of each field among the dash-separated parts of a file name; 0 = not in the name.
internal sealed class scanpattern
{
    internal string directory;
    internal int Author;
    internal int Producer;
    internal int Singer;
    internal int Title;
    internal int Language;
    internal int Tone;
    internal int Tempo;
    internal int Classified;
    internal bool Swapped;
}
