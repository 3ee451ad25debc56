// Stand-in for the ConsoliAds SDK: shows no ad, only prints what was asked for.
using System;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();

	public void initialize(bool userConsent)
	{
		Console.WriteLine("ads initialized");
	}

	public void ShowBanner(int sceneIndex)
	{
		Console.WriteLine("banner asked for, scene " + sceneIndex);
	}

	public void ShowInterstitial(int sceneIndex)
	{
		Console.WriteLine("interstitial asked for, scene " + sceneIndex);
	}
}
