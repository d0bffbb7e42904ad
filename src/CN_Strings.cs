namespace MelveDex;

// The upload dialog (YJ) texts in Vietnamese (XJ): the upload question, Update, Cancel.
internal static class CN_Strings
{
    internal static string lblConfirm = A.XJ.DQ;
    internal static string btnUpdate = A.XJ.HQ;
    internal static string btnCancel = A.XJ.DG;
}
