using UnityEngine;

namespace LordaRel
{
	public class Settings : MonoBehaviour
	{
		public BuildProfile BuildProfile;

		// Hands this object to each LordaRel system on it, then marks the API initialised
		void Awake()
		{
			gameObject.SendMessage("SystemInit", gameObject);
			CxApi.SetInitDone();
		}
	}
}
