/// <summary>
/// Optional per-request answer handler of HEHTTPChannel. When set it receives the response text
/// instead of the callback and is responsible for calling it; the base passes the text on as an
/// OK answer.
/// </summary>
public class HEHTTPReponseHandler
{
    public virtual void ReponseHandler(string response, OnRequestFinishedDelegate callback)
    {
        if (callback != null)
        {
            callback((int)HttpStatus.HttpOk, response);
        }
    }
}
