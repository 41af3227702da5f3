/*
 * Checks LordaRel's ControlInput, the MotionX tasks, BuildProfile defaults, event-system patching
 * and EasyAd against a fresh Scene for each test. The constructor resets the static state all
 * tests share and captures console output, so Debug.Log lines can be asserted; parallel runs are
 * off at assembly level because of those same statics. Tests set fields or the profile first, call
 * Scene.Start, then drive frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.MotionX;
using LordaRel;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new start of the game: the example's scene, with nothing held and CxApi not initialised
public class Tests
{
	/// <summary>
	/// Receives every console line, Debug.Log warnings and errors included.
	/// </summary>
	readonly StringWriter _log = new StringWriter();
	/// <summary>
	/// CreateInstance sends OnEnable, which fills the default variables checked below.
	/// </summary>
	readonly BuildProfile _profile = ScriptableObject.CreateInstance<BuildProfile>();
	readonly Scene _scene;

	public Tests()
	{
		Console.SetOut(_log);
		// Two empty frames are needed: the first moves the previous test's held keys into last,
		// the second empties last, so no key reads as just released.
		Input.SetFrame();
		Input.SetFrame();
		Input.axes.Clear();
		// Ads has a private setter, so reflection clears it; IsInitDone is then false until
		// Settings wakes.
		typeof(CxApi).GetProperty("Ads").SetValue(null, null);
		// Scene clears GameObject.scene, dropping the objects an earlier test made.
		_scene = new Scene(_profile);
	}

	string[] Log() { return _log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }

	/// <summary>
	/// Drives a task as Program does: owner, then OnStart, then one OnUpdate; owner may be null.
	/// </summary>
	static TaskStatus Run(Task task, GameObject owner)
	{
		task.gameObject = owner;
		task.OnStart();
		return task.OnUpdate();
	}

	[Fact]
	public void IsAliveChecksTheSourceOrTheTreesObject()
	{
		// A source with a Value is read whatever the owner is; an empty source falls back to the
		// owner, and other has no components, so that check fails.
		GameObject character = _scene.character.gameObject, other = new GameObject();
		Assert.Equal(TaskStatus.Success, Run(new IsAlive { source = new SharedGameObject { Value = character } }, other));
		Assert.Equal(TaskStatus.Failure, Run(new IsAlive { source = new SharedGameObject() }, other));
		_scene.character.alive = false;
		Assert.Equal(TaskStatus.Failure, Run(new IsAlive { source = new SharedGameObject() }, character));
	}

	[Fact]
	public void IsIdleChecksTheSourceOrTheTreesObject()
	{
		GameObject character = _scene.character.gameObject, other = new GameObject();
		Assert.Equal(TaskStatus.Success, Run(new IsIdle { source = new SharedGameObject() }, character));
		Assert.Equal(TaskStatus.Failure, Run(new IsIdle { source = new SharedGameObject() }, other));
		_scene.character.moving = true;
		Assert.Equal(TaskStatus.Failure, Run(new IsIdle { source = new SharedGameObject { Value = character } }, other));
	}

	[Theory]
	[InlineData(typeof(SetGameOver), true)]
	[InlineData(typeof(SetLevelComplete), false)]
	public void SetGameOverAndSetLevelCompleteTellTheManager(Type type, bool gameOver)
	{
		// With no instance both tasks fail; Start sends Awake, which sets GameManager.instance,
		// and then they succeed without any owner.
		GameManager.instance = null;
		Assert.Equal(TaskStatus.Failure, Run((Task)Activator.CreateInstance(type), null));
		_scene.Start();
		Assert.Equal(TaskStatus.Success, Run((Task)Activator.CreateInstance(type), null));
		// Exactly one flag must be set: SetGameOver sets gameOver only, SetLevelComplete sets
		// levelComplete only.
		Assert.True(_scene.manager.gameOver == gameOver && _scene.manager.levelComplete != gameOver);
	}

	[Fact]
	public void NewBuildProfileGetsDefaultVariablesAndOneWithVariablesKeepsThem()
	{
		Assert.Equal(new[] { "mainhelper=essentials", "mainnews=news" }, _profile.defaultVariables.Select(v => v.name + "=" + v.value));
		BuildProfile.DefaultLocalVariable[] own = { new BuildProfile.DefaultLocalVariable { name = "mainhelper", value = "mine" } };
		_profile.defaultVariables = own;
		// loaded again by the editor
		typeof(BuildProfile).GetMethod("OnEnable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_profile, null);
		Assert.Same(own, _profile.defaultVariables);
	}

	[Fact]
	public void SettingsStartsControlInputThenMarksCxApiInitialised()
	{
		// CxApi stays uninitialised until Start sends Awake to Settings; with the default profile
		// Rewired is used and nothing is logged.
		Assert.False(CxApi.IsInitDone());
		_scene.Start();
		Assert.True(CxApi.IsInitDone());
		Assert.True(_scene.input.IsUsingRewired());
		Assert.Empty(Log());
	}

	[Theory]
	[InlineData("disableRewired", null)]
	[InlineData("no InputManager", "Warning: [lordarel] No Rewired InputManager found - Rewired Input through LordaRel disabled")]
	[InlineData("no player 0", "Error: [lordarel] No Rewired Player (0) available - Rewired Input through LordaRel disabled")]
	public void WithoutRewiredInputComesFromTheEngine(string setup, string log)
	{
		// Three ways to lose Rewired: the profile flag, no InputManager, or no players; only the
		// last two log.
		_profile.disableRewired = setup == "disableRewired";
		// Once removed from the list, the manager is neither found by FindObjectOfType nor sent
		// Update.
		if (setup == "no InputManager") GameObject.scene.Remove(_scene.inputManager.gameObject);
		if (setup == "no player 0") _scene.inputManager.players.Clear();
		_scene.Start();
		Assert.Equal(log == null ? new string[0] : new[] { log }, Log());
		ControlInput input = _scene.input;
		Assert.False(input.IsUsingRewired());
		// Input then comes from the engine: the axis from Input.axes, SUBMIT as a named held
		// button, with no controller counted as used.
		Input.axes[ControlInput._HORIZONTAL] = -1;
		_scene.Frame(ControlInput._SUBMIT);
		Assert.Equal(-1, input.GetAxis(ControlInput._HORIZONTAL));
		Assert.True(input.GetButton(ControlInput._SUBMIT) && input.GetButtonDown(ControlInput._SUBMIT));
		Assert.False(input.WasControllerUsed());
		_scene.Frame();
		Assert.True(input.GetButtonUp(ControlInput._SUBMIT));
	}

	[Fact]
	public void FallbackControllerFeedsPlayerZeroUnlessBlocked()
	{
		_scene.Start();
		ControlInput input = _scene.input;
		// Keys reach Rewired through the fallback: DownArrow sets the vertical button mapped with
		// sign -1, so Read clamps 0 + (-1) to -1.
		_scene.Frame("DownArrow", "Return");
		Assert.Equal(-1, input.GetAxis(ControlInput._VERTICAL));
		Assert.True(input.GetButtonDown(ControlInput._SUBMIT) && input.WasControllerUsed());
		// Up and right give 1 on each axis; F2 holds the alternate remote button.
		_scene.Frame("UpArrow", "RightArrow", "F2", "JoystickButton0");
		Assert.Equal(1, input.GetAxis(ControlInput._VERTICAL));
		Assert.Equal(1, input.GetAxis(ControlInput._HORIZONTAL));
		Assert.True(input.GetButton(ControlInput._REMOTE_ALTBUTTON) && !input.GetButtonDown(ControlInput._SUBMIT));
		_scene.Frame("LeftArrow", "Space");
		Assert.Equal(-1, input.GetAxis(ControlInput._HORIZONTAL));
		Assert.True(input.GetButton(ControlInput._SUBMIT));
		_scene.Frame();
		Assert.True(input.GetButtonUp(ControlInput._SUBMIT));
		// While blocked, Space reaches nothing; once unblocked, it reads as a new press because
		// SUBMIT was 0 the frame before.
		input.BlockFallbackController(true);
		_scene.Frame("Space");
		Assert.False(input.GetButton(ControlInput._SUBMIT));
		input.BlockFallbackController(false);
		_scene.Frame("Space");
		Assert.True(input.GetButtonDown(ControlInput._SUBMIT));
	}

	[Theory]
	[InlineData(false, "LordaRel_Fallback")]
	[InlineData(true, "other")]
	public void WithoutTheFallbackControllerRewiredStaysOn(bool enable, string tag)
	{
		// Disabling the fallback in the profile, or tagging it other than LordaRel_Fallback,
		// leaves Rewired on but with no keyboard feed, so DownArrow moves nothing.
		_profile.enableFallbackController = enable;
		_scene.fallback.tag = tag;
		_scene.Start();
		_scene.Frame("DownArrow");
		Assert.True(_scene.input.IsUsingRewired());
		Assert.Equal(0, _scene.input.GetAxis(ControlInput._VERTICAL));
	}

	[Fact]
	public void EscapeIsBackAndCancelAndMouseButtonZeroThePointer()
	{
		_scene.Start();
		ControlInput input = _scene.input;
		// Escape answers both BACK and CANCEL but not SUBMIT; Mouse0 drives the pointer.
		_scene.Frame("Escape", "Mouse0");
		// Set after the frame yet still read back, so pointerPosition is read when asked rather
		// than stored during Update.
		Input.mousePosition = new Vector3 { x = 3 };
		Assert.True(new[] { ControlInput._BACK, ControlInput._CANCEL }.All(b => input.GetButton(b) && input.GetButtonDown(b) && !input.GetButtonUp(b)));
		Assert.False(input.GetButton(ControlInput._SUBMIT) || input.GetButtonDown(ControlInput._SUBMIT));
		Assert.True(input.GetPointerDown() && input.GetPointerPressed() && !input.GetPointerUp());
		Assert.Equal(3, input.pointerPosition.x);
		_scene.Frame();
		Assert.True(new[] { ControlInput._BACK, ControlInput._CANCEL }.All(b => !input.GetButton(b) && !input.GetButtonDown(b) && input.GetButtonUp(b)));
		Assert.True(input.GetPointerUp() && !input.GetPointerPressed());
	}

	/// <summary>
	/// Patching adds the LordaRel module with these four flags, disables the stock module and adds
	/// a TouchInputModule; modules changes only in UpdateModules and skips disabled modules, so its
	/// contents show UpdateModules ran after the changes.
	/// </summary>
	static void AssertPatched(EventSystem eventSystem)
	{
		LordaRelStandaloneInputModule module = eventSystem.GetComponent<LordaRelStandaloneInputModule>();
		Assert.True(module.UseAllRewiredGamePlayers && module.allowActivationOnMobileDevice && !module.allowMouseInputIfTouchSupported && module.MoveOneElementPerAxisPress);
		Assert.False(eventSystem.GetComponent<StandaloneInputModule>().enabled);
		Assert.Equal(new BaseInputModule[] { module, eventSystem.GetComponent<TouchInputModule>() }, eventSystem.modules);
	}

	[Fact]
	public void EventSystemsArePatchedAtStartAndAfterEachLevelLoad()
	{
		_scene.Start();
		AssertPatched(_scene.eventSystem);
		EventSystem level = Scene.NewEventSystem();
		Scene.Send("OnLevelWasLoaded", 1);
		AssertPatched(level);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AnExistingRewiredModuleIsKeptAndEnabled(bool enabled)
	{
		// A Rewired module already present, even a disabled one, is kept instead of adding the
		// LordaRel one; its place in modules shows it was enabled.
		RewiredStandaloneInputModule rewired = _scene.eventSystem.gameObject.AddComponent<RewiredStandaloneInputModule>();
		rewired.enabled = enabled;
		_scene.Start();
		Assert.Null(_scene.eventSystem.GetComponent<LordaRelStandaloneInputModule>());
		Assert.Equal(new BaseInputModule[] { rewired, _scene.eventSystem.GetComponent<TouchInputModule>() }, _scene.eventSystem.modules);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void EventSystemsAreLeftAloneWithoutAutoPatchOrRewired(bool autoPatch, bool disableRewired)
	{
		// Either switch alone leaves the system untouched, at Start and after a level load: the
		// stock module stays enabled and is the only module.
		_profile.autoPatchEventSystem = autoPatch;
		_profile.disableRewired = disableRewired;
		_scene.Start();
		Scene.Send("OnLevelWasLoaded", 1);
		Assert.True(_scene.eventSystem.GetComponent<StandaloneInputModule>().enabled);
		Assert.Single(_scene.eventSystem.gameObject.GetComponents<BaseInputModule>());
	}

	[Theory]
	[InlineData(EasyAd.AdAction.None, new string[0])]
	[InlineData(EasyAd.AdAction.CacheAd, new[] { "[ads] ad cached" })]
	[InlineData(EasyAd.AdAction.CacheRewardedVideo, new[] { "[ads] rewarded video cached" })]
	[InlineData(EasyAd.AdAction.ShowAd, new[] { "[ads] no ad cached" })]
	[InlineData(EasyAd.AdAction.ShowRewardedVideoAd, new[] { "[ads] no rewarded video cached" })]
	[InlineData(EasyAd.AdAction.ShowMoreGames, new[] { "[ads] more games shown" })]
	public void EasyAdRunsItsStartAction(EasyAd.AdAction action, string[] log)
	{
		// Each start action makes one ad call at Start and None makes none; the show actions find
		// nothing cached yet.
		_scene.ad.actionAtStart = action;
		_scene.Start();
		Assert.Equal(log, Log());
	}

	[Fact]
	public void EasyAdCallsDoNothingUntilSettingsInitialised()
	{
		EasyAd ad = _scene.ad;
		ad.actionAtStart = EasyAd.AdAction.CacheAd;
		// Before Settings wakes, CxApi is uninitialised and every call, the start action included,
		// is dropped without a log.
		ad.gameObject.SendMessage("Start");
		ad.CacheAd();
		ad.CacheRewardedVideo();
		ad.ShowAd();
		ad.ShowRewardedVideo();
		ad.ShowGetMoreGames();
		Assert.Empty(Log());
		// After Awake the service exists, but the dropped CacheAd left nothing cached, so the
		// first ShowAd reports none; the later shows find their caches.
		Scene.Send("Awake");
		ad.ShowAd();
		ad.CacheAd();
		ad.CacheRewardedVideo();
		ad.ShowAd();
		ad.ShowRewardedVideo();
		ad.ShowGetMoreGames();
		Assert.Equal(new[] { "[ads] no ad cached", "[ads] ad cached", "[ads] rewarded video cached", "[ads] ad shown", "[ads] rewarded video shown", "[ads] more games shown" }, Log());
	}
}
