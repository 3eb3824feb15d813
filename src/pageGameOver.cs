/*
 * Game-over page that counts up the round's score and gold, shows the monsters reached and the
 * board's tile values, and banks the gold when the player confirms. setMainGame feeds it: it sets
 * the gold and score targets, saves and submits the best score, then fades in monster icons and,
 * once all have finished, flies the board's tile values into a row. PageUpate moves each counter
 * one step per frame toward its target. The double button shows a rewarded ad and, on success,
 * raises the total's target. The OK button reads the gold again, applies the double and the skill
 * bonus, and hands off to the restart page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGameOver:PageBase
{
	private GameObject herosroot;//是所有英雄飞的容器#
	private GameObject monsterroot;//是所有怪飞的容器#

	private GameObject heroobj;//英雄的预制#
	private GameObject monsterobj;//怪的预制#

	private GameObject newhigh;//新的最高分#
	private UILabel labmonstergold;
	private UILabel labherogold;
	private UILabel labsum;//当局总的获得#
	private UILabel labscore;//当局总分#
	private UILabel labbastscore;//最高分#
	
	private UIButton btnOK;//确定，重新开始#
	private UIButton btndouble;//金币双倍#
	private UIButton btnshare;//分享截屏#
	private UIPanel video;

	private MainGame mainGame;

	private PageGold goldpage;

	private int sumnum=0;


	private GameObject pageani;

	private bool isdouble=false;


	private UILabel skilladd;//技能加成#
	
	public override void PageAwake ()
	{
		this.pageani = this.transform.Find ("page").gameObject;
		this.newhigh = this.transform.Find ("page/newhigh").gameObject;
		this.herosroot = this.transform.Find ("page/heros").gameObject;
		this.monsterroot = this.transform.Find ("page/monster").gameObject;
		this.labmonstergold = this.transform.Find ("page/jinbi1/jinbi1lab").GetComponent<UILabel>();
		this.labherogold = this.transform.Find ("page/jinbi2/jinbi2lab").GetComponent<UILabel>();
		this.labsum = this.transform.Find ("page/jinbi3/jinbi3lab").GetComponent<UILabel>();
		this.btnOK = this.transform.Find ("page/btnok").GetComponent<UIButton>();
		this.btndouble = this.transform.Find ("page/btndouble").GetComponent<UIButton>();
		this.labscore = this.transform.Find ("page/fenshu/fenshulab").GetComponent<UILabel>();
		this.labbastscore = this.transform.Find ("page/bastfenshu/bastfenshulab").GetComponent<UILabel>();
		this.video = this.transform.Find ("page/btndouble/content").GetComponent<UIPanel>();
		this.btnshare = this.transform.Find("page/btnshare").GetComponent<UIButton>();

		this.skilladd = this.transform.Find ("page/skilladd").GetComponent<UILabel>();

		// When the ad type is -1, the double button is hidden and OK moves to x 0; only in that
		// case are the reward video and interstitial set up here.
		int adtype = AdmobUitl.Instance.getADType ();

		if (adtype == -1) {
			this.btndouble.gameObject.SetActive(false);
			Vector3 v = this.btnOK.transform.localPosition;
			this.btnOK.gameObject.transform.localPosition = new Vector3(0,v.y,v.z);
			AdmobUitl.Instance.initRewardVideo();
			AdmobUitl.Instance.initInterstitial ();
		}
	}
	
	public override void PageStart ()
	{
		SoundPlayer.getInstance ().playerGameOver ();
		this.startAni (this.pageani);
		this.score = 0;

		// A new gold page child is made on each PageStart, and the OK handler passes the final
		// gold to it.
		this.goldpage = NGUITools.AddChild (this.gameObject,Prefabs.getPreObj(Prefabs.PageGold)).GetComponent<PageGold>();
		this.btnvideoani (this.btndouble.gameObject);
		this.isdouble = false;
		this.isbtndouble = false;
		UIEventListener.Get (this.btnOK.gameObject).onClick += (GameObject obj) => {
			SoundPlayer.getInstance().playBtnSound();
			
			// On a Google build with a play count of 1, the first tap only shows a message that
			// leads to the store and raises the count. The page stays open, so a second tap is
			// needed to bank the gold.
			if (AndroidTools.isGoogle()&&LocalDataPrefs.PlayCount==1){
				PageManage.showMessage(Lan.common[4][0],delegate(){
					AndroidTools.gotoGooglePlay();
				});
				LocalDataPrefs.AddPlayCount();
				return;
			}
			
			// Gold is read at press time: monster gold plus round gold, doubled only if isdouble
			// is already true, plus 15% a level of skill 5. Example: 120 + 380 gives 500, or 1000
			// doubled; at level 2, 650 or 1300.
			LocalDataPrefs.gameData.ClearProgress ();
			int monster=this.mainGame.getMonsterGold ();
			int sumgold=this.mainGame.getSumGold ();
			int goldsum=monster+sumgold;
			if(this.isdouble)
			{
				goldsum=goldsum*2;
			}
			goldsum+=(int)(goldsum*(LocalDataPrefs.gameData.skilllvs[5].getValue()*0.15f));
			this.goldpage.setnumaniadd(new AntiCrackNum(goldsum));
			// After the page's exit animation, the play count goes up and the restart page opens
			// with the same game instance.
			this.endAni (this.pageani, delegate() {
				LocalDataPrefs.AddPlayCount();
				PageRestart restart=PageManage.startPage (Prefabs.PageRestart) as PageRestart;
				restart.maingame=this.mainGame;
			});
		};
		UIEventListener.Get (this.btndouble.gameObject).onClick += (GameObject obj) => {
			SoundPlayer.getInstance().playBtnSound();
			if (!this.isbtndouble){
			// Blocks further taps while the ad runs; only a failed ad clears it again.
			this.isbtndouble=true;
			AdmobUitl.Instance.showAdmob(delegate(int code) {
					// Code 0 means the ad finished. The gold flies, the total counter restarts
					// from the plain sum toward double, and isdouble is set only when that flight
					// ends, so an OK tapped earlier banks undoubled gold. Code 2 hides the button
					// without doubling; any other code shows a tip and lets the button be tapped
					// again.
					if (code==0){
					SoundPlayer.getInstance().playGoldDouble();
					this.goldpage.GoldMoveAni(Vector3.zero,new Vector3(80,-270),delegate() {
						this.setDoubleSum(this.getSumGold()*2);
						this.btndouble.gameObject.SetActive(false);
						Vector3 v=this.btnOK.transform.localPosition;
						TweenPosition tp=TweenPosition.Begin(this.btnOK.gameObject,0.2f,new Vector3(0,v.y,v.z));
							this.isdouble=true;
					});
						}else if (code==2){
							this.btndouble.gameObject.SetActive(false);
							Vector3 v=this.btnOK.transform.localPosition;
							TweenPosition tp=TweenPosition.Begin(this.btnOK.gameObject,0.2f,new Vector3(0,v.y,v.z));
						}else{
						GameTipManage.ShowTips(Lan.common[1][0]);
						this.isbtndouble=false;
					}
				});
			}
		};


		UIEventListener.Get(this.btnshare.gameObject).onClick+=delegate(GameObject obj) {
			// The whole screen is captured to this path, and the share dialog opens only after the
			// capture coroutine calls back.
			string fulpath = DataBase.AssetbundleBaseURL + Statics.mainArchivePath + "shareimg.png";
			
			StartCoroutine(Tools.CutScreenCapture(0,0,Screen.width,Screen.height,
			              fulpath,delegate(){
				AndroidTools.ShowShare(string.Empty,fulpath);
			}));
			
		};
	}

	public override void PageUpate()
	{
		// Each frame moves the score and the three gold counters one step; a counter whose target
		// is 0 is left alone, and its label keeps its text.
		this.logicScore ();
		this.logicjinbi3 ();
			this.logicjinbi1 ();
				this.logicjinbi2 ();
	}

	/// <summary>
	/// For each counter, value is the target (set to 0 once reached), add is the step per frame,
	/// and the bare field is the number shown. Counter 1 drives the hero gold label, 2 the monster
	/// gold label and 3 the total label.
	/// </summary>
	private int jinbi1value=0;
	private int jinbi2value=0;
	private int jinbi3value=0;

	private int jinbiadd1=0;
	private int jinbiadd2=0;
	private int jinbiadd3=0;

	private int jinbi1=0;
	private int jinbi2=0;
	private int jinbi3=0;

	private void logicjinbi1()
	{
		if (this.jinbi1value > 0)
		{
			this.jinbi1+=this.jinbiadd1;
			if (this.jinbi1>=this.jinbi1value)
			{
				this.jinbi1=this.jinbi1value;
				this.jinbi1value=0;
			}
			this.labherogold.text=this.getgoldtext(this.jinbi1);
		}

	}

	private void logicjinbi2()
	{
		if (this.jinbi2value > 0)
		{
			this.jinbi2+=this.jinbiadd2;
			if (this.jinbi2>=this.jinbi2value)
			{
				this.jinbi2=this.jinbi2value;
				this.jinbi2value=0;
			}
			this.labmonstergold.text=this.getgoldtext(this.jinbi2);
		}
	}

	private void logicjinbi3()
	{
		if (this.jinbi3value > 0)
		{
			this.jinbi3+=this.jinbiadd3;
			if (this.jinbi3>=this.jinbi3value)
			{
				this.jinbi3=this.jinbi3value;
				this.jinbi3value=0;
			}
			this.labsum.text=this.getgoldtext(this.jinbi3);
		}
	}

	private void btnvideoani(GameObject obj)
	{
		 // Pulses the double button between scale 1 and 1.1, each way taking 0.4 s, in ping-pong.
		 TweenScale tp=TweenScale.Begin(obj,0.4f,new Vector3(1.1f,1.1f,1.1f));
		tp.style=UITweener.Style.PingPong;
		tp.method=UITweener.Method.BackIn;
		tp.from=new Vector3(1,1,1);
	}

	private void initgold()
	{
		SoundPlayer.getInstance().playSoundScore ();

		// Round gold goes to counter 1 and monster gold to counter 2, while counter 3 counts to
		// their sum; here the skill bonus appears only as a percentage label.
		int monster=this.mainGame.getMonsterGold ();
		int sumgold=this.mainGame.getSumGold ();
		this.setHeroGold (sumgold);//奖励金币#
		this.setMonsterGold (monster);//击杀敌人#
		this.setSumGold (monster + sumgold);
	}


	private int getSumGold()
	{
		int monster=this.mainGame.getMonsterGold ();
		int sumgold=this.mainGame.getSumGold ();
		return monster + sumgold;
	}

	private void setHeroGold(int gold)
	{
		this.jinbi1value = gold;
		// The step is a thirtieth of the target, so the count takes about 30 frames; below 30 the
		// step is 0 and becomes 10. Example: 45 steps by 1 for 45 frames, while 20 steps by 10 and
		// reaches 20 in two frames.
		this.jinbiadd1 = gold/30;
		if (this.jinbiadd1 <= 0)
		{
			this.jinbiadd1 = 10;
		}
	}
	
	private void setMonsterGold(int gold)
	{
		this.jinbiadd2 = gold/30;
		this.jinbi2value = gold;
		if (this.jinbiadd2 <= 0)
		{
			this.jinbiadd2 = 10;
		}
	}

	private void setSumGold(int sumgold)
	{
		// With skill 5 at level 2 the label reads "+30%".
		int sumlv=LocalDataPrefs.gameData.skilllvs[5].getValue();
		if (sumlv > 0) {
			this.sumnum=(int)(sumgold*(LocalDataPrefs.gameData.skilllvs[5].getValue()*0.15f));
			this.skilladd.text="+"+sumlv*15+"%";
		} else {
			this.skilladd.text=string.Empty;
			this.sumnum=sumgold;
		}


		this.jinbiadd3 = sumgold/30;
		if (this.jinbiadd3 <= 0)
		{
			this.jinbiadd3 = 10;
		}
		this.jinbi3value = sumgold;
	}

	private void setDoubleSum(int sumgold)//双倍#
	{
		// Restarts the total counter from the undoubled sum. Example: a sum of 500 gives a target
		// of 1000 and a step of 33, so it climbs 533, 566 and on, then clamps at 1000.
		this.jinbi3=this.getSumGold();
		this.sumnum=sumgold;
		this.jinbiadd3 = sumgold/30;
		if (this.jinbiadd3 <= 0)
		{
			this.jinbiadd3 = 10;
		}
		this.jinbi3value=sumgold;
	}


	private string getgoldtext(int value)
	{
		return this.getScoreText (value, false);
	}


	private void initScore()
	{
		// The best score label shows the stored maximum before this round is saved, so a new
		// record still shows the old best. The new-high badge stays hidden until the score counter
		// finishes, and the stored maximum, new or old, is then submitted.
		int score = this.mainGame.getSumScore ();
		int maxscore = LocalDataPrefs.getMaxScore ();
		setBaseScore (maxscore);
		setScore (score);
		this.newhigh.SetActive (false);
		if (score > maxscore)
		{
			this.ishigh = true;
			LocalDataPrefs.SaveMaxScore (this.mainGame.getSumScore ());
		}
		else
		{
			this.ishigh = false;
		}
		GoogleUtil.Instance.submitScoreHigh (new AntiCrackNum(LocalDataPrefs.getMaxScore()));
	}
	
	private void setBaseScore(int value)
	{
		this.labbastscore.text=this.getScoreText(value,true);
	}
	
	private void setScore(int value)
	{
		this.scoreadd=value/30;
		if (this.scoreadd <= 0)
		{
			this.scoreadd = 10;
		}
		this.scoreValue=value;
	}

	private string getScoreText(int value,bool isgray)
	{
		//需要在值之间加逗号，还要转换天桥卫士字体。#
		string suffix = "s";
		if (isgray) {
			suffix="gs";
		}
		// Digits are walked from the right, each followed by the suffix, with a comma plus the
		// suffix after every third digit that has more to its left. The whole string is then
		// reversed, so each character ends up preceded by the reversed suffix. Example: 1234 with
		// "s" gives "s1s,s2s3s4"; for gray, "gs" becomes "sg".
		string str = value.ToString ();
		string rs = string.Empty;
		int num = 0;
	
		for (int i=str.Length-1; i>=0; i--) {
			rs+=str[i]+suffix;
			num++;
			if (num % 3==0&& i>0&&i!=str.Length-1) {
				rs+=","+suffix;
			}
		}
		
		//再反过来读#
		string rs2=string.Empty;
		for (int i=rs.Length-1; i>=0;i--) {
			rs2+=rs[i];
		}
		return rs2;
	}

	private void logicScore()//分数是慢慢增长的#
	{
		if (this.scoreValue > 0)
		{
			this.score+=this.scoreadd;
			if (this.score >= this.scoreValue)
			{
				this.score=this.scoreValue;
				this.scoreValue=0;
				// On a new high, the badge scales from 0 to 1 and the high-score sound plays once
				// as the tween ends, the handler removing itself.
				if (this.ishigh){
					this.newhigh.SetActive(true);
					this.newhigh.transform.localScale=new Vector3(0,0,0);
					TweenScale ts= TweenScale.Begin(this.newhigh.gameObject,0.2f,new Vector3(1,1,1));
					ts.method=UITweener.Method.BackOut;
					ts.SetOnFinished(delegate() {
						ts.RemoveOnFinished();
						SoundPlayer.getInstance().playHighScore();
					});
				}
			}
			this.labscore.text="#score    "+this.getScoreText(this.score,false);
		}
	}

	//* 表示预置飞英雄#
	private void initHeros(int heroindex)
	{
		if (this.heroobj == null)
		{
			this.heroobj = Prefabs.getPreObj (Prefabs.precellobj);
		}
		//把所有格子里的数字拿出来#
		List<CellObj> list = this.getsortcellobjs ();
		for (int i=list.Count-1; i>=0; i--)
		{
			int index=list.Count-i;
			CellObj cell = NGUITools.AddChild (this.herosroot,this.heroobj).GetComponent<CellObj>();
			cell.transform.localPosition=new Vector3 ((index - 1) * 40,100,0);
			cell.transform.localScale=new Vector3(0.6f,0.6f,0.6f);
			cell.setValue (list[i].value);
			cell.setdep (index + 22);

			cell.GetComponent<UIPanel>().alpha=0;
			TweenAlpha ta=TweenAlpha.Begin(cell.gameObject,0.1f,1);
			ta.delay=index*0.1f;
			//飞到一行当中去了##
			TweenPosition tp = TweenPosition.Begin (cell.gameObject, 0.5f, new Vector3 ((index - 1) * 40, 0, 0));
			tp.method=UITweener.Method.BackOut;
			tp.delay=index*0.1f;
		}
	}

	private List<CellObj> getsortcellobjs()
	{
		List<CellObj> objs = new List<CellObj> ();
		int num = 0;
		// Collects the non-empty cells of the 4x4 board and sorts them by value, highest first.
		// The comparer never returns 0, so equal values have no set order.
		for (int z = 0; z<4; z++)
		{
			for (int j = 0; j<4; j++)
			{
				CellObj cell=this.mainGame.cellobjs[z][j];
				if (cell.value != 0)
				{
					num++;
					objs.Add(cell);
				}
			}
		}

		objs.Sort (delegate(CellObj a, CellObj b) {
			if (a.value > b.value)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		});

		return objs;
	}

	//* 怪物预置#
	private void initMonster(int monsterindex,PageCallBack callback)
	{
		if (this.monsterobj == null)
		{
			this.monsterobj = Prefabs.getPreObj (Prefabs.monsterimg);
		}
		// Creates monsterindex + 1 icons, 7 per row, 94 apart, with rows going downward. Example: i 9
		// sits at (188, -94).
		for (int i=0; i <= monsterindex; i++)
		{
			MonsterImg monster = NGUITools.AddChild (this.monsterroot,this.monsterobj).GetComponent<MonsterImg>();
			int x = i%7 * 94;
			int y = i/7 * 94 * -1;

			monster.transform.localPosition=new Vector3(x,y);
			monster.img.transform.localScale=new Vector3(1.2f,1.2f,1.2f);
			monster.img.alpha=0;
			TweenAlpha tp=TweenAlpha.Begin(monster.img.gameObject,0.2f,1);
			tp.from=0.5f;
			tp.delay=i*0.05f;
			// Each finished fade-in raises the done count. When it reaches the number of icons
			// started, both counters reset and the callback runs once. If monsterindex is below 0,
			// no icon is made and the callback, and so the hero row, never runs.
			tp.SetOnFinished(delegate() {
				TweenScale ts = TweenScale.Begin(monster.img.gameObject,0.1f,new Vector3(1,1,1));
				ts.method=UITweener.Method.EaseOut;
				
				this.monsteraniNum++;
				if (this.monsteraniCount > 0 && this.monsteraniNum >= this.monsteraniCount)
				{
					this.monsteraniNum = 0;
					this.monsteraniCount = 0;
					if (callback!=null)
					{
						callback();
					}
				}
			});
			this.monsteraniCount++;
		}
	}

	private int monsteraniCount=0;
	private int monsteraniNum=0;

	/// <summary>
	/// Fills the counters, saves the score, then starts the icon and tile animations. The OK and
	/// double buttons also read their gold from this game.
	/// </summary>
	public void setMainGame(MainGame maingame)
	{
		this.mainGame = maingame;
		this.initgold ();
		this.initScore ();
		int heroindex = this.mainGame.getMaxHeroId ();
		int monsterindex=maingame.getMaxMonsterId();
		this.initMonster (monsterindex,delegate() {
			this.initHeros(heroindex);
		});
	}

	private int scoreadd=0;
	private int scoreValue=0;
	private int score=0;

	private bool ishigh=false;
	private bool isbtndouble=false;
}
