/// <summary>
/// Answer of an HEHTTPChannel request: the status code and the decoded response text.
/// </summary>
public delegate void OnRequestFinishedDelegate(int statusCode, string response);
