// Test helper: a fresh engine world for each test, frames, and clicks as NGUI delivers them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	// Destroys every object of the previous test and points the saves at a new empty folder.
	public static void Fresh()
	{
		DestroyAll();
		Application.LoadLevel("scene_title");
		Resources.UnloadUnusedAssets();
		Time.timeScale = 1f;
		var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
	}

	// Every object, those kept across scene loads too, as when the program ends; the save folder stays.
	public static void DestroyAll()
	{
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t && t.parent == null) UnityEngine.Object.DestroyImmediate(t.gameObject);
	}

	// The title scene, stepped until its login is done and the save loaded.
	public static void Boot()
	{
		TitleScene.Load();
		Until(() => AppGlobal.self.isCompleteLogin);
	}

	public static void Frames(int count, float deltaTime = 0.025f)
	{
		for (int i = 0; i < count; ++i) Application.Step(deltaTime);
	}

	// Steps frames until the condition holds; fails the test after the limit.
	public static void Until(Func<bool> condition, int limit = 2000)
	{
		for (int i = 0; i < limit && !condition(); ++i) Application.Step(0.025f);
		Assert.True(condition(), "condition not reached in " + limit + " frames");
	}

	// As NGUI: a tap reaches only an active object whose button, where it has one, is enabled.
	public static void Click(GameObject go)
	{
		var button = go.GetComponent<UIButton>();
		var image = go.GetComponent<UIImageButton>();
		if (go.activeInHierarchy && (!button || button.isEnabled) && (!image || image.isEnabled)) go.SendMessage("OnClick");
	}
}
