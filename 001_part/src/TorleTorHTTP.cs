/*
 * TorleTor's transport, a component on the object given to TorleTor.Connect. Requests are sent one
 * after another, in the order posted, through the engine's WWW: new WWW(url, WWWForm) for a request
 * with fields, new WWW(url) for one without. The answer's body holds one packet a line (see
 * TorleTorParameter), each handed to TorleTor.Receive in turn; a failed request goes to
 * TorleTor.HttpError, a body without any packet carrying Compile to TorleTor.ProtocolError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TorleTorHTTP : MonoBehaviour
{
	readonly Queue<KeyValuePair<string, TorleTorHTTPPost>> queue = new Queue<KeyValuePair<string, TorleTorHTTPPost>>();
	bool sending;

	public void Post(string url, TorleTorHTTPPost post)
	{
		TorleTorFunc.Log("(Post : " + url + ")");
		queue.Enqueue(new KeyValuePair<string, TorleTorHTTPPost>(url, post));

		if (!sending)
		{
			StartCoroutine(TaskSend());
		}
	}

	IEnumerator TaskSend()
	{
		sending = true;
		while (queue.Count > 0)
		{
			KeyValuePair<string, TorleTorHTTPPost> request = queue.Dequeue();
			WWWForm form = request.Value != null ? request.Value.form : null;
			WWW www = form != null ? new WWW(request.Key, form) : new WWW(request.Key);

			yield return www;

			try
			{
				Answer(www);
			}
			catch (Exception e)
			{
				Debug.LogError("[TorleTor] " + www.url + " : " + e);
			}
		}
		sending = false;
	}

	void Answer(WWW www)
	{
		if (!string.IsNullOrEmpty(www.error))
		{
			TorleTorFunc.Log("(HttpError : " + www.url + " " + www.error + ")");
			TorleTor.HttpError(www);
			return;
		}

		List<TorleTorParameter> packets = new List<TorleTorParameter>();
		foreach (string line in www.text.Split('\n'))
		{
			string packet = line.Trim();
			if (packet.Length == 0) continue;

			TorleTorParameter col = new TorleTorParameter(packet);
			if (col.Get("Compile") != null) packets.Add(col);
		}

		if (packets.Count == 0)
		{
			TorleTorFunc.Log("(ProtocolError : " + www.url + ")");
			TorleTor.ProtocolError(www);
			return;
		}

		foreach (TorleTorParameter col in packets)
		{
			TorleTorFunc.Log("(Receive : " + col.GetEcho() + ")");
			TorleTor.Receive(col);
		}
	}
}
