/*
 * Holds a long list of strings in static fields, plus nine methods that each pick a string from a
 * language argument. Each field gets its value once, from its initializer, as the result of
 * A.VO.AB called with an integer. Many fields pass an argument that another field also passes, and
 * because none is readonly, any code in the assembly can reassign them. Each method passes its
 * argument to RTB.AB together with one of four keys at a time, in a fixed order, and returns the
 * A.VO.AB result tied to the first key that gives true. It returns a fallback when no key gives
 * true or the argument is null. The methods read none of the fields, so the two halves share no
 * state.
 */
using System;

namespace A
{
    /// <summary>
    /// Being static, XJ has no instances, and every member is reached as XJ.name. It declares no
    /// static constructor, so the runtime may run the field initializers at any moment before the
    /// first read of one of its fields. Calling only the methods need not run the initializers at
    /// all.
    /// </summary>
    static class XJ
    {
        /// <summary>
        /// C# runs these initializers in declaration order, so the first A.VO.AB call made here is
        /// this one with 45486 and the last is ZQ's with 56012. If any of them throws, the runtime
        /// raises TypeInitializationException, and every later access to any XJ field throws it
        /// again, not just access to the field whose call failed.
        /// </summary>
        internal static string asv = A.VO.AB(45486);
        internal static string asw = A.VO.AB(45499);
        internal static string asx = A.VO.AB(45506);
        internal static string asy = A.VO.AB(45517);
        internal static string asz = A.VO.AB(45538);
        internal static string ata = A.VO.AB(45549);
        internal static string atb = A.VO.AB(45560);
        internal static string atc = A.VO.AB(45575);
        internal static string atd = A.VO.AB(45592);

