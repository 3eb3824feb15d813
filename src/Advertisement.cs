using UnityEngine;

/// <summary>
/// The video offer shown when no swipe is left: watching it to the end gives one back item.
/// MainGame sets maingame and newbattle when it makes it.
/// </summary>
public class Advertisement : MonoBehaviour {
	public MainGame maingame;
	public NewBattle newbattle;

	GameObject btnwatch;
	GameObject btnclose;

	void Awake ()
	{
		btnwatch = transform.Find ("btnwatch").gameObject;
		btnclose = transform.Find ("btnclose").gameObject;

		UIEventListener.Get (btnwatch).onClick = delegate(GameObject go) {
			SoundPlayer.getInstance ().playBtnSound ();
			AdmobUitl.Instance.showAdmob (delegate(int code) {
				if (code == 0) {
					LocalDataPrefs.gameData.addBackItemNum (new AntiCrackNum (1));
					maingame.isPlayerAD = true;
					maingame.saveProgress ();
					UmengTools.ADOK ();
					EventUtil.Instance.RefreBackItem ();
					setGameOverView (true);
				} else {
					UmengTools.AdFail ();
					GameTipManage.ShowTips (Lan.common [1] [0]);
				}
			});
		};

		UIEventListener.Get (btnclose).onClick = delegate(GameObject go) {
			SoundPlayer.getInstance ().playBtnSound ();
			setGameOverView (true);
		};
	}

	/// <summary>
	/// false shows the offer (the heroes step aside), true hides it.
	/// </summary>
	public void setGameOverView (bool isover)
	{
		if (!isover) {
			gameObject.SetActive (true);
			newbattle.ADHerosAni ();
			SoundPlayer.getInstance ().playAD ();
			UmengTools.showAD ();
		} else {
			gameObject.SetActive (false);
			SoundPlayer.getInstance ().closeAD ();
		}
	}

	public bool isView ()
	{
		return gameObject.activeSelf;
	}
}
