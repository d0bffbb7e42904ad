namespace MelveDex.EVRPlayer
{
    public enum Command
    {
        Seek
    }

    /// <summary>
    /// A request queued for the player's graph thread (VIPplayer.Tasks), e.g. seek back to where a track switch happened
    /// </summary>
    public class Job
    {
        public Command Command;

        public long Argument;

        public Job(Command command, long argument)
        {
            Command = command;
            Argument = argument;
        }
    }
}
