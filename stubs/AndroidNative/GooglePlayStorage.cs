// Part of the stand-in for Google Play services (Stan's Assets Android Native): where the service's data for
// this player lives, under Application.persistentDataPath/GooglePlay, so it survives a restart.
using System.IO;
using UnityEngine;

public static class GooglePlayStorage
{
	public static string Dir(string area)
	{
		string dir = Path.Combine(Application.persistentDataPath, "GooglePlay", area);
		Directory.CreateDirectory(dir);
		return dir;
	}
}
