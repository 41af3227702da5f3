// The engine's part, as the Unity player would play it: the scene as the editor saved it, the
// messages Unity sends, and one frame of keyboard input at a time.
using LordaRel;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

public class Scene
{
	public readonly InputManager inputManager;
	public readonly Player player = new Player();
	public readonly CustomController fallback = new CustomController { tag = "LordaRel_Fallback" };
	public readonly EventSystem eventSystem;
	public readonly ControlInput input;
	public readonly EasyAd ad;
	public readonly CharacterControl character;
	public readonly GameManager manager;

	public Scene(BuildProfile profile)
	{
		GameObject.scene.Clear();
		inputManager = new GameObject().AddComponent<InputManager>();
		inputManager.players.Add(player);
		player.controllers.Add(fallback);
		// The fallback layout: buttons 0-3 the arrows, 4 start, 6 F2
		player.maps.Add((ControlInput._VERTICAL, fallback, 0, -1));
		player.maps.Add((ControlInput._VERTICAL, fallback, 1, 1));
		player.maps.Add((ControlInput._HORIZONTAL, fallback, 2, -1));
		player.maps.Add((ControlInput._HORIZONTAL, fallback, 3, 1));
		player.maps.Add((ControlInput._SUBMIT, fallback, 4, 1));
		player.maps.Add((ControlInput._REMOTE_ALTBUTTON, fallback, 6, 1));
		eventSystem = NewEventSystem();
		GameObject lordaRel = new GameObject();
		input = lordaRel.AddComponent<ControlInput>();
		lordaRel.AddComponent<Settings>().BuildProfile = profile;
		ad = new GameObject().AddComponent<EasyAd>();
		character = new GameObject().AddComponent<CharacterControl>();
		manager = new GameObject().AddComponent<GameManager>();
	}

	public static EventSystem NewEventSystem()
	{
		EventSystem eventSystem = new GameObject().AddComponent<EventSystem>();
		eventSystem.gameObject.AddComponent<StandaloneInputModule>();
		return eventSystem;
	}

	// Sends a message to every object in the scene
	public static void Send(string message, object value = null)
	{
		foreach (GameObject go in GameObject.scene.ToArray()) go.SendMessage(message, value);
	}

	public void Start()
	{
		Send("Awake");
		Send("Start");
	}

	public void Frame(params string[] held)
	{
		Input.SetFrame(held);
		Send("Update");
	}
}
