// Stand-ins for the outside services the game calls: Google analytics (SA.Analytics.Google), AdMob ads
// (AdmobVNTIS) and the race positioning system (RPS_Position). Nothing is sent or shown: each prints what
// would happen, and the host sets the race position.
using System;
using UnityEngine;

namespace SA.Analytics.Google {
	public static class Manager {
		public static void StartTracking() { Console.WriteLine("analytics: tracking started (stand-in, nothing sent)"); }
	}
}

public static class AdmobVNTIS {
	public static void _showBanner() { Console.WriteLine("ad: banner would show (stand-in)"); }
}

public static class AdmobVNTIS_Interstitial {
	public static void _showInterstitial() { Console.WriteLine("ad: interstitial would show (stand-in)"); }
}

/// <summary>In the game the engine works out the rider's place during a race; here the host sets it.</summary>
public class RPS_Position : MonoBehaviour {
	/// <summary>The rider's place, counted from 0.</summary>
	public int currentRacePosition;
}
