/*
 * TorleTor's helpers. The field encoding that TorleTor puts on the values it posts: the text's UTF-8
 * bytes XOR the four key bytes of EncodeBit in turn (byte i with EncodeBit[i % 4]), written as Base64;
 * the server undoes it with the same key (TorleTor.Connect sets 157, 50, 115, 211 while the key is
 * still all zero).
 */
using System;
using System.Text;
using UnityEngine;

public static class TorleTorFunc
{
	public static byte[] EncodeBit = new byte[4];

	public static void InitEncodeBit(int bit0, int bit1, int bit2, int bit3)
	{
		EncodeBit[0] = (byte)bit0;
		EncodeBit[1] = (byte)bit1;
		EncodeBit[2] = (byte)bit2;
		EncodeBit[3] = (byte)bit3;
	}

	public static string encode(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] ^= EncodeBit[i % 4];
		}
		return Convert.ToBase64String(bytes);
	}

	public static bool IsEquals(string a, string b)
	{
		return string.Equals(a, b, StringComparison.Ordinal);
	}

	public static bool IsBlank(string text)
	{
		return text == null || text.Trim().Length == 0;
	}

	/// <summary>
	/// The linkage by its name as the server writes it.
	/// </summary>
	public static DALLATRA_LINKAGE StringToLinkage(string text)
	{
		return (DALLATRA_LINKAGE)Enum.Parse(typeof(DALLATRA_LINKAGE), text);
	}

	/// <summary>
	/// Written to the console only while TorleTor.SetLog(true) is on.
	/// </summary>
	public static void Log(string text)
	{
		if (TorleTor.data.bLog)
		{
			Debug.Log("[TorleTor] " + text);
		}
	}
}
