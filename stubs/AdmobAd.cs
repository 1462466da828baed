using System;

// Stand-in for the AdmobAd plug-in: it takes the calls and shows no ad.
public class AdmobAd {

	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void Init(string adUnitId)
	{
	}

	public void LoadInterstitialAd()
	{
		Console.WriteLine("AdmobAd: interstitial asked, no ad shown");
	}
}
