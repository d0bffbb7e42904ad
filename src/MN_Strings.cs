namespace MelveDex;

// The upload dialog (YJ) texts in German (XJ): the upload question, Update, Cancel.
internal static class MN_Strings
{
    internal static string lblConfirm = A.XJ.EQ;
    internal static string btnUpdate = A.XJ.IQ;
    internal static string btnCancel = A.XJ.EG;
}
