// Starts the scene, reads one frame a line from standard input (the keys held, e.g. "DownArrow Space",
// Mouse0 for the mouse button) and prints what ControlInput answers; at the end of input it loads a
// level, runs the MotionX tasks and the ad calls, and prints their results.
using System;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.MotionX;
using LordaRel;
using UnityEngine;
using UnityEngine.EventSystems;

static class Program
{
	static void Main()
	{
		Scene scene = new Scene(ScriptableObject.CreateInstance<BuildProfile>());
		scene.ad.actionAtStart = EasyAd.AdAction.CacheAd;
		scene.Start();
		PrintModules("EventSystem", scene.eventSystem);

		ControlInput input = scene.input;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			scene.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			Console.WriteLine($"[{line}] rewired {input.IsUsingRewired()}, controller used {input.WasControllerUsed()}, horizontal {input.GetAxis(ControlInput._HORIZONTAL)}, vertical {input.GetAxis(ControlInput._VERTICAL)}, submit {Button(input, ControlInput._SUBMIT)}, back {Button(input, ControlInput._BACK)}, pointer down {input.GetPointerDown()}");
		}

		EventSystem level = Scene.NewEventSystem();
		Scene.Send("OnLevelWasLoaded", 1);
		PrintModules("Level's EventSystem", level);

		// The character's own behaviour tree: IsIdle reads the tree's object, IsAlive its source
		Task[] tasks = { new IsAlive { source = new SharedGameObject { Value = scene.character.gameObject } }, new IsIdle { source = new SharedGameObject() }, new SetLevelComplete(), new SetGameOver() };
		foreach (Task task in tasks)
		{
			task.gameObject = scene.character.gameObject;
			task.OnStart();
			Console.WriteLine(task.GetType().Name + ": " + task.OnUpdate());
		}
		Console.WriteLine($"GameManager: level complete {scene.manager.levelComplete}, game over {scene.manager.gameOver}");

		scene.ad.ShowAd();
		scene.ad.ShowRewardedVideo();
		scene.ad.ShowGetMoreGames();
	}

	static string Button(ControlInput input, string button)
	{
		return (input.GetButton(button) ? "held" : "-") + (input.GetButtonDown(button) ? " down" : "") + (input.GetButtonUp(button) ? " up" : "");
	}

	static void PrintModules(string name, EventSystem eventSystem)
	{
		Console.WriteLine(name + ": " + string.Join(", ", eventSystem.gameObject.GetComponents<BaseInputModule>().Select(m => m.GetType().Name + (m.enabled ? " enabled" : " disabled"))));
	}
}
