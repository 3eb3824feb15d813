/*
 * Initializes Umeng analytics with an app key and channel and enables its logging on start; two
 * on-screen buttons pass a level name to GA.StartLevel and GA.FinishLevel.
 */
using UnityEngine;
using Umeng;


public class Example : MonoBehaviour
{

    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");

        Analytics.SetLogEnabled(true);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel"))
        {
            GA.StartLevel("your level name");
        }

        if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel"))
        {
            GA.FinishLevel("your level name");
        }

    }
}
