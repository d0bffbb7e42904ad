namespace MelveDex;

// The upload dialog (YJ) texts in English (XJ): the upload question, Update, Cancel.
internal static class EN_Strings
{
    internal static string lblConfirm = A.XJ.CQ;
    internal static string btnUpdate = A.XJ.GQ;
    internal static string btnCancel = A.XJ.CG;
}
