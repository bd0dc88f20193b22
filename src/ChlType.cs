/// <summary>
/// Holds the channel identifiers as compile-time string constants, so other code compares against a
/// named value instead of retyping the literal. SCfg.channel defaults to the same value as ChlMI.
/// The values mix lower case, camel case and capitalised forms and are used exactly as written.
/// </summary>
public class ChlType
{
    public const string ChlDemo = "demo";
    public const string ChlNone = "none";
    public const string Chl25pp = "25pp";
    public const string Chl91_IOS = "91ios";
    public const string Chl91_AND = "91and";
    public const string ChlMI = "mi";
    public const string ChlApp = "app";
    public const string ChlIphone = "iphone";
    public const string Chl360 = "360";
    public const string ChlDownjoy = "downjoy";
    public const string ChlUCAnd = "ucAnd";
    public const string ChlUCIOS = "ucIOS";
    public const string ChlIapppay = "inapppay";
    public const string ChlNduoa = "nduoa";
    public const string ChlGfanAnd = "gfanAnd";
    public const string ChlCM = "chinaMobile";
    public const string ChlMumayi = "mumayi";
    public const string ChlLenovo = "lenovo";

    /// <summary>
    /// From here on the values use capitals and underscores, and C# string equality is ordinal and
    /// case-sensitive by default, so "Self" and "self" would not match.
    /// </summary>
    public const string ChlTaskNPC = "task_npc";
    public const string ChlSelf = "Self";
    public const string ChlSelf_001 = "Self_001";
    public const string ChlSelf_002 = "Self_002";
    public const string ChlSelf_003 = "Self_003";
    public const string ChlSelf_004 = "Self_004";
    public const string ChlSelf_005 = "Self_005";
    public const string ChlSelf_GOOGLE = "Self_GP";
    public const string ChlMobile_MM = "Mobile_MM";
    public const string ChlMobile_CM = "Mobile_CM";
    public const string ChlAnZhi = "AnZhi";
}
