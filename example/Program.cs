// The start: runs the title scene as the player would, walks the login to its end, then taps the
// guest button, and prints the engine's log and the scene it ends in.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		using var server = PublisherServer.Start();
		Environment.SetEnvironmentVariable("TORLETOR_SERVER", server.url);
		TitleScene.Load();
		var stage = AppGlobal.self.CurTitleStatus;
		Console.WriteLine("Title stage: " + stage);
		for (int frame = 0; frame < 400 && !AppGlobal.self.isCompleteLogin; ++frame) {
			Application.Step(0.025f);
			if (AppGlobal.self.CurTitleStatus != stage) Console.WriteLine("Title stage: " + (stage = AppGlobal.self.CurTitleStatus));
		}
		for (int frame = 0; frame < 80; ++frame) Application.Step(0.025f);
		Console.WriteLine("Title status: " + AppGlobal.self.CurTitleStatus + ", login complete: " + AppGlobal.self.isCompleteLogin);

		GameObject.Find("GuestButton").SendMessage("OnClick");
		for (int frame = 0; frame < 200 && Application.loadedLevelName == "scene_title"; ++frame) Application.Step(0.025f);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		return 0;
	}
}
