/// <summary>
/// The studio's social pages.
/// </summary>
public static class AppConfig
{
    public const string SinaUrl = "https://weibo.com/example";
    public const string FacebookUrl = "https://www.facebook.com/example";
}