        /// <summary>
        /// Field names in this run are two capital letters. AB and CB through JB are taken by the
        /// methods at the end of the class, and C# rejects a field that shares its name with a
        /// method of the same type, so a new field cannot use those names.
        /// </summary>
        internal static string KB = A.VO.AB(45607);
        internal static string LB = A.VO.AB(45624);
        internal static string MB = A.VO.AB(45639);
        internal static string NB = A.VO.AB(45656);
        internal static string OB = A.VO.AB(45669);
        /// <summary>
        /// PB passes 45656, the same argument as NB two lines up. They are still two separate
        /// fields: assigning a new string to one at run time leaves the other as it was.
        /// </summary>
        internal static string PB = A.VO.AB(45656);
        internal static string QB = A.VO.AB(45686);
        internal static string RB = A.VO.AB(45705);
        internal static string SB = A.VO.AB(45714);
        internal static string TB = A.VO.AB(45721);
        internal static string UB = A.VO.AB(45740);
        internal static string VB = A.VO.AB(45753);
        internal static string WB = A.VO.AB(45772);
        internal static string XB = A.VO.AB(45791);
        internal static string YB = A.VO.AB(45810);
        internal static string ZB = A.VO.AB(45825);
        internal static string AC = A.VO.AB(45840);
        internal static string BC = A.VO.AB(45857);
        internal static string DC = A.VO.AB(45872);
        internal static string EC = A.VO.AB(45891);
        internal static string FC = A.VO.AB(45912);
        internal static string GC = A.VO.AB(45933);
        internal static string HC = A.VO.AB(45952);
        internal static string IC = A.VO.AB(45969);
        internal static string JC = A.VO.AB(45992);
        internal static string KC = A.VO.AB(46013);
        internal static string LC = A.VO.AB(46034);
        internal static string MC = A.VO.AB(46053);
        internal static string NC = A.VO.AB(46078);
        internal static string OC = A.VO.AB(46101);
        internal static string PC = A.VO.AB(46124);
        internal static string QC = A.VO.AB(46145);
        internal static string RC = A.VO.AB(46172);
        internal static string SC = A.VO.AB(46197);
        internal static string TC = A.VO.AB(46222);
        internal static string UC = A.VO.AB(46245);
        internal static string VC = A.VO.AB(46260);
        internal static string WC = A.VO.AB(46283);
        internal static string XC = A.VO.AB(46322);
        internal static string YC = A.VO.AB(46345);
        internal static string ZC = A.VO.AB(46358);
        /// <summary>
        /// AD repeats YC's 46345, and ED below repeats CD's 46396. Each pair starts from one
        /// argument, but the two fields in a pair can be reassigned independently.
        /// </summary>
        internal static string AD = A.VO.AB(46345);
        internal static string BD = A.VO.AB(46379);
        internal static string CD = A.VO.AB(46396);
        internal static string DD = A.VO.AB(46411);
        internal static string ED = A.VO.AB(46396);
        internal static string FD = A.VO.AB(46424);
        internal static string GD = A.VO.AB(46445);
        internal static string HD = A.VO.AB(46452);
        internal static string JD = A.VO.AB(46465);
        internal static string KD = A.VO.AB(46474);
        internal static string LD = A.VO.AB(46483);
        internal static string MD = A.VO.AB(46518);
        internal static string ND = A.VO.AB(46563);
        internal static string OD = A.VO.AB(46602);
        internal static string PD = A.VO.AB(46661);
        internal static string QD = A.VO.AB(46690);
        internal static string RD = A.VO.AB(46719);
        internal static string SD = A.VO.AB(46758);
        internal static string TD = A.VO.AB(46793);
        internal static string UD = A.VO.AB(46824);
        internal static string VD = A.VO.AB(46857);
        internal static string WD = A.VO.AB(46900);
        internal static string XD = A.VO.AB(46927);
        internal static string YD = A.VO.AB(46936);
        /// <summary>
        /// ZD passes XD's 46927 again, with YD's 46936 between them.
        /// </summary>
        internal static string ZD = A.VO.AB(46927);
        internal static string AE = A.VO.AB(46951);
        internal static string BE = A.VO.AB(46966);
        internal static string CE = A.VO.AB(46977);
        internal static string DE = A.VO.AB(47000);
        internal static string EE = A.VO.AB(47011);
        internal static string FE = A.VO.AB(47022);
        internal static string GE = A.VO.AB(47035);
        internal static string HE = A.VO.AB(47046);
        internal static string IE = A.VO.AB(47059);
        internal static string JE = A.VO.AB(47076);
        internal static string KE = A.VO.AB(47089);
        internal static string LE = A.VO.AB(47104);
        internal static string ME = A.VO.AB(47115);
        internal static string NE = A.VO.AB(47128);
        internal static string OE = A.VO.AB(47141);
        internal static string PE = A.VO.AB(47164);
        internal static string QE = A.VO.AB(47181);
        internal static string RE = A.VO.AB(47196);
        internal static string SE = A.VO.AB(47219);
        internal static string TE = A.VO.AB(47250);
        internal static string UE = A.VO.AB(47271);
        /// <summary>
        /// VE passes 20473 while its neighbours pass 47271 and 47306. The arguments therefore do
        /// not form a running sequence, and a field's argument cannot be worked out from its
        /// position in the list.
        /// </summary>
        internal static string VE = A.VO.AB(20473);
        internal static string WE = A.VO.AB(47306);
        internal static string XE = A.VO.AB(47327);
        internal static string YE = A.VO.AB(47360);
        internal static string ZE = A.VO.AB(20484);
        internal static string AF = A.VO.AB(47389);
        internal static string BF = A.VO.AB(47398);
        internal static string CF = A.VO.AB(47413);
        /// <summary>
        /// DF passes 20484, as ZE does four lines up, so the two fields start from the same
        /// argument.
        /// </summary>
        internal static string DF = A.VO.AB(20484);
        internal static string EF = A.VO.AB(47424);
        internal static string FF = A.VO.AB(47435);
        internal static string GF = A.VO.AB(47450);
        internal static string HF = A.VO.AB(47465);
        internal static string IF = A.VO.AB(47488);
        internal static string JF = A.VO.AB(47517);
        internal static string KF = A.VO.AB(47542);
        internal static string LF = A.VO.AB(47573);
        internal static string NF = A.VO.AB(47586);
        internal static string OF = A.VO.AB(47601);
        internal static string PF = A.VO.AB(47616);
        internal static string QF = A.VO.AB(47643);
        internal static string RF = A.VO.AB(47660);
        internal static string SF = A.VO.AB(47679);
        internal static string TF = A.VO.AB(47708);
        internal static string UF = A.VO.AB(47737);
        internal static string VF = A.VO.AB(47760);
        internal static string WF = A.VO.AB(47791);
        internal static string XF = A.VO.AB(47822);
        /// <summary>
        /// YF's 20547, and CG's 20579 a few lines below, also sit far outside the surrounding
        /// range, like VE's 20473.
        /// </summary>
        internal static string YF = A.VO.AB(20547);
        internal static string ZF = A.VO.AB(47855);
        internal static string AG = A.VO.AB(47862);
        internal static string BG = A.VO.AB(47877);
        internal static string CG = A.VO.AB(20579);
        internal static string DG = A.VO.AB(47892);
        internal static string EG = A.VO.AB(47905);
        internal static string FG = A.VO.AB(47926);
        internal static string GG = A.VO.AB(47941);
        internal static string HG = A.VO.AB(47960);
        internal static string IG = A.VO.AB(47985);
        internal static string JG = A.VO.AB(48018);
        internal static string KG = A.VO.AB(48059);
        internal static string LG = A.VO.AB(48092);
        internal static string MG = A.VO.AB(48133);
        internal static string NG = A.VO.AB(48164);
        internal static string OG = A.VO.AB(48213);
        internal static string PG = A.VO.AB(48238);
        internal static string QG = A.VO.AB(48249);
        /// <summary>
        /// RG repeats OG's 48213 from three lines up, and UG below repeats SG's 48282 in the same
        /// way.
        /// </summary>
        internal static string RG = A.VO.AB(48213);
        internal static string SG = A.VO.AB(48282);
        internal static string TG = A.VO.AB(48309);
        internal static string UG = A.VO.AB(48282);
        internal static string VG = A.VO.AB(48342);
        internal static string WG = A.VO.AB(48371);
        internal static string XG = A.VO.AB(48410);
        internal static string YG = A.VO.AB(48475);
        internal static string ZG = A.VO.AB(48506);
        internal static string AH = A.VO.AB(48563);
        internal static string BH = A.VO.AB(48586);
        internal static string CH = A.VO.AB(48595);
        internal static string DH = A.VO.AB(48614);
        /// <summary>
        /// EH, GH and HH all pass 3897, with FH's 48637 between them. That gives three fields with
        /// one argument, each reassignable on its own.
        /// </summary>
        internal static string EH = A.VO.AB(3897);
        internal static string FH = A.VO.AB(48637);
        internal static string GH = A.VO.AB(3897);
        internal static string HH = A.VO.AB(3897);
        internal static string IH = A.VO.AB(48652);
        internal static string JH = A.VO.AB(48673);
        internal static string KH = A.VO.AB(48690);
        internal static string LH = A.VO.AB(48713);
        internal static string MH = A.VO.AB(48722);
        internal static string NH = A.VO.AB(48765);
        internal static string OH = A.VO.AB(48790);
        internal static string PH = A.VO.AB(48807);
        internal static string QH = A.VO.AB(48826);
        internal static string RH = A.VO.AB(48869);
        internal static string SH = A.VO.AB(48898);
        internal static string TH = A.VO.AB(48931);
        internal static string UH = A.VO.AB(48970);
        internal static string VH = A.VO.AB(49003);
        internal static string WH = A.VO.AB(49024);
        internal static string XH = A.VO.AB(49045);
        internal static string YH = A.VO.AB(49072);
        internal static string ZH = A.VO.AB(49095);
        internal static string AI = A.VO.AB(49130);
        internal static string BI = A.VO.AB(49155);
        internal static string CI = A.VO.AB(49170);
        internal static string DI = A.VO.AB(49189);
        internal static string EI = A.VO.AB(49206);
        internal static string FI = A.VO.AB(49221);
        internal static string GI = A.VO.AB(49258);
        internal static string HI = A.VO.AB(49299);
        internal static string II = A.VO.AB(49342);
        internal static string JI = A.VO.AB(49379);
        /// <summary>
        /// KI, LI and MI pass 49426 on three consecutive lines.
        /// </summary>
        internal static string KI = A.VO.AB(49426);
        internal static string LI = A.VO.AB(49426);
        internal static string MI = A.VO.AB(49426);
        internal static string NI = A.VO.AB(49471);
        internal static string OI = A.VO.AB(49496);
        internal static string PI = A.VO.AB(49529);
        internal static string QI = A.VO.AB(49562);
        internal static string RI = A.VO.AB(49603);
        internal static string SI = A.VO.AB(49630);
        internal static string TI = A.VO.AB(49671);
        internal static string UI = A.VO.AB(49726);
        /// <summary>
        /// VI passes 1301, and FK further down passes 1284; these are the two smallest arguments in
        /// the whole list.
        /// </summary>
        internal static string VI = A.VO.AB(1301);
        internal static string WI = A.VO.AB(49761);
        internal static string XI = A.VO.AB(49778);
        internal static string YI = A.VO.AB(49799);
        internal static string ZI = A.VO.AB(49810);
        internal static string AJ = A.VO.AB(49829);
        internal static string BJ = A.VO.AB(49858);
        internal static string CJ = A.VO.AB(49883);
        internal static string DJ = A.VO.AB(49922);
        internal static string EJ = A.VO.AB(49945);
        internal static string FJ = A.VO.AB(49962);
        internal static string GJ = A.VO.AB(49987);
        internal static string HJ = A.VO.AB(50026);
        internal static string IJ = A.VO.AB(50049);
        internal static string JJ = A.VO.AB(50080);
        internal static string KJ = A.VO.AB(50107);
        internal static string LJ = A.VO.AB(50144);
        internal static string MJ = A.VO.AB(50157);
        internal static string NJ = A.VO.AB(50172);
        internal static string OJ = A.VO.AB(50185);
        /// <summary>
        /// PJ, QJ and RJ likewise share one argument, 9899, on three consecutive lines. TJ below
        /// takes 7203, again outside the surrounding range.
        /// </summary>
        internal static string PJ = A.VO.AB(9899);
        internal static string QJ = A.VO.AB(9899);
        internal static string RJ = A.VO.AB(9899);
        internal static string SJ = A.VO.AB(50214);
        internal static string TJ = A.VO.AB(7203);
        internal static string UJ = A.VO.AB(50229);
        internal static string VJ = A.VO.AB(50238);
        internal static string WJ = A.VO.AB(50249);
        /// <summary>
        /// The names run from WJ to YJ here. A field named XJ could not be declared, because C#
        /// forbids a member with the name of its enclosing type; the field in this position is
        /// named ate.
        /// </summary>
        internal static string ate = A.VO.AB(50264);
        internal static string YJ = A.VO.AB(50291);
        internal static string ZJ = A.VO.AB(50326);
        internal static string AK = A.VO.AB(50351);
        internal static string BK = A.VO.AB(50398);
        internal static string CK = A.VO.AB(50433);
        internal static string DK = A.VO.AB(50452);
        internal static string EK = A.VO.AB(50509);
        internal static string FK = A.VO.AB(1284);
        internal static string GK = A.VO.AB(50556);
        internal static string HK = A.VO.AB(50573);
        internal static string IK = A.VO.AB(50588);
        /// <summary>
        /// JK repeats BI's 49155, and NK, SK and WK below repeat CI's 49170, DI's 49189 and EI's
        /// 49206. This stretch therefore reuses that earlier run of four arguments in the same
        /// order.
        /// </summary>
        internal static string JK = A.VO.AB(49155);
        internal static string KK = A.VO.AB(11411);
        internal static string LK = A.VO.AB(50601);
        internal static string MK = A.VO.AB(50614);
        internal static string NK = A.VO.AB(49170);
        internal static string PK = A.VO.AB(50627);
        internal static string QK = A.VO.AB(50648);
        internal static string RK = A.VO.AB(50667);
        internal static string SK = A.VO.AB(49189);
        internal static string TK = A.VO.AB(50688);
        internal static string UK = A.VO.AB(50715);
        internal static string VK = A.VO.AB(50730);
        internal static string WK = A.VO.AB(49206);
        internal static string XK = A.VO.AB(50753);
        internal static string YK = A.VO.AB(50774);
        internal static string ZK = A.VO.AB(50791);
        internal static string AL = A.VO.AB(50808);
        internal static string BL = A.VO.AB(50821);
        internal static string CL = A.VO.AB(50840);
        internal static string DL = A.VO.AB(50859);
        internal static string EL = A.VO.AB(50888);
        internal static string FL = A.VO.AB(50921);
        internal static string GL = A.VO.AB(50974);
        internal static string HL = A.VO.AB(51021);
        internal static string IL = A.VO.AB(51072);
        internal static string JL = A.VO.AB(51097);
        internal static string KL = A.VO.AB(51142);
        internal static string LL = A.VO.AB(51171);
        internal static string ML = A.VO.AB(51200);
        internal static string NL = A.VO.AB(51229);
        internal static string OL = A.VO.AB(51262);
        internal static string PL = A.VO.AB(51301);
        internal static string QL = A.VO.AB(51336);
        internal static string RL = A.VO.AB(51359);
        internal static string SL = A.VO.AB(51390);
        internal static string TL = A.VO.AB(51425);
        internal static string UL = A.VO.AB(51460);
        internal static string VL = A.VO.AB(51477);
        internal static string WL = A.VO.AB(51492);
        internal static string XL = A.VO.AB(51519);
        internal static string YL = A.VO.AB(51540);
        /// <summary>
        /// ZL repeats LG's 48092 from well above, so reuse of an argument is not limited to
        /// neighbouring lines.
        /// </summary>
        internal static string ZL = A.VO.AB(48092);
        internal static string AM = A.VO.AB(51571);
        internal static string BM = A.VO.AB(51614);
        internal static string CM = A.VO.AB(51667);
        internal static string DM = A.VO.AB(51686);
        internal static string EM = A.VO.AB(51711);
        internal static string FM = A.VO.AB(51746);
        internal static string GM = A.VO.AB(51787);
        internal static string HM = A.VO.AB(51812);
        internal static string IM = A.VO.AB(51845);
        internal static string JM = A.VO.AB(51870);
        internal static string KM = A.VO.AB(51913);
        internal static string LM = A.VO.AB(51938);
        internal static string MM = A.VO.AB(51961);
        internal static string NM = A.VO.AB(51996);
        internal static string OM = A.VO.AB(52025);
        internal static string PM = A.VO.AB(52074);
        internal static string QM = A.VO.AB(52109);
        internal static string RM = A.VO.AB(52156);
        internal static string SM = A.VO.AB(52235);
        internal static string TM = A.VO.AB(52276);
        internal static string UM = A.VO.AB(52311);
        internal static string VM = A.VO.AB(52366);
        internal static string WM = A.VO.AB(52415);
        internal static string XM = A.VO.AB(52438);
        internal static string YM = A.VO.AB(52471);
        internal static string ZM = A.VO.AB(52496);
        internal static string AN = A.VO.AB(52523);
        internal static string BN = A.VO.AB(52546);
        internal static string CN = A.VO.AB(52565);
        internal static string DN = A.VO.AB(52594);
        internal static string FN = A.VO.AB(52615);
        internal static string GN = A.VO.AB(52636);
        internal static string HN = A.VO.AB(52661);
        internal static string IN = A.VO.AB(52680);
        /// <summary>
        /// JN, KN and LN all pass 11183, a value outside the surrounding range.
        /// </summary>
        internal static string JN = A.VO.AB(11183);
        internal static string KN = A.VO.AB(11183);
        internal static string LN = A.VO.AB(11183);
        internal static string MN = A.VO.AB(52701);
        internal static string NN = A.VO.AB(52712);
        internal static string ON = A.VO.AB(52731);
        internal static string PN = A.VO.AB(52766);
        internal static string QN = A.VO.AB(52795);
        internal static string RN = A.VO.AB(52828);
        internal static string SN = A.VO.AB(52853);
        internal static string TN = A.VO.AB(52902);
        internal static string UN = A.VO.AB(52931);
        internal static string WN = A.VO.AB(52972);
        internal static string XN = A.VO.AB(53009);
        internal static string YN = A.VO.AB(53048);
        internal static string ZN = A.VO.AB(53077);
        internal static string AO = A.VO.AB(53128);
        internal static string BO = A.VO.AB(53165);
        internal static string CO = A.VO.AB(53204);
        internal static string DO = A.VO.AB(53237);
        internal static string EO = A.VO.AB(53272);
        internal static string FO = A.VO.AB(53317);
        internal static string GO = A.VO.AB(53360);
        internal static string HO = A.VO.AB(53387);
        internal static string JO = A.VO.AB(53446);
        internal static string KO = A.VO.AB(53465);
        internal static string LO = A.VO.AB(53478);
        internal static string MO = A.VO.AB(53495);
        internal static string NO = A.VO.AB(53524);
        internal static string OO = A.VO.AB(53537);
        /// <summary>
        /// PO and QO repeat NO's 53524 from two lines up, with OO's 53537 between them.
        /// </summary>
        internal static string PO = A.VO.AB(53524);
        internal static string QO = A.VO.AB(53524);
        internal static string RO = A.VO.AB(53556);
        internal static string SO = A.VO.AB(53577);
        internal static string TO = A.VO.AB(53604);
        internal static string UO = A.VO.AB(53621);
        /// <summary>
        /// Inside XJ, the simple name VO now means this string field. The A. prefix on every
        /// A.VO.AB call in the class is what lets those calls reach the type VO; written as a bare
        /// VO.AB, the name would bind to this field instead. XO, two lines below, repeats this
        /// field's argument, 53650.
        /// </summary>
        internal static string VO = A.VO.AB(53650);
        internal static string WO = A.VO.AB(53665);
        internal static string XO = A.VO.AB(53650);
        internal static string YO = A.VO.AB(53698);
        internal static string ZO = A.VO.AB(24391);
        internal static string AP = A.VO.AB(53713);
        internal static string CP = A.VO.AB(53738);
        internal static string DP = A.VO.AB(53755);
        internal static string EP = A.VO.AB(53770);
        internal static string FP = A.VO.AB(53811);
        internal static string GP = A.VO.AB(53868);
        internal static string IP = A.VO.AB(53927);
        internal static string JP = A.VO.AB(53982);
        internal static string KP = A.VO.AB(54021);
        internal static string MP = A.VO.AB(54058);
        internal static string NP = A.VO.AB(54093);
        internal static string OP = A.VO.AB(54154);
        internal static string PP = A.VO.AB(54203);
        internal static string QP = A.VO.AB(54264);
        internal static string RP = A.VO.AB(54331);
        internal static string SP = A.VO.AB(54400);
        internal static string TP = A.VO.AB(54467);
        internal static string UP = A.VO.AB(54554);
        internal static string VP = A.VO.AB(54627);
        internal static string WP = A.VO.AB(54718);
        internal static string XP = A.VO.AB(54729);
        internal static string YP = A.VO.AB(1714);
        internal static string ZP = A.VO.AB(54742);
        internal static string AQ = A.VO.AB(54763);
        internal static string BQ = A.VO.AB(54780);
        internal static string CQ = A.VO.AB(54805);
        internal static string DQ = A.VO.AB(54904);
        internal static string EQ = A.VO.AB(55040);
        internal static string FQ = A.VO.AB(55190);
        internal static string GQ = A.VO.AB(55356);
        internal static string HQ = A.VO.AB(55369);
        internal static string IQ = A.VO.AB(55386);
        internal static string JQ = A.VO.AB(55413);
        internal static string KQ = A.VO.AB(55440);
        internal static string LQ = A.VO.AB(55475);
        internal static string MQ = A.VO.AB(55510);
        internal static string NQ = A.VO.AB(55555);
        internal static string OQ = A.VO.AB(55624);
        internal static string PQ = A.VO.AB(55663);
        internal static string QQ = A.VO.AB(55696);
        internal static string RQ = A.VO.AB(55749);
        internal static string SQ = A.VO.AB(55808);
        internal static string TQ = A.VO.AB(55841);
        internal static string UQ = A.VO.AB(55872);
        /// <summary>
        /// VQ repeats UQ's 55872 from the line above.
        /// </summary>
        internal static string VQ = A.VO.AB(55872);
        internal static string WQ = A.VO.AB(55905);
        internal static string XQ = A.VO.AB(55932);
        internal static string YQ = A.VO.AB(55971);
        /// <summary>
        /// ZQ is the last initializer, so its call is the final A.VO.AB call made when the type's
        /// fields are set up.
        /// </summary>
        internal static string ZQ = A.VO.AB(56012);

