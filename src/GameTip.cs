/*
 * Shows a short message that starts 550 units below its parent's centre and rises to 350 below
 * over 1.5 seconds while fading to half alpha, then destroys itself.
 */
using UnityEngine;

public class GameTip : MonoBehaviour {
	public UILabel lable;
	UISprite bgimg;
	void Awake(){
		lable = GetComponentInChildren<UILabel> ();
		bgimg=GetComponentInChildren<UISprite> ();
	}


	public void setText(string str){
		lable.text = str;
		// The background is kept 20 units wider than the label's text.
		bgimg.width = lable.width + 20;
		transform.localPosition = new Vector3 (0, -550, 0);
		TweenPosition tweenPos = TweenPosition.Begin (this.gameObject, 1.5f, new Vector3 (0, -350, 0));
		tweenPos.SetOnFinished (delegate() {
			GameObject.Destroy (this.gameObject);
		});
		TweenAlpha.Begin( this.gameObject,1.5f,0.5f);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
