/*
 * Main menu page that wires its buttons to starting play, the options, unlock and skill pages, the
 * leaderboard and Google sign-in. setMainGame has to run before PageStart, which uses the game's
 * ad view at its end. The leaderboard button is shown only while the player is signed in.
 */
using UnityEngine;

public class PageMain:PageBase
{
	private GameObject page;
	private UISpineAni spineani;
	private GameObject btns;

	private UIButton btnplay;//开始游戏#
	private UIButton btnoption;//选项#
	private UIButton btnunlock;//解锁界面#
	private UIButton btnskill;//技能界面#
	private UIButton btnphb;//排行榜#
	private UIButton btngoogle;//google#

	private MainGame maingame;

	public override void PageAwake ()
	{
		this.page = this.transform.Find ("page").gameObject;
		this.btnplay = this.transform.Find ("page/btnplay").GetComponent<UIButton>();
		this.btnoption = this.transform.Find ("page/btns/btnoption").GetComponent<UIButton>();
		this.btnunlock = this.transform.Find ("page/btns/btnunlock").GetComponent<UIButton>();
		this.btnskill = this.transform.Find ("page/btns/btnskill").GetComponent<UIButton>();
		this.btnphb = this.transform.Find ("page/btns/btnphb").GetComponent<UIButton>();
		this.btngoogle = this.transform.Find ("page/btngoogle").GetComponent<UIButton>();

		this.spineani = this.transform.Find ("page/pageani").GetComponent<UISpineAni>();
		this.btns = this.transform.Find ("page/btns").gameObject;
	}

	public override void PageStart ()
	{
		// Handlers are assigned with =, so running PageStart again replaces them instead of adding
		// copies.
		UIEventListener.Get (this.btnplay.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			// If the guide flag is not yet saved, the page animates out and is destroyed, then a
			// message offers the guide. Either choice saves the flag, so the prompt appears only
			// once, and declining restarts the game. Once the flag is saved, the game restarts at
			// once while the page animates out.
			if (!LocalDataPrefs.isGuide())
			{
				this.endAni(this.page,delegate() {
					GameObject.Destroy(this.gameObject);
					PageManage.showMessage(Lan.guidetip[6],delegate() {
						this.maingame.startGuide();
						LocalDataPrefs.saveGuide();
					}
					,delegate() {
						LocalDataPrefs.saveGuide();
						this.maingame.reStart();
					});
				},UITweener.Method.EaseIn);
			}
			else
			{
				this.maingame.reStart ();
				this.endAni (this.page,delegate(){
					GameObject.Destroy(this.gameObject);
				},UITweener.Method.EaseIn);
			}
		};

		UIEventListener.Get (this.btnoption.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			PageOption option = (PageOption)PageManage.startPage (Prefabs.PageOption);
			option.maingame=this.maingame;
			option.settype(0);
		};

		UIEventListener.Get (this.btnunlock.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			PageManage.startPage(Prefabs.PageUnlock);
		};

		UIEventListener.Get (this.btnskill.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			PageManage.startPage(Prefabs.PageSkill);
		};

		UIEventListener.Get (this.btnphb.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			GoogleUtil.Instance.ShowBoardUI();
		};

		UIEventListener.Get (this.btngoogle.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			if (AndroidTools.isGoogle()){
				PageManage.OpenLoading();
				// Code 0 refreshes the leaderboard button, 1 shows a failure tip, and 2 means
				// already signed in and changes nothing.
				GoogleUtil.Instance.login(delegate(int code) {
					PageManage.CloseLoading();
					if (code == 0)
					{
						this.initBtnPos();
					}
					else if (code == 1)
					{
						//失败#
						GameTipManage.ShowTips("Login Failed");
					}
					else if (code == 2)
					{
						//已经登陆#
					}
				});
			}else{
				AndroidTools.ShowToast("Can't connect to Google+ server.");
			}
			
		};

		// The leaderboard button starts hidden, and initBtnPos shows it again if the player is
		// already signed in.
		this.btnphb.gameObject.SetActive (false);

		this.initBtnPos ();
		// Plays the menu animation once on track 0 without looping.
		this.spineani.animation.AnimationState.SetAnimation (0, "animation", false);
		this.maingame.adver.setGameOverView (true);
	}

	private void initBtnPos()
	{
		if (GoogleUtil.Instance.isLogin ()) {
			this.btnphb.gameObject.SetActive (true);
		} else {
			this.btnphb.gameObject.SetActive (false);
		}
	}


	public override void PageUpate(){}

	public void setMainGame(MainGame mg)
	{
		this.maingame = mg;
	}
}
