/// <summary>
/// HTTP status of a channel's answer; a code not listed here counts as HttpStatusNone.
/// </summary>
public enum HttpStatus : int
{
    HttpStatusNone = 0,
    HttpOk = 200,
}
