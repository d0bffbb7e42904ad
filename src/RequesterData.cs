namespace MelveDex
{
    public class RequesterData
    {
        public int SongNumber;
        public string RequesterName;

        public RequesterData(int num, string name)
        {
            SongNumber = num;
            RequesterName = name;
        }
    }
}
