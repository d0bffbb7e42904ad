// Stands in for WPF's System.Windows.MessageBox (PresentationFramework), which cannot run on this OS,
// for the tests only: the message goes to the console and the answer is the one button an OK box has.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        OK = 1
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
