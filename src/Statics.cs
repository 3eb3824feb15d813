/*
 * Holds shared static values: a relative storage path and two AntiCrackNum counters built with 50
 * and 5.
 */
using System.Security.Cryptography;
using UnityEngine;


public class Statics
{
   
   
    #region 主目录位置
    /// <summary>
    /// "Android/data/nornebex/three/"
    /// </summary>
    public static string mainArchivePath = "Android/data/nornebex/three/";


    /// <summary>
    /// Both counters are created once, when Statics is first used, and shared by every caller.
    /// </summary>
    public static AntiCrackNum SkillSkipCount = new AntiCrackNum(50);
    public static AntiCrackNum SkillSubCount = new AntiCrackNum(5);
    #endregion
}
