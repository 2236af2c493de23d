/*
 * Builds one binary POST request and turns its reply into a string that goes to a handler or a
 * callback. The second constructor wraps a method name and optional params with header data in a
 * nested array, converts that to bytes and, like the first, passes them to InitChannel. Nothing
 * goes out until Send is called. OnRequestFinished maps the status code, keeps "{}" unless the
 * status is OK and the data validates, and routes the result to the handler if one is set, else to
 * the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using BestHTTP;
using AmfData;

public class HEHTTPChannel
{
  private HEHTTPReponseHandler m_HTTPReponseHandler;
  private HTTPRequest          m_Requst;
  /// <summary>
  /// Starts as a no-op, but InitChannel always overwrites it with the caller's callback, which the
  /// second constructor lets be null, so OnRequestFinished still checks for null.
  /// </summary>
  private OnRequestFinishedDelegate m_Callback = (a, b) => {};
  public HEHTTPChannel(string url, byte[] data, OnRequestFinishedDelegate callback)
  {
    InitChannel(url, data, callback);
  }

  public HEHTTPChannel(string url, Dictionary<string, object> headerData, string method, Dictionary<string, object> paramsDict = null, OnRequestFinishedDelegate callback = null, HEHTTPReponseHandler handler = null)
  {
    Dictionary<string, object> postData = new Dictionary<string, object>();
    postData["method"] = method;
    if (paramsDict != null)
    {
      postData["params"] = paramsDict;
    }
    Debug.Log("postData: " + HEJson.Encode(postData));
    // Slot 0 holds the header dictionary and slot 1 a one-element array holding the method/params
    // dictionary; this nesting is what gets converted to the request bytes.
    AmfData.CMixArray headerPostData = new CMixArray(2);
    headerPostData[0]                = headerData;
    CMixArray requestData            = new CMixArray(1);
    requestData[0]                   = postData;
    headerPostData[1]                = requestData;

    // With a handler set, OnRequestFinished gives it the reply string and the callback instead of
    // invoking the callback itself.
    m_HTTPReponseHandler = handler;
    InitChannel(url, HEPostDataConvertor.ConvertorD(headerPostData), callback);
  }

  public void Send()
  {
    m_Requst.Send();
  }

  // Private functions
  private void InitChannel(string url, byte[] data, OnRequestFinishedDelegate callback)
  {
    m_Callback        = callback;
    m_Requst          = new HTTPRequest(
                                        new Uri(url), 
                                        HTTPMethods.Post, 
                                        OnRequestFinished
                                       );
    m_Requst.AddHeader("Content-Type", "application/octet-stream");
    m_Requst.RawData = data;
  }

  private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
  {
    byte[] responseData = response != null ? response.Data : null;
    HttpStatus status = HttpStatus.HttpStatusNone;
    // A null response, or a status code with no HttpStatus member, is reported as HttpStatusNone
    // rather than as its raw number.
    if (response != null && Enum.IsDefined(typeof(HttpStatus), response.StatusCode))
    {
      status = (HttpStatus)response.StatusCode;
    }
    // Any non-OK status or failed validation leaves this empty JSON object, so the handler or
    // callback always receives a non-null string.
    string responseString = "{}";
    if (status == HttpStatus.HttpOk && HEPostDataConvertor.ValidateReponseData(responseData))
    {
      responseString = HEPostDataConvertor.ConvertorU(responseData);
    }

    if (m_HTTPReponseHandler != null)
    {
      m_HTTPReponseHandler.ReponseHandler(responseString, m_Callback);
    }
    else if (m_Callback != null)
    {
      m_Callback((int)status, responseString);
    }
  }
}
