/*
 * One packet of the server's answer, as TorleTorHTTP reads it: a line of form-encoded pairs
 * "Compile=Login&linkage=GOOGLEPLAY&..." ("+" or %20 for a space). Compile names what the packet is;
 * TorleTor.Receive and the listeners read the other values by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class TorleTorParameter
{
	readonly Dictionary<string, string> values = new Dictionary<string, string>();
	readonly List<string> keys = new List<string>();

	public TorleTorParameter(string packet)
	{
		foreach (string pair in packet.Split('&'))
		{
			if (pair.Length == 0) continue;

			int equal = pair.IndexOf('=');
			string key = Unescape(equal < 0 ? pair : pair.Substring(0, equal));
			string value = equal < 0 ? string.Empty : Unescape(pair.Substring(equal + 1));

			if (!values.ContainsKey(key)) keys.Add(key);
			values[key] = value;
		}
	}

	static string Unescape(string text)
	{
		return Uri.UnescapeDataString(text.Replace('+', ' '));
	}

	/// <summary>
	/// The value of the key, or null when the packet has none.
	/// </summary>
	public string Get(string key)
	{
		string value;
		if (values.TryGetValue(key, out value)) return value;
		return null;
	}

	/// <summary>
	/// The value as a number written with a dot ("1.25").
	/// </summary>
	public float GetFloat(string key)
	{
		return float.Parse(Get(key), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The whole packet as text for the log: "Compile=Echo, key=value, ...".
	/// </summary>
	public string GetEcho()
	{
		StringBuilder echo = new StringBuilder();
		foreach (string key in keys)
		{
			if (echo.Length > 0) echo.Append(", ");
			echo.Append(key).Append('=').Append(values[key]);
		}
		return echo.ToString();
	}
}
