/*
 * Preloads prefabs from Resources into a static dictionary keyed by their Resources paths, then
 * hands them out by path. init must run once before getPreObj. It loads each of the 30 path fields
 * and uses each as its own key. Lookups return the loaded prefab asset itself; no instance is
 * created here.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prefabs
{
    /// <summary>
    /// Each path is both the Resources.Load argument and the dictionary key, so getPreObj must be
    /// given this exact string.
    /// </summary>
    public const string precellobj = "prefab/game/CellObj";
    public const string precellbg = "prefab/game/CellBg";
    public const string gametip = "prefab/page/GameTip";
    public const string pageMessage = "prefab/page/GameMessage";
    public const string PageOption = "prefab/page/PageOption";
    public const string PageUnlockTip = "prefab/page/PageUnlock";
    public const string PageGameOver = "prefab/page/PageGameOver";
    public const string PageGold = "prefab/page/GoldPage";
    public const string Gold = "prefab/page/Gold";
    public const string PageRestart = "prefab/page/PageRestart";
    public const string PageSkill = "prefab/page/PageSkill";
    public const string skillitem = "prefab/page/skill/skillitem";
    public const string PageMain = "prefab/page/PageMain";
    public const string monsterimg = "prefab/page/monsterimg";
    public const string ItemUnlockTitle = "prefab/page/Unlock/ItemUnlockTitle";
    public const string ItemUnlockInfo = "prefab/page/Unlock/ItemUnlockInfo";
    public const string PageUnlock = "prefab/page/Unlock/PageUnlock";
    public const string ItemMonsterInfo = "prefab/page/Unlock/ItemMonsterInfo";
    public const string battleMap = "prefab/battle/battlemap";
    public const string battleHero = "prefab/battle/Hero";
    public const string battleMonster = "prefab/battle/Monster";
    public const string battleHpAni = "prefab/battle/hpani";
    public const string SmokeAni = "prefab/battle/SmokeAni";
    /// <summary>
    /// These fields are static, not const, so they can be reassigned; a value changed after init no
    /// longer matches the key stored for it.
    /// </summary>
    public static string EffAni = "prefab/page/imgani/EffAni";
    public static string GoldAni = "prefab/page/imgani/GoldAni";
    public static string Advertisement = "prefab/page/imgani/Advertisement";
    public static string HeroTip = "prefab/battle/HeroTip";
    public static string PageLoading = "prefab/page/PageLoading";
    public static string BtnSkill = "prefab/page/skill/BtnSkill";
    public static string BackItemAni = "prefab/page/BackItemAni";

    /// <summary>
    /// Shared by init and getPreObj, and empty until init runs.
    /// </summary>
    private static Dictionary<string, GameObject> prefabes = new Dictionary<string, GameObject>();

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so a second call to init throws at its first Add.
    /// A prefab that Resources.Load cannot find is stored as null under its path.
    /// </summary>
    public static void init()
    {
        prefabes.Add(precellobj,Resources.Load(precellobj) as GameObject);
        prefabes.Add(gametip, Resources.Load(gametip) as GameObject);
        prefabes.Add(precellbg, Resources.Load(precellbg) as GameObject);
        prefabes.Add(pageMessage, Resources.Load(pageMessage) as GameObject);
        prefabes.Add(battleMap, Resources.Load(battleMap) as GameObject);
        prefabes.Add(battleHero, Resources.Load(battleHero) as GameObject);
        prefabes.Add(battleMonster, Resources.Load(battleMonster) as GameObject);
        prefabes.Add(battleHpAni, Resources.Load(battleHpAni) as GameObject);
        prefabes.Add(PageOption, Resources.Load(PageOption) as GameObject);
        prefabes.Add(PageUnlockTip, Resources.Load(PageUnlockTip) as GameObject);
        prefabes.Add(monsterimg, Resources.Load(monsterimg) as GameObject);
        prefabes.Add(SmokeAni, Resources.Load(SmokeAni) as GameObject);
        prefabes.Add(PageGameOver, Resources.Load(PageGameOver) as GameObject);
        prefabes.Add(skillitem, Resources.Load(skillitem) as GameObject);
        prefabes.Add(PageSkill, Resources.Load(PageSkill) as GameObject);
        prefabes.Add(ItemMonsterInfo, Resources.Load(ItemMonsterInfo) as GameObject);
        prefabes.Add(PageGold, Resources.Load(PageGold) as GameObject);
        prefabes.Add(Gold, Resources.Load(Gold) as GameObject);
        prefabes.Add(PageRestart, Resources.Load(PageRestart) as GameObject);
        prefabes.Add(ItemUnlockTitle, Resources.Load(ItemUnlockTitle) as GameObject);
        prefabes.Add(ItemUnlockInfo, Resources.Load(ItemUnlockInfo) as GameObject);
        prefabes.Add(PageUnlock, Resources.Load(PageUnlock) as GameObject);
        prefabes.Add(PageMain, Resources.Load(PageMain) as GameObject);
        prefabes.Add(EffAni, Resources.Load(EffAni) as GameObject);
        prefabes.Add(GoldAni, Resources.Load(GoldAni) as GameObject);
        prefabes.Add(Advertisement, Resources.Load(Advertisement) as GameObject);
        prefabes.Add(HeroTip, Resources.Load(HeroTip) as GameObject);
        prefabes.Add(PageLoading, Resources.Load(PageLoading) as GameObject);
        prefabes.Add(BtnSkill, Resources.Load(BtnSkill) as GameObject);
        prefabes.Add(BackItemAni, Resources.Load(BackItemAni) as GameObject);
    }

    public static GameObject getPreObj(string prename)
    {
        GameObject go;
        // Returns null for an unknown path, for a path whose prefab failed to load, and for every
        // path before init.
        if (prefabes.TryGetValue(prename,out go))
        {
            return go;
        }
        return null;
    }
}
