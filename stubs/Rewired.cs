// Stand-in for Rewired: only the members the scripts call. Players, their controllers and maps are
// set up by the caller, as Rewired's editor would; each action reads the controller buttons mapped to it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType { Custom }

	public class Controller
	{
		public ControllerType type;
		public string tag;
		internal readonly Dictionary<int, bool> buttons = new Dictionary<int, bool>();
	}

	public class CustomController : Controller
	{
		public CustomController() { type = ControllerType.Custom; }
		public void SetButtonValueById(int id, bool value) { buttons[id] = value; }
	}

	public class ControllerList : List<Controller>
	{
		internal Controller lastActive;

		public Controller GetControllerWithTag(ControllerType type, string tag) { return Find(c => c.type == type && c.tag == tag); }
		public Controller GetLastActiveController() { return lastActive; }
	}

	public class Player
	{
		public readonly ControllerList controllers = new ControllerList();
		// Action name, controller, button id and sign: a button mapped with -1 pulls the axis down
		public readonly List<(string action, Controller controller, int id, int sign)> maps = new List<(string, Controller, int, int)>();
		Dictionary<string, float> _values = new Dictionary<string, float>(), _last = new Dictionary<string, float>();

		internal void Read()
		{
			_last = _values;
			_values = new Dictionary<string, float>();
			foreach (var map in maps)
			{
				if (map.controller.buttons.GetValueOrDefault(map.id)) _values[map.action] = Math.Clamp(GetAxis(map.action) + map.sign, -1, 1);
			}
			foreach (Controller c in controllers)
			{
				if (c.buttons.ContainsValue(true)) controllers.lastActive = c;
			}
		}

		public float GetAxis(string action) { return _values.GetValueOrDefault(action); }
		public bool GetButton(string action) { return GetAxis(action) != 0; }
		public bool GetButtonDown(string action) { return GetButton(action) && _last.GetValueOrDefault(action) == 0; }
		public bool GetButtonUp(string action) { return !GetButton(action) && _last.GetValueOrDefault(action) != 0; }
	}

	public class PlayerList : List<Player>
	{
		public Player GetPlayer(int id) { return id < Count ? this[id] : null; }
	}

	// Rewired's input manager in the scene: its players, and one input update each Update
	public class InputManager : MonoBehaviour
	{
		public readonly PlayerList players = new PlayerList();
		internal Action inputSourceUpdate;

		void Update()
		{
			inputSourceUpdate?.Invoke();
			foreach (Player p in players) p.Read();
		}
	}

	public static class ReInput
	{
		static InputManager Manager { get { return UnityEngine.Object.FindObjectOfType<InputManager>(); } }

		public static PlayerList players { get { return Manager.players; } }

		public static event Action InputSourceUpdateEvent
		{
			add { Manager.inputSourceUpdate += value; }
			remove { Manager.inputSourceUpdate -= value; }
		}
	}
}

namespace Rewired.Integration.UnityUI
{
	public class RewiredStandaloneInputModule : UnityEngine.EventSystems.BaseInputModule
	{
		public bool UseAllRewiredGamePlayers, allowActivationOnMobileDevice, allowMouseInputIfTouchSupported, MoveOneElementPerAxisPress;
	}
}
