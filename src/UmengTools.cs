/*
 * Sends events to Umeng analytics: startup with an app key and the "android" channel, three ad
 * event names, and a user level. Setting isDebug to true turns every call into a no-op.
 */
using Umeng;
using UnityEngine;

public class UmengTools
{
	static bool isDebug=false;
	public static void init ()
	{
		if(!isDebug){
			Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", "android");
		}
	}

	public static void showAD()
	{
		if(!isDebug){
			Analytics.Event ("ADSHOW");
		}
	}

	public static void ADOK()
	{
		if(!isDebug){
			Analytics.Event ("ADOK");
		}
	}

	public static void SetMaxValue(int value)
	{
		if(!isDebug){
			GA.SetUserLevel (value);
		}
	}

	public static void AdFail ()
	{
		if(!isDebug){
			Analytics.Event("AdFail");
		}
	}
}
