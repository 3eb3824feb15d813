// Stand-in for Google Play Games sign-in and leaderboard: a local player signs in, and the
// leaderboard is the best score submitted in this run, shown in the log.
using System;
using UnityEngine;

public class GoogleUtil
{
	private static GoogleUtil instance;
	public static GoogleUtil Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GoogleUtil();
			}
			return instance;
		}
	}

	private bool islogin;
	private int bestScore;

	/// <summary>
	/// Answers 0 when the local player signs in, 2 when already signed in.
	/// </summary>
	public void login(Action<int> callback)
	{
		if (islogin)
		{
			callback(2);
			return;
		}
		islogin = true;
		Debug.Log("Google Play Games: signed in as local player");
		callback(0);
	}

	public bool isLogin()
	{
		return islogin;
	}

	/// <summary>
	/// Keeps the best score submitted.
	/// </summary>
	public void submitScoreHigh(AntiCrackNum score)
	{
		int value = score.getValue();
		if (value > bestScore)
		{
			bestScore = value;
		}
		Debug.Log("Leaderboard: submit score " + value);
	}

	public void ShowBoardUI()
	{
		Debug.Log("Leaderboard: best score " + bestScore);
	}
}
