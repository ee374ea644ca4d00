using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh run: empty prefs and scene, default flags, server reachable,
/// store unpaid; scenes are built by the example host.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.SceneBuilder = Scenes.Build;
		Host.Reset();
		foreach(string name in new[] { "InAppCompleted", "InAppCanceled" })
			typeof(InAppHandler).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		foreach(FieldInfo f in typeof(Constants).GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => f.FieldType == typeof(bool)))
			f.SetValue(null, false);
		Constants.PlayCount = 0;
		Constants.selectedEpisode = Constants.selectedLevel = Constants.Selected_Level = 1;
		Constants.IAPEventFlowString = "";
		Hud.IsPaused = TutorialScript.tutorialStarted = false;
		GameServer.Reachable = true;
		GameServer.Scores.Clear();
		AppStore.SetPaidForTests(false);
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.AD_NOT_LOADED;
	}

	protected static void Load(string scene)
	{
		Host.LoadScene(scene);
		Host.Step();
	}

	protected static GameObject Get(string name)
	{
		return Host.objects.First(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Get(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Get<TextMesh>(name).text;
	}

	/// <summary>A button message, then the frames for its tweens.</summary>
	protected static void Send(string name, string message, float seconds = 1f)
	{
		Get(name).SendMessage(message);
		Host.Run(seconds);
	}

	protected static bool OnScreen(string panel)
	{
		AnimateTweenUsingPositionArray p = Get<AnimateTweenUsingPositionArray>(panel);
		return p.gameObject.activeInHierarchy && p.transform.localPosition == p.positions[0];
	}

	/// <summary>Ends the loaded hunt through the example's <c>hunt</c> command.</summary>
	protected static void EndHunt(string result, int cash = 0, int gold = 0, int headShots = 0)
	{
		Program.EndHunt(result, cash, gold, headShots);
		Host.Step();
	}

	protected static int Logged(string line)
	{
		return Host.Log.Count(l => l == line);
	}

	/// <summary>Energy down to the given value by playing.</summary>
	protected static void SetEnergy(int value)
	{
		while(EnergyManager.EnergyValue > value)
			EnergyManager.UseEnergy();
	}
}
