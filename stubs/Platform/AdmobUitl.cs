// Stand-in for AdMob (reward video and interstitial ads): no ad network is here. A reward video
// is ready once initRewardVideo() has run; showing it "plays" a video that ends at once.
using System;
using UnityEngine;

public class AdmobUitl
{
	private static AdmobUitl instance;
	public static AdmobUitl Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AdmobUitl();
			}
			return instance;
		}
	}

	// -1: no video ready; 0: a reward video is ready
	private int adType = -1;

	public int getADType()
	{
		return adType;
	}

	public void initRewardVideo()
	{
		adType = 0;
		Debug.Log("AdMob: reward video loaded");
	}

	public void initInterstitial()
	{
		Debug.Log("AdMob: interstitial loaded");
	}

	/// <summary>
	/// Answers 0 (watched to the end) when a video is ready, 1 (failed) when none is.
	/// </summary>
	public void showAdmob(Action<int> callback)
	{
		if (adType == -1)
		{
			Debug.Log("AdMob: no video ready");
			callback(1);
			return;
		}
		Debug.Log("AdMob: reward video played to the end");
		callback(0);
	}
}
