/// <summary>
/// The four languages of the localization tables.
/// </summary>
public enum ELanguage
{
    English = 0,
    ChineseSimplified,
    ChineseTraditional,
    Japanese,
}
