using UnityEngine;
using UnityEngine.EventSystems;
using Rewired;
using Rewired.Integration.UnityUI;

namespace LordaRel
{
	public class ControlInput : MonoBehaviour
	{
		// Input Command Constants
		public const string _HORIZONTAL	                    = "Horizontal";
		public const string _VERTICAL                       = "Vertical";
		public const string _SUBMIT			                = "Submit";
		public const string _BACK			                = "Back";
		public const string _CANCEL			                = "Cancel";

		public const string _CONTROLLER_DPAD_RIGHT          = "Controller.DPad.Right";
		public const string _CONTROLLER_DPAD_UP             = "Controller.DPad.Up";
		public const string _CONTROLLER_DPAD_LEFT           = "Controller.DPad.Left";
		public const string _CONTROLLER_DPAD_DOWN           = "Controller.DPad.Down";
		public const string _CONTROLLER_START               = "Controller.Start";
		public const string _CONTROLLER_BACK                = "Controller.Back";
		
		public const string _JOYSTICK_DPAD_RIGHT            = "Joystick.DPad.Right";
		public const string _JOYSTICK_DPAD_UP               = "Joystick.DPad.Up";
		public const string _JOYSTICK_DPAD_LEFT             = "Joystick.DPad.Left";
		public const string _JOYSTICK_DPAD_DOWN             = "Joystick.DPad.Down";
		public const string _JOYSTICK_LEFTSTICK_HORIZONTAL	= "Joystick.LeftStick.Horizontal";
		public const string _JOYSTICK_LEFTSTICK_VERTICAL	= "Joystick.LeftStick.Vertical";
		public const string _JOYSTICK_RIGHTSTICK_HORIZONTAL = "Joystick.RightStick.Horizontal";
		public const string _JOYSTICK_RIGHTSTICK_VERTICAL   = "Joystick.RightStick.Vertical";
		public const string _JOYSTICK_LEFTTRIGGER			= "Joystick.LeftTrigger";
		public const string _JOYSTICK_RIGHTTRIGGER			= "Joystick.RightTrigger";
		public const string _JOYSTICK_X_BUTTON				= "Joystick.X";
		public const string _JOYSTICK_Y_BUTTON				= "Joystick.Y";
		public const string _JOYSTICK_B_BUTTON			    = "Joystick.B";
		public const string _JOYSTICK_A_BUTTON			    = "Joystick.A";
		public const string _JOYSTICK_LEFTBUMPER  			= "Joystick.LeftBump";
		public const string _JOYSTICK_RIGHTBUMPER	        = "Joystick.RightBump";

		public const string _REMOTE_ALTBUTTON				= "Remote.AltButton";

		// Private members
		Settings _settings;
		BuildProfile _bp;
		
		Player _player;
		CustomController _controller;

		bool _rewiredOn = false;
		bool _blockCustom = false;

		// request that Rewired system is initialized
		private void SystemInit(GameObject sett)
		{
			_settings = sett.GetComponent< Settings >();
			_bp = _settings.BuildProfile;

			InitRewired();

			PatchEventSystems();
		}

		private void InitRewired()
		{
			InputManager inputManager = GameObject.FindObjectOfType< InputManager >();

			// Every path below sets _rewiredOn; it is true only with an InputManager in the scene
			// and a player 0.
			if(_bp.disableRewired == false)
			{
				if(inputManager != null)
				{
					_player = ReInput.players.GetPlayer(0);
					if(_player != null)
					{
						if(_bp.enableFallbackController)
						{
							_controller = (CustomController)_player.controllers.GetControllerWithTag(ControllerType.Custom, "LordaRel_Fallback");
							
							if( _controller != null)
							{			
								// Subscribed only when player 0 has a custom controller tagged
								// "LordaRel_Fallback"; the handler dereferences _controller without a
								// null check, so this guard is what keeps it from running with
								// none.
								ReInput.InputSourceUpdateEvent += onUpdateRewiredFallbackInput;
							}
						}

						// Rewired stays on even when the fallback controller is disabled or
						// missing.
						_rewiredOn = true;
					}
					else
					{
						Debug.LogError("[lordarel] No Rewired Player (0) available - Rewired Input through LordaRel disabled");
						_rewiredOn = false;
					}
				}
				else
				{
					Debug.LogWarning("[lordarel] No Rewired InputManager found - Rewired Input through LordaRel disabled");
					_rewiredOn = false;
				}
			}
			else
			{
				_rewiredOn = false;
			}
		}

		/// <summary>
		/// Event systems from a newly loaded scene are not patched yet, so patching runs again
		/// after each load.
		/// </summary>
		private void OnLevelWasLoaded(int level)
		{
			PatchEventSystems();
		}
		
		// Patch any instantiated event systems
		private void PatchEventSystems( bool alwaysUpdateModules = false )
		{	
			// Without Rewired, event systems are left untouched, so the engine's
			// StandaloneInputModule stays in charge.
			if(_rewiredOn && _bp.autoPatchEventSystem)
			{
				EventSystem[] eventSystems = GameObject.FindObjectsOfType< EventSystem >();
				foreach( EventSystem sys in eventSystems ) 
				{
					// alwaysUpdateModules is not passed on, so each system refreshes modules only
					// when something changed.
					PatchEventSystem( sys );
				}
			}
		}
		
