/*
 * A message dialog page with OK and Cancel buttons. PageAwake finds the buttons, both labels and
 * the panel under the Page child, and the setters then fill in the text, callbacks, layout and
 * depth. PageStart wires each button to play a click sound, run its callback if one is set, and
 * then scale the page out over 0.2 seconds.
 */
using UnityEngine;

public class GameMessage:PageBase
{
	UIButton btnok;
	UIButton btncancel;
	public PageCallBack okcallback;
	public PageCallBack cancelcallback;
	UILabel labcontent1;
	UILabel labcontent;
	GameObject page;
	UIPanel panel;

	public override void PageAwake ()
	{
		btnok = transform.Find ("Page/btnok").GetComponent<UIButton> ();
		btncancel = transform.Find ("Page/btncancel").GetComponent<UIButton> ();
		labcontent1 = transform.Find ("Page/content1").GetComponent<UILabel> ();
		labcontent = transform.Find ("Page/content").GetComponent<UILabel> ();
		page = transform.Find ("Page").gameObject;
		panel = GetComponent<UIPanel> ();
	}
	public void setText(string content){
		// The secondary label stays hidden until setContent1 turns it back on.
		labcontent1.enabled = false;
		labcontent.text = content;
	}
	public void setOkCallBack(PageCallBack ok){
		okcallback = ok;
	}

	public void setCancelCallBack(PageCallBack cancel){
		cancelcallback = cancel;
	}

	public override void PageStart ()
	{
		// The callback field is read at click time, so callbacks set after PageStart still run.
		UIEventListener.Get (btnok.gameObject).onClick += delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			if(okcallback != null) okcallback();
			endAniScale(page, 0.2f);
		};

		UIEventListener.Get (btncancel.gameObject).onClick += delegate(GameObject obj) {
			SoundPlayer.getInstance().playBtnSound();
			if(cancelcallback != null) cancelcallback();
			endAniScale(page, 0.2f);
		};

		startAni (page);
	}
	public void setContent1(string str){
		labcontent1.enabled = true;
		labcontent1.text = str;
	}

	public void setOneBtnVeiw(){
		btncancel.gameObject.SetActive (false);
		// Keeps the button's current y and puts it at x 450 and z 1, so the single button sits at
		// a fixed spot.
		btnok.transform.localPosition = new Vector3 (450, btnok.transform.localPosition.y, 1);
	}
	public void setdep(int dep){
		panel.depth = dep;
	}

}
