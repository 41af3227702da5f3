using Rewired.Integration.UnityUI;

namespace LordaRel
{
	// The UI input module ControlInput puts on each event system
	public class LordaRelStandaloneInputModule : RewiredStandaloneInputModule
	{
	}
}
