/*
 * Holds header values for requests and, on each HeaderData call, builds a fresh dictionary of them
 * under short keys. AddHTTPQueue increments St and calls HeaderData once per queued request. St's
 * setter pins it to 0 while no unique token is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class HEHTTPHeader
{
	private int      m_St;
	private string   m_Version = "1.0";
	private string   m_MetaVersion = string.Empty;
	private int      m_ClientType = 1;
	private string   m_AppId = "1";	
	private string   m_Language = string.Empty;
	private string   m_PlatformFinder = string.Empty;
	private Dictionary<string, object> m_OthersInfos;
	private bool     m_Notify = true;
	private string   m_SessionKey = string.Empty;
	private string   m_UniqueToken = string.Empty;

	public HEHTTPHeader()
	{
		m_OthersInfos = new Dictionary<string, object>();
	}

	public Dictionary<string, object> HeaderData()
	{
		Dictionary<string, object> headerData = new Dictionary<string, object>();
		headerData["st"]      = m_St;
		headerData["lang"]    = m_Language;
		headerData["sk"]      = m_SessionKey;
		headerData["pf"]      = m_PlatformFinder;
		headerData["aid"]     = m_AppId;
		headerData["mv"]      = m_MetaVersion;
		headerData["v"]       = m_Version;
		headerData["ct"]      = m_ClientType;
		// The "uk" entry is left out only when the token equals the empty string; a null token is
		// still written.
		if(m_UniqueToken != string.Empty)
			headerData["uk"]      = m_UniqueToken;	
		headerData["notify"]  = m_Notify;
		// This is the same dictionary instance AddOthersInfo and ClearOthersInfo modify, not a
		// copy.
		headerData["others"]  = m_OthersInfos;
		return headerData;
	}

	public void AddOthersInfo(string key, object value)
	{
		m_OthersInfos[key] = value;
	}

	public void ClearOthersInfo()
	{
		m_OthersInfos.Clear();
	}
	
	public string Version
	{
		get { return m_Version; }
		set { m_Version = value;}
	}

  public string MetaVersion
	{
		get { return m_MetaVersion; }
		set { m_MetaVersion = value;}
	}

	public int ClientType
	{
		get { return m_ClientType; }
		set { m_ClientType = value;}
	}

	public string AppId
	{
		get { return m_AppId; }
		set { m_AppId = value;}
	}

	public string Language
	{
		get { return m_Language; }
		set { m_Language = value;}
	}

	public string PlatformFinder
	{
		get { return m_PlatformFinder; }
		// The value is stored lowercased, so a null value throws here.
		set { m_PlatformFinder = value.ToLower();}
	}

	public string SessionKey
	{
		get { return m_SessionKey; }
		set { m_SessionKey = value;}
	}

	public string UniqueToken
	{
		get { return m_UniqueToken; }
		set { m_UniqueToken = value;}
	}

	public int St
	{
		get { return m_St; }
		set {
			// Without a unique token, any assigned value is discarded, so St++ keeps st at 0; with
			// a token, St++ moves st from 5 to 6.
			if(m_UniqueToken == string.Empty)
				m_St = 0;
			else
				m_St = value;
		}
	}
}
