namespace A;

// One sung song's score record, kept by RecordStore in a.recs (one "Key value" line per field).
internal struct SongRecord
{
    public string RecordId;
    public int FileSize;
    public int PlayTime;
    public int ScoreInit;
    public int ScoreDiff;
    public int TotalNotes;
    public int GoldenNotes;
    public int RapNotes;
    public int VocalsStart;
    public int VocalsEnd;
    public int PlayerScore;
    public int MaxScore;
    public int Reserved1;
    public int Reserved2;
    public int Reserved3;
    public int Reserved4;
    public string Name;
    public string FolderPath;
    public string FilePath;
    public string Audio;
    public string Cover;
    public string Background;
    public string ReservedText;
    public string OwnerName;
    public string Birthday;
    public string MyScore;
}