        /// <summary>
        /// Every path returns the A.VO.AB result for 44313, because the four key matches and the
        /// fallback all pass that same argument. The RTB.AB checks still run in order until one
        /// returns true, so a non-null argument causes one to four of those calls before the same
        /// return.
        /// </summary>
        internal static string AB(string language)
        {
            // A null argument skips all four RTB.AB calls and goes straight to the final return.
            // This guard appears in all nine methods, so RTB.AB never receives null from this
            // class.
            if (language != null)
            {
                // The keys are the A.VO.AB results for 7259, 14016, 14027 and 14038, and each of
                // the nine methods checks them in this order. Each key is fetched just before its
                // own check, so a later key is fetched only after every earlier check has returned
                // false.
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(44313);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(44313);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(44313);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(44313);
            }
            // Reached for a null argument, or when all four RTB.AB calls return false.
            return A.VO.AB(44313);
        }
        /// <summary>
        /// Maps the first and third keys, and any null or unmatched argument, to the result for
        /// 20560; only the second key (44342) and the fourth (44369) lead elsewhere. For example,
        /// if RTB.AB returns false for the first two keys and true for the third, the third check
        /// returns 20560's result, which is also what the fallback would return.
        /// </summary>
        internal static string CB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(20560);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(44342);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(20560);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(44369);
            }
            return A.VO.AB(20560);
        }
        /// <summary>
        /// Gives each key its own argument, 44410, 44443, 44476 and 44515 in key order, and falls
        /// back to 44410. A null or unmatched argument therefore returns what a match on the first
        /// key returns.
        /// </summary>
        internal static string DB(string language)
        {
            if (language != null)
            {
                // Checks run top to bottom and return at the first true result. If RTB.AB returned
                // true for both the first and the second key, the first key's branch would decide,
                // and the second check would never run.
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(44410);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(44443);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(44476);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(44515);
            }
            return A.VO.AB(44410);
        }
        /// <summary>
        /// Here the fallback, 44571, equals the second key's argument, whereas DB and JB fall back
        /// to their first key's argument. A null or unmatched argument thus returns what a match on
        /// the second key returns.
        /// </summary>
        internal static string EB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(44546);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(44571);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(44596);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(44613);
            }
            return A.VO.AB(44571);
        }
        /// <summary>
        /// Uses five distinct arguments: 44630, 44677, 44730 and 44785 for the keys, and 44836 for
        /// the fallback. Unlike AB, CB, DB, EB and JB, the fallback argument here repeats no
        /// branch's argument.
        /// </summary>
        internal static string FB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(44630);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(44677);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(44730);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(44785);
            }
            // The fallback argument 44836 appears in none of the four branches above it.
            return A.VO.AB(44836);
        }
        /// <summary>
        /// Same shape as FB, with 44871, 44896, 44923 and 44946 for the four keys and a separate
        /// fallback, 44965.
        /// </summary>
        internal static string GB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(44871);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(44896);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(44923);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(44946);
            }
            return A.VO.AB(44965);
        }
        /// <summary>
        /// For example, take an argument where RTB.AB returns false on the first key and true on
        /// the second. HB then calls RTB.AB twice, fetches only the keys for 7259 and 14016, and
        /// returns the result for 45021; the keys for 14027 and 14038 are never fetched on that
        /// path.
        /// </summary>
        internal static string HB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(45002);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(45021);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(45042);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(45089);
            }
            // A null or unmatched argument falls to 45118, an argument that no branch in this
            // method passes.
            return A.VO.AB(45118);
        }
        /// <summary>
        /// Uses the key arguments 45137, 45164, 45207 and 45248 and a fallback of 45295, again five
        /// distinct arguments, as in FB, GB and HB.
        /// </summary>
        internal static string IB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(45137);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(45164);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(45207);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(45248);
            }
            return A.VO.AB(45295);
        }
        /// <summary>
        /// Maps the keys to 45322, 45355, 45394 and 45447, and, like DB, falls back to the first
        /// key's argument, 45322. Null and unmatched arguments therefore share the first key's
        /// result.
        /// </summary>
        internal static string JB(string language)
        {
            if (language != null)
            {
                if (RTB.AB(language, A.VO.AB(7259)))
                    return A.VO.AB(45322);
                if (RTB.AB(language, A.VO.AB(14016)))
                    return A.VO.AB(45355);
                if (RTB.AB(language, A.VO.AB(14027)))
                    return A.VO.AB(45394);
                if (RTB.AB(language, A.VO.AB(14038)))
                    return A.VO.AB(45447);
            }
            // Same argument as the first branch at the top of this method.
            return A.VO.AB(45322);
        }
    }
}
