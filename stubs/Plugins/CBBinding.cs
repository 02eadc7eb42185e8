// Stands in for the Chartboost ads plug-in (Chartboost.CBBinding). Ads are not rebuilt: it only prints what
// it was asked to do.
using System;

namespace Chartboost
{
	public class CBBinding
	{
		/// <summary>Show a full-screen interstitial ad (the game asks for the default location, null): printed only.</summary>
		public static void showInterstitial (string location)
		{
			Console.WriteLine("Chartboost: interstitial ad requested (ads are not rebuilt)");
		}
	}
}
