using AdNetworks;

namespace LordaRel
{
	public static class CxApi
	{
		static bool _initDone;

		public static AdService Ads { get; private set; }

		public static bool IsInitDone()
		{
			return _initDone;
		}

		internal static void SetInitDone()
		{
			Ads = new AdService();
			_initDone = true;
		}
	}
}
