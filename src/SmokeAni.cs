/*
 * Plays a frame-by-frame smoke animation on a UISprite through frames Smoke1 to Smoke10. After the
 * last frame it hides itself and fires a callback that runs only once.
 */
using UnityEngine;

public class SmokeAni : MonoBehaviour {
	private UISprite sprite;
	public int smokeindex;
	public PageCallBack smokeAniCallBack = null;
	private int smokenum = 0;
	private int smokecount = 2;
	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite> ();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		smokenum++;
		// With smokecount 2, the frame advances on every second Update.
		if (smokenum % smokecount == 0) {
			smokeindex++;
			// The index wraps back to 1 and the callback is cleared after it runs. The component
			// then stops updating until startAni is called again.
			if(smokeindex > 10){
				smokeindex = 1; 
				if(smokeAniCallBack != null){
					smokeAniCallBack();
					smokeAniCallBack = null;
				}
				
				sprite.enabled = false;
				this.enabled = false;
			}
			sprite.spriteName = "Smoke" + smokeindex;
			sprite.width = sprite.GetAtlasSprite().width;
			sprite.height = sprite.GetAtlasSprite().height;
		}
	}

	public void startAni(PageCallBack callback){
		// Starting at 0 makes the first step show Smoke1.
		smokeindex = 0;
		this.enabled = true;
		sprite.enabled = true;
		smokeAniCallBack = callback;
	}

	public void setdep(int p){
		if(sprite != null){
			sprite.depth = p;
		}
	}
  }
