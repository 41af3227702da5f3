/*
 * SetInitDone creates the ad service in Ads; IsInitDone stays false until that has run.
 */
using AdNetworks;

namespace LordaRel
{
	public static class CxApi
	{
		public static AdService Ads { get; private set; }

		public static bool IsInitDone()
		{
			return Ads != null;
		}

		internal static void SetInitDone()
		{
			Ads = new AdService();
		}
	}
}
