/*
 * Drives one board cell: it keeps the cell's integer value, turns it into role and background
 * sprite names, and plays the tweens for each skill. A skill is armed by setSkillState, which
 * shows or hides the cell's select button. A click on that button goes by skillindex: skill1 runs
 * startBoom, skill2 runs setSelect (a two-cell swap through mainGame), and skill3 runs
 * startAniValue (the value-doubling chain). At the end of each path, endSkill hands the active
 * skill back to mainGame. The one-shot removeback callback, skillindex and the panel depth and
 * clipping are shared by these animation chains.
 */
using UnityEngine;
using System.Collections.Generic;


public class CellObj : MonoBehaviour {
	public int x;
	public int y;
	public float localx;
	public float localy;
	public int value;
	int id;
	public int index;
	
	public UILabel uilable;
	public UILabel minilable;
	
	public UISprite bgimg;
	public UISprite roleimg;
	public UIPanel uipanel;
	
	public GameObject jumpobj;
	public GameObject cellbg;
	
	private UIButton btnselect;
	
	public MainGame mainGame;
	
	
	public UISprite isopera;
	public GameObject xuanwoobj;
	public UISprite xuanwo;
	public GameObject lvobj;
	public UISprite lvupbg;
	public UISprite lvupguang;
	
	public PageCallBack removeback;
	
	SkillType skillindex;
	TweenRotation trdoudong;
	Dictionary<int,int> imgindexs = new Dictionary<int,int>();
	
