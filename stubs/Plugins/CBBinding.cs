// Stands in for the Chartboost ads plug-in (Chartboost.CBBinding). Ads are not rebuilt: it only prints what
// it was asked to do.
using System;

namespace Chartboost
{
	public class CBBinding
	{
		/// <summary>Show a full-screen interstitial ad at location (null = the default location): printed only.</summary>
		public static void showInterstitial (string location)
		{
			Console.WriteLine("Chartboost: interstitial ad requested at " + (location ?? "the default location") + " (ads are not rebuilt)");
		}
	}
}
