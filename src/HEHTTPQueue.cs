/*
 * Collects channels and sends them in batches, in insertion order, once the pending count reaches
 * the maximum; with the default maximum of 1, each channel is sent as soon as it is added.
 */
using System.Collections.Generic;
using UnityEngine;

public class HEHTTPQueue
{
	private List<HEHTTPChannel> m_QueueList;
	private int                 m_MaxQueueSize = 1;

	public HEHTTPQueue(int maxQueueSize = 1)
	{
		m_MaxQueueSize = maxQueueSize;
		m_QueueList    = new List<HEHTTPChannel>();
	}

	public void AddQueue(HEHTTPChannel channel)
	{
		m_QueueList.Add(channel);
		// Because of >=, a maximum of 3 holds two channels and sends all three on the third add; a
		// maximum of 0 or less sends each channel immediately.
		if(m_QueueList.Count >= m_MaxQueueSize)
			ExecuteQueue();
	}

	public void AddHTTPQueue(
		string                        url, 
		HEHTTPHeader                  header, 
		string                        method, 
		Dictionary<string, object>    paramsDict = null, 
		OnRequestFinishedDelegate callback   = null,
		HEHTTPReponseHandler          handler    = null
	                        )
	{
		// Incremented before HeaderData so the new value is the one sent.
		header.St++;
		AddQueue (new HEHTTPChannel (url, header.HeaderData (), method, paramsDict, callback, handler));
	}
	public void ExecuteQueue()
	{
		int queueSize = m_QueueList.Count;
		for(int i = 0 ; i < queueSize ; i++)
			m_QueueList[i].Send();

		m_QueueList.Clear();
	}
}
