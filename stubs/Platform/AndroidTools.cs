// Stand-in for the Android OS layer (Java calls on the phone): toasts, the store page and sharing
// are only logged.
using UnityEngine;

public class AndroidTools
{
	/// <summary>
	/// Google services are taken as present.
	/// </summary>
	public static bool isGoogle()
	{
		return true;
	}

	public static void ShowToast(string text)
	{
		Debug.Log("Toast: " + text);
	}

	public static void gotoGooglePlay()
	{
		Debug.Log("Open the game's Google Play store page");
	}

	public static void ShowShare(string text, string imagePath)
	{
		Debug.Log("Share: \"" + text + "\" with image " + imagePath);
	}
}
