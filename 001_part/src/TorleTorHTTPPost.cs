/*
 * The fields of one TorleTor request, kept in the order they are registered. TorleTorHTTP posts
 * them as a form (application/x-www-form-urlencoded) through the engine's WWWForm; a request with no
 * field is sent as a plain GET.
 */
using System.Collections.Generic;
using UnityEngine;

public class TorleTorHTTPPost
{
	readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

	public void Register(string key, string value)
	{
		fields.Add(new KeyValuePair<string, string>(key, value));
	}

	/// <summary>
	/// The fields as a WWWForm, or null when nothing was registered.
	/// </summary>
	public WWWForm form
	{
		get
		{
			if (fields.Count == 0) return null;

			WWWForm result = new WWWForm();
			foreach (KeyValuePair<string, string> pair in fields)
			{
				result.AddField(pair.Key, pair.Value);
			}
			return result;
		}
	}
}