	void Awake () {
		// These child paths must exist under the cell, or Find returns null and the GetComponent
		// call throws. Awake runs before Start, so Start can use the fields it sets.
		btnselect = transform.Find ("obj/btnselect").GetComponent<UIButton>();
		isopera = transform.Find ("isopera").GetComponent<UISprite> ();
		xuanwoobj = transform.Find ("xuanwo").gameObject;
		xuanwo = transform.Find ("xuanwo/xuanwo").GetComponent<UISprite> ();
		lvupguang = transform.Find ("lvupani/lvupguang").GetComponent<UISprite> ();
		lvupbg = transform.Find ("lvupani/lvupbg").GetComponent<UISprite> ();
		lvobj = transform.Find ("lvupani").gameObject;
	}
	// Use this for initialization
	void Start () {
		xuanwoobj.SetActive (false);
		isopera.gameObject.SetActive (false);
		lvobj.gameObject.SetActive (false);
		uipanel = GetComponent<UIPanel>();
		// Clicks on an empty cell (value 0) are dropped for skill1 and skill2. Skill3 clicks are
		// not filtered here. For skill1 and skill3, mainGame.cancelAllCellBtn runs after the
		// animation has started.
		UIEventListener.Get(btnselect.gameObject).onClick += delegate(GameObject go) {
			if (skillindex == SkillType.skill1 ||
				skillindex == SkillType.skill2) {
				if(value == 0)
				{
					return;
				}
			}
			if(skillindex == SkillType.skill1)
			{
				startBoom();
				mainGame.cancelAllCellBtn();
			}else if(skillindex == SkillType.skill2)
			{
				setSelect ();
			}else if(skillindex == SkillType.skill3)
			{
				startAniValue();
				mainGame.cancelAllCellBtn();
			}
		};
		btnselect.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Value 0 hides both sprites and resets id. Values 1 and 2 use sprite index 1 and 2. Any other
	/// value halves pow while pow/2 is at least 3, so 3·2^k maps to index k+3. For example, 12 goes
	/// 12→6→3, which is two halvings, so index 5. The result is cached in imgindexs for each value.
	/// </summary>
	public void setValue(int v)
	{
		value = v;
		if(value != 0)
		{
			setImgBgVisible(true);
			if(value == 1)
			{
				bgimg.spriteName = "1";
				setimg(1);
				setuilable("x1");
			}else if(value == 2)
			{
				
				bgimg.spriteName = "2";
				setimg(2);
				setuilable("x2");
			}else
			{
				int imgindex = 0;
				if(!imgindexs.TryGetValue(value,out imgindex))
				{
					int pow = v;
					int index = 0;
					while(pow/2 >=3)
					{
						pow /= 2;
						index++;
					}
					imgindex = index + 3;
					imgindexs.Add(value,imgindex);
				}
				setimg(imgindex);
				bgimg.spriteName = imgindex + "";
				setuilable(value+"");
			}
		}else
		{
			setuilable(string.Empty);
			id = 0;
			setImgBgVisible(false);
		}
	}
	public void setid(int id)
	{
		setimg(id);
		bgimg.spriteName = id+"";
		setuilable(string.Empty);
	}
	/// <summary>
	/// id is the sprite index last shown. getScore and getGold work from it, not from value.
	/// </summary>
	void setimg(int roleindex)
	{
		id = roleindex;
		roleimg.spriteName = "Role" + roleindex;
	}
	void setImgBgVisible(bool isview)
	{
		bgimg.gameObject.SetActive(isview);
		roleimg.gameObject.SetActive(isview);
	}
	public void setuilable(string str)
	{
		uilable.text = string.Empty;
	}
	public void setlabxy()
	{
		minilable.text = string.Empty;
	}
	
	/// <summary>
	/// The int coordinates are stored as the float home position that resetpos moves the cell back
	/// to.
	/// </summary>
	public void setlocalxy(int localx,int localy)
	{
		this.localx = localx;
		this.localy = localy;
	}
	
	public void resetpos()
	{
		transform.localPosition = new Vector3(localx,localy);
		transform.localScale = new Vector3(1,1,1);
		this.jumpobj.transform.localPosition = new Vector3(0,0,0);
	}
	public void resetdep()
	{
		setdepOpera (DepManage.celldep);
	}
	/// <summary>
	/// The operation depth hides the cell background. Any other depth shows it.
	/// </summary>
	public void setdepOpera(int dep)
	{
		uipanel.depth = dep;
		if(dep == DepManage.operdep)
		{
			cellbg.SetActive(false);
		}else
		{
			cellbg.SetActive(true);
		}
	}
	
	public void setdep(int dep)
	{
		uipanel.depth = dep;
	}
	
	/// <summary>
	/// Jumps jumpobj 10 units up and ping-pongs it back to the origin. The tween component is
	/// destroyed when it finishes.
	/// </summary>
	public void startJumpAni()
	{
		this.jumpobj.transform.localPosition = new Vector3(0,10,0);
		TweenPosition tp =TweenPosition.Begin(jumpobj,0.1f,new Vector3(0,0,0));
		tp.style = UITweener.Style.PingPongTwo;
		tp.SetOnFinished(delegate() {
			Destroy(tp);
		});
	}
	public int getId()
	{
		return id;
	}
	/// <summary>
	/// Returns 1 for values below 3. Otherwise it multiplies by 3 a total of id-2 times. Value 3
	/// (id 3) scores 3, and value 12 (id 5) scores 27.
	/// </summary>
	public int getScore()
	{
		int v = 1;
		if(value >= 3)
		{
			for(int i=id-2;i>0;i--)
			{
				v *= 3;
			}
		}
		return v;
	}
	/// <summary>
	/// Gold is three times the sprite index, so id 4 gives 12.
	/// </summary>
	public int getGold()
	{
		return getId()* 3;
	}
	/// <summary>
	/// Clipping is switched off so the art can be drawn past the panel while it is enlarged and
	/// spinning. Starting at 359 degrees and tweening to 0 makes each loop sweep nearly a full
	/// turn.
	/// </summary>
	public void startRemove()
	{
		uipanel.clipping = UIDrawCall.Clipping.None;
		xuanwoobj.SetActive (true);
		xuanwo.gameObject.transform.localEulerAngles = new Vector3 (0, 0, 359);
		TweenRotation xuanwotr = TweenRotation.Begin(xuanwo.gameObject,1,Quaternion.Euler(new Vector3(0,0,0)));
		xuanwotr.style = UITweener.Style.Loop;
		
		float scludevalue = 1.2f;
		setdep(10);
		TweenScale ts = TweenScale.Begin(jumpobj.gameObject,0.3f,new Vector3(scludevalue,scludevalue,scludevalue));
		ts.method = UITweener.Method.BackOut;
		// After the 0.3s grow to 1.2, the cell spins in a loop and shrinks to zero over one
		// second. Then the cell is cleared and put back the way it was.
		ts.SetOnFinished(delegate() {
			ts.RemoveOnFinished();
			jumpobj.gameObject.transform.localEulerAngles = new Vector3 (0, 0, 359);
			TweenRotation tr = TweenRotation.Begin(jumpobj.gameObject,0.5f,Quaternion.Euler(new Vector3(0,0,0)));
			tr.style = UITweener.Style.Loop;
			tr.SetOnFinished(delegate() {});
			TweenScale tsend = TweenScale.Begin(jumpobj.gameObject,1,new Vector3(0,0,0));
			tsend.method = UITweener.Method.EaseOut;
			tsend.SetOnFinished(delegate() {
				ts.method = UITweener.Method.EaseIn;
				uipanel.clipping = UIDrawCall.Clipping.SoftClip;
				setValue(0);
				// endSkill reports skillindex to mainGame, so skillindex is reset to none only
				// after it. removeback is nulled so it fires once.
				if(skillindex == SkillType.skill1)
				{
					endSkill();
				}
				if(removeback != null)
				{
					removeback();
					removeback = null;
				}
				skillindex = SkillType.none;
				Destroy(tr);
				Destroy(xuanwotr);
				xuanwoobj.SetActive (false);
				jumpobj.transform.localScale = new Vector3(1,1,1);
				this.resetdep();
				setButtionView(false);
				jumpobj.gameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
			});
		});
	}
	
	/// <summary>
	/// A chain of steps: tilt to 10 degrees, shake between 10 and -10 degrees, play the sound, then
	/// straighten. After that, the art grows to 1.2 and flattens on x while PageManage plays the
	/// effect at 1.5 scale. The effect's callback clears the cell and ends the skill.
	/// </summary>
	public void startBoom()
	{
		TweenRotation tr1 = TweenRotation.Begin(jumpobj,0.05f,Quaternion.Euler(new Vector3(0,0,10)));
		tr1.SetOnFinished(delegate() {
			tr1.RemoveOnFinished();
			jumpobj.transform.localEulerAngles = new Vector3(0,0,10);
			TweenRotation tr = TweenRotation.Begin(jumpobj,0.05f,Quaternion.Euler(new Vector3(0,0,-10)));
			tr.quaternionLerp = true;
			tr.style = UITweener.Style.PingPongTwo;
			tr.SetOnFinished(delegate() {
				SoundPlayer.getInstance().playSkill(SkillType.skill1);
				tr.RemoveOnFinished();
				uipanel.clipping = UIDrawCall.Clipping.None;
				tr = TweenRotation.Begin(jumpobj,0.05f,Quaternion.Euler(new Vector3(0,0,000)));
				tr.style = UITweener.Style.Once;
				tr.SetOnFinished(delegate() {
					TweenScale sc = TweenScale.Begin(jumpobj,0.4f,new Vector3(1.2f,1.2f,1.2f));
					sc.SetOnFinished(delegate() {
						sc.RemoveOnFinished();
						sc = TweenScale.Begin(jumpobj,0.1f,new Vector3(0,1f,1f));
						uipanel.clipping = UIDrawCall.Clipping.SoftClip;
					});
					PageManage.StartImgAni(gameObject, PageManage.EffAni1, delegate() {
						tr.method = UITweener.Method.EaseIn;
						uipanel.clipping = UIDrawCall.Clipping.SoftClip;
						setValue(0);
						// Stops the shake that mainGame started on the cells before this cell's
						// state is reset.
						mainGame.stopdoudong();
						endSkill();
						if(removeback != null)
						{
							removeback();
							removeback = null;
						}
						skillindex = SkillType.none;
						Destroy(tr);
						jumpobj.transform.localScale = new Vector3(1,1,1);
						this.resetdep();
						setButtionView(false);
					},new Vector3(1.5f,1.5f,1.5f));
				});
			});
		});
	}
	
	
	/// <summary>
	/// The scale tween starts before the checks, so clicking the already-selected cell still scales
	/// it. The first pick becomes selectcell1. A different second pick becomes selectcell2 and
	/// starts mainGame's swap, and endSkill runs when the swap finishes.
	/// </summary>
	public void setSelect()
	{
		
		TweenScale ts = TweenScale.Begin (gameObject, 0.1f, new Vector3 (1.1f, 1.1f, 1.1f));
		if (mainGame.selectcell1 == null) {
			setdep(10);
			mainGame.selectcell1 = this;
			SoundPlayer.getInstance().playBtnSound();
		} else {
			if(mainGame.selectcell1 == this)
			{
				return;
			}
			SoundPlayer.getInstance().playSkill(SkillType.skill2);
			setdep(10);
			mainGame.selectcell2 = this;
			mainGame.beginSwitchAni(delegate() {
				endSkill();
			});
		}
	}
	
	public void setSkillState(SkillType sstate)
	{
		skillindex = sstate;
		if(skillindex == SkillType.none)
		{
			setButtionView(false);
		}
		else if(sstate == SkillType.skill3)
		{
			if(value < mainGame.maxHeroValue)
				setButtionView(true);
			else
			{
				setButtionView(false);
				isopera.gameObject.SetActive(true);
			}
		}else
		{
			setButtionView(true);
		}
	}
	/// <summary>
	/// Every call also hides the isopera overlay.
	/// </summary>
	public void setButtionView(bool isview)
	{
		btnselect.gameObject.SetActive (isview);
		isopera.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Values 1 and 2 both become 3. Larger values double, so 3→6→12, which stays on the 3·2^k
	/// steps that setValue indexes.
	/// </summary>
	public void setDouleValue()
	{
		if(value == 1 || value == 2)
		{
			setValue(3);
		}else
		{
			setValue(value * 2);
		}
	}
	void endSkill()
	{
		setButtionView(false);
		mainGame.endSkill(skillindex);
	}
	/// <summary>
	/// The current depth is saved here and passed down the chain
	/// lvupani1→lvupani2→lvupani3→lvupani4, which puts it back at the end.
	/// </summary>
	public void startAniValue()
	{
		float scvalue = 1.5f;
		int olddep = uipanel.depth;
		setdep (10);
		lvupani1 (scvalue, olddep);
		SoundPlayer.getInstance().playSkill(SkillType.skill3);
	}
	
	void lvupani1(float scalevalue,int olddep)
	{
		gameObject.transform.localScale = new Vector3(1,1,1);
		TweenScale tr1 = TweenScale.Begin(gameObject,0.5f,new Vector3(scalevalue,scalevalue,scalevalue));
		tr1.method = UITweener.Method.ExpoOut;
		tr1.SetOnFinished(delegate() {
			tr1.RemoveOnFinished();
			tr1.method = UITweener.Method.EaseIn;
			lvupani2(scalevalue,olddep);
		});
	}
	
	void lvupani2(float scalevalue,int olddep)
	{
		// Setting x scale to the negative value and tweening it back to positive flips the cell
		// like a card turning.
		gameObject.transform.localScale = new Vector3(-scalevalue,scalevalue,scalevalue);
		TweenScale tr2 = TweenScale.Begin(gameObject,0.5f,new Vector3(scalevalue,scalevalue,scalevalue));
		tr2.method = UITweener.Method.ExpoOut;
		tr2.SetOnFinished(delegate() {
			tr2.method = UITweener.Method.EaseIn;
		});
		
		lvobj.SetActive (true);
		lvupbg.alpha = 0f;
		// The value is doubled only once the glow has faded fully in. The next step starts after
		// the fade-out.
		TweenAlpha ta = TweenAlpha.Begin(lvupbg.gameObject,0.25f,1);
		ta.SetOnFinished(delegate() {
			ta.RemoveOnFinished();
			setDouleValue();
			TweenAlpha fadeout = TweenAlpha.Begin(lvupbg.gameObject,0.25f,0);
			fadeout.method = UITweener.Method.QuarticIn;
			fadeout.SetOnFinished(delegate() {
				lvupani3(olddep);
			});
		});
	}
	
	void lvupani3(int olddep)
	{
		// Sweeps the light sprite from -150 to 150 on y, then hides the level-up group.
		lvupguang.transform.localPosition = new Vector3(0,-150,0);
		TweenPosition tpos = TweenPosition.Begin(lvupguang.gameObject,0.2f,new Vector3(0,150,0));
		tpos.SetOnFinished(delegate() {
			lvobj.SetActive (false);
			
			lvupani4 (olddep);
		});
	}
	
	void lvupani4(int olddep)
	{
		TweenScale tr3 = TweenScale.Begin(gameObject,0.2f,new Vector3(1f,1f,1f));
		tr3.method = UITweener.Method.BounceIn;
		tr3.SetOnFinished(delegate() {
			transform.localScale = new Vector3(1,1,1);
			setdep(olddep);
			transform.localEulerAngles = new Vector3(0, 0, 0);
			
			endSkill();
			setButtionView(false);
		});
	}
	public void setGray(bool istrue)
	{
		isopera.gameObject.SetActive(istrue);
	}
	
	/// <summary>
	/// Plays a gold animation for getGold() coins, then grays the cell with the isopera overlay.
	/// </summary>
	public void setDie()
	{
		PageManage.StartGoldAni(gameObject, getGold(),delegate() {
			setGray(true);
		});
	}
	
	
	/// <summary>
	/// Rocks jumpobj between 3 and -3 degrees with no end. The tween is kept in trdoudong so
	/// stopDouDong can destroy it.
	/// </summary>
	public void startDouDong()
	{
		jumpobj.transform.localEulerAngles = new Vector3(0,0,3);
		TweenRotation tr = TweenRotation.Begin(jumpobj,0.1f,Quaternion.Euler(new Vector3(0,0,-3)));
		tr.quaternionLerp = true;
		tr.style = UITweener.Style.PingPong;
		trdoudong = tr;
	}
	
	/// <summary>
	/// Does nothing if no shake is running. Otherwise it destroys the tween and zeroes the
	/// rotation.
	/// </summary>
	public void stopDouDong()
	{
		if(trdoudong != null)
		{
			Destroy(trdoudong);
			trdoudong = null;
			jumpobj.transform.localEulerAngles = new Vector3(0,0,0);
		}
	}
	
}
