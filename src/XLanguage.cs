namespace MelveDex;

using XJ = A.XJ;

// The catalogue window's texts by language: XJ's texts under the names the window uses.
// En = en-US (VO 7259), Cn = vi-VN (14016), Tw = de-DE (14027), Ar = fr-FR (14038): the player's four languages.
internal static class XLanguage
{
    internal static string PlayEn = XJ.DF, PlayCn = XJ.EF, PlayTw = XJ.FF, PlayAr = XJ.GF;
    internal static string AddReservedEn = XJ.SM, AddReservedCn = XJ.TM, AddReservedTw = XJ.UM, AddReservedAr = XJ.VM;
    internal static string InsertReservedEn = XJ.LD, InsertReservedCn = XJ.MD, InsertReservedTw = XJ.ND, InsertReservedAr = XJ.OD;
    internal static string AddFavoritesEn = XJ.FI, AddFavoritesCn = XJ.GI, AddFavoritesTw = XJ.HI, AddFavoritesAr = XJ.II;
    internal static string FileLocationEn = XJ.WN, FileLocationCn = XJ.XN, FileLocationTw = XJ.YN, FileLocationAr = XJ.ZN;
    internal static string ExternalPlayerEn = XJ.EP, ExternalPlayerCn = XJ.FP, ExternalPlayerTw = XJ.GP, ExternalPlayerAr = XJ.IP;
    internal static string SendToTopEn = XJ.HF, SendToTopCn = XJ.IF, SendToTopTw = XJ.JF, SendToTopAr = XJ.KF;
    internal static string MoveUpEn = XJ.LF, MoveUpCn = XJ.NF, MoveUpTw = XJ.OF, MoveUpAr = XJ.PF;
    internal static string MoveDownEn = XJ.QF, MoveDownCn = XJ.RF, MoveDownTw = XJ.SF, MoveDownAr = XJ.TF;
    internal static string SendToBottomEn = XJ.UF, SendToBottomCn = XJ.VF, SendToBottomTw = XJ.WF, SendToBottomAr = XJ.XF;
    internal static string ReproduceListEn = XJ.AN, ReproduceListCn = XJ.BN, ReproduceListTw = XJ.CN, ReproduceListAr = XJ.DN;
    internal static string RemoveEn = XJ.YF, RemoveCn = XJ.ZF, RemoveTw = XJ.AG, RemoveAr = XJ.BG;
    internal static string ClearListEn = XJ.VE, ClearListCn = XJ.WE, ClearListTw = XJ.XE, ClearListAr = XJ.YE;
    internal static string NumberHeaderEn = XJ.VO, NumberHeaderCn = XJ.WO, NumberHeaderTw = XJ.XO, NumberHeaderAr = XJ.YO;
    internal static string TitleHeaderEn = XJ.BE, TitleHeaderCn = XJ.CE, TitleHeaderTw = XJ.DE, TitleHeaderAr = XJ.EE;
    internal static string SingerHeaderEn = XJ.FE, SingerHeaderCn = XJ.GE, SingerHeaderTw = XJ.HE, SingerHeaderAr = XJ.IE;
    internal static string AuthorHeaderEn = XJ.JE, AuthorHeaderCn = XJ.KE, AuthorHeaderTw = XJ.LE, AuthorHeaderAr = XJ.ME;
    internal static string LanguageHeaderEn = XJ.FK, LanguageHeaderCn = XJ.GK, LanguageHeaderTw = XJ.HK, LanguageHeaderAr = XJ.IK;
    internal static string TitleButtonEn = XJ.BE, TitleButtonCn = XJ.CE, TitleButtonTw = XJ.DE, TitleButtonAr = XJ.EE;
    internal static string SingerButtonEn = XJ.FE, SingerButtonCn = XJ.GE, SingerButtonTw = XJ.HE, SingerButtonAr = XJ.IE;
    internal static string AuthorButtonEn = XJ.JE, AuthorButtonCn = XJ.KE, AuthorButtonTw = XJ.LE, AuthorButtonAr = XJ.ME;

    internal static string RequestedByHeader(string language)
    {
        return XJ.CB(language);
    }
}
