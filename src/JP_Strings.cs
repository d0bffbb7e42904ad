namespace MelveDex;

// The upload dialog (YJ) texts in French (XJ): the upload question, Update, Cancel.
internal static class JP_Strings
{
    internal static string lblConfirm = A.XJ.FQ;
    internal static string btnUpdate = A.XJ.JQ;
    internal static string btnCancel = A.XJ.FG;
}
