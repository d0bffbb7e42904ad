namespace A;

// Song file reader: AB reads the tags (ASF for .wmv) that give a scanned video file its catalogue entry.
internal sealed partial class AO
{
    internal static ZN AB(string path)
    {
        using (TagLib.File file = TagLib.File.Create(path))
        {
            ZN info = new ZN();
            info.bnh = (int)file.Tag.Track;
            info.AB = file.Tag.Title ?? string.Empty;
            info.CB = file.Tag.FirstComposer ?? string.Empty;
            info.DB = file.Tag.FirstPerformer ?? string.Empty;
            info.EB = file.Tag.FirstGenre ?? string.Empty;
            return info;
        }
    }
}