		private void PatchEventSystem( EventSystem eventSystem, bool alwaysUpdateModules = false )
		{
			// Init all 3 input modules - get or create rewired module
			LordaRelStandaloneInputModule lordaRelStandaloneInputModule = eventSystem.GetComponent< LordaRelStandaloneInputModule >();
			StandaloneInputModule standaloneInputModule = eventSystem.GetComponent< StandaloneInputModule >();
			TouchInputModule touchInputModule = eventSystem.GetComponent< TouchInputModule >();
			
			bool doUpdateModules = false;
			
			// Set up rewired module as expected
			if( lordaRelStandaloneInputModule )
			{	
				if( lordaRelStandaloneInputModule.enabled != true )
				{
					lordaRelStandaloneInputModule.enabled = true;
					doUpdateModules = true;
				}
			}
			else
			{	
				RewiredStandaloneInputModule rewiredStandaloneInputModule = eventSystem.gameObject.GetComponent<RewiredStandaloneInputModule>();
				
				if(rewiredStandaloneInputModule != null)
				{
					if( rewiredStandaloneInputModule.enabled != true )
					{	
						rewiredStandaloneInputModule.enabled = true;
						doUpdateModules = true;
					}
				}
				else
				{
					// Added only when neither a LordaRel nor a Rewired standalone module exists, so
					// an existing module's settings are kept.
					lordaRelStandaloneInputModule = eventSystem.gameObject.AddComponent< LordaRelStandaloneInputModule >();
					lordaRelStandaloneInputModule.UseAllRewiredGamePlayers = true;
					lordaRelStandaloneInputModule.allowActivationOnMobileDevice = true;
					lordaRelStandaloneInputModule.allowMouseInputIfTouchSupported = false;
					lordaRelStandaloneInputModule.MoveOneElementPerAxisPress = true;
					
					doUpdateModules = true;
				}
			}
			
			// Always have StandaloneInputModule disabled
			if( standaloneInputModule && standaloneInputModule.enabled )
			{
				// Left enabled, the engine module could compete with the Rewired-based module on
				// the same event system.
				standaloneInputModule.enabled = false;
				doUpdateModules = true;
			}
			
			// Always have touch input add to same gameobject
			if( touchInputModule == null ) { eventSystem.gameObject.AddComponent< TouchInputModule >(); }
			
			// If we enabled or disabled any modules, patch event system
			if( doUpdateModules || alwaysUpdateModules ) { eventSystem.UpdateModules(); }
		}
		
		// Block custom controller implementation
		public void BlockFallbackController( bool block ) { _blockCustom = block; }
		
		// Drive custom controller input on input update so that all input checks later in frame have current values
        private void onUpdateRewiredFallbackInput()
        {
			// While blocked, the fallback controller's button values are not written this update.
			if(_blockCustom != true)
			{
				// Button ids 0-3 and 4 and 6 must match the element ids of the "LordaRel_Fallback"
				// custom controller's layout; id 5 is not written here.
				_controller.SetButtonValueById(0, Input.GetKey(KeyCode.DownArrow));
				_controller.SetButtonValueById(1, Input.GetKey(KeyCode.UpArrow));
				_controller.SetButtonValueById(2, Input.GetKey(KeyCode.LeftArrow));
				_controller.SetButtonValueById(3, Input.GetKey(KeyCode.RightArrow));
				
				// Space, Return and JoystickButton0 all drive the same fallback button 4; any one
				// held reads as pressed.
				bool start = Input.GetKey(KeyCode.JoystickButton0) || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Return);
				
				_controller.SetButtonValueById(4, start);
				
				_controller.SetButtonValueById(6, Input.GetKey(KeyCode.F2));
			}
        }
		
		// Consumer methods ------------------------
		
		// Does Rewired take priority over direct unity input?
		public bool IsUsingRewired()
		{
			return _rewiredOn;
		}
		
		// Was the last input from a Rewired controller?
		public bool WasControllerUsed()
		{
			// Without Rewired this is always false, whatever the engine input did.
			if( _rewiredOn ) { return (_player.controllers.GetLastActiveController() != null); }
			else { return false; }
		}

		// get value of axis, clamped between -1 and 1
		public float GetAxis(string axis)
		{
			// The same name is looked up as a Rewired action or as an engine input axis, so both
			// setups need it under that name.
			if( _rewiredOn) { return _player.GetAxis( axis ); }
			else { return Input.GetAxis( axis ); }
		}

		// Return true for both back command and escape key
		public bool GetButton(string button)
		{
			// Poll Escape if need
			if( Input.GetKey(KeyCode.Escape) )
			{
				if(button == _BACK)	{ return true; }
				if(button == _CANCEL) { return true; }
			}
			
			if( _rewiredOn ) { return _player.GetButton( button ); }
			else { return Input.GetButton( button ); }
		}

		// Return true for both back command and escape key
		public bool GetButtonDown(string button)
		{
			// Checked before the mapped input, so an Escape press reports down for _BACK and
			// _CANCEL even if their mapped button is not pressed.
			if( Input.GetKeyDown(KeyCode.Escape) )
			{
				if(button == _BACK)	{ return true; }
				if(button == _CANCEL) { return true; }
			}
			
			if( _rewiredOn ) { return _player.GetButtonDown( button ); }
			else { return Input.GetButtonDown( button ); }
		}

		// Return true for both back command and escape key
		public bool GetButtonUp(string button)
		{
			// Poll Escape if need
			if( Input.GetKeyUp(KeyCode.Escape) )
			{
				if(button == _BACK)	{ return true; }
				if(button == _CANCEL) { return true; }
			}
			
			if( _rewiredOn ) { return _player.GetButtonUp( button ); }
			else { return Input.GetButtonUp( button ); }
		}

		// Get mouse / touch pointer events
		public bool GetPointerDown() { return Input.GetMouseButtonDown(0); }
		public bool GetPointerPressed() { return Input.GetMouseButton(0); }
		public bool GetPointerUp() { return Input.GetMouseButtonUp(0); }
		public Vector3 pointerPosition { get { return Input.mousePosition; } }
	}
}
