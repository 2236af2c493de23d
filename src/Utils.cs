/// <summary>
/// Language switches of the share paths.
/// </summary>
public static class Utils
{
    public static bool IsChineseSimplified()
    {
        return HESingleton<HELocalization>.Instance.GetCurrentLanguage() == "zh-CN";
    }

    /// <summary>
    /// The WeChat share path is for Simplified Chinese; whether WeChat is installed cannot be asked
    /// here.
    /// </summary>
    public static bool UseWechat()
    {
        return IsChineseSimplified();
    }
}
