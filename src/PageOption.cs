/*
 * Options page that mirrors the music, sound and high toggles into LocalDataPrefs and lets the
 * player leave either back to the caller or out to the main menu. PageAwake caches the child
 * widgets, settype chooses the button layout, and PageStart loads the stored settings into the
 * toggles before it attaches the change handlers and starts the slide-in. Both exits go through
 * endPageAni, which slides the page out, runs an optional callback and then destroys the page.
 * highInit redraws the direction widget whenever the high toggle or its direction value changes.
 */
using UnityEngine;

public class PageOption:PageBase
{
    private UIButton  btnBack;
    private UIButton btnmain;
    private UIToggle checkmusic;
    private UIToggle checksound;
    private UIToggle checkhigh;
    private UIButton btnchagedir;
    public MainGame maingame;

    private UISprite_shader highdirimg;
    private UISprite_shader highbg;

    public GameObject titleobj;
    public GameObject mainobj;

    private int type = 0;
    public override void PageAwake ()
    {
        btnBack=transform.Find("main/btnBack").GetComponent<UIButton>();
        btnmain = transform.Find("main/btnmain").GetComponent<UIButton>();
        checksound = transform.Find("main/soundbtn").GetComponent<UIToggle>();
        checkmusic = transform.Find("main/musicbtn").GetComponent<UIToggle>();
        checkhigh = transform.Find("main/highbtn").GetComponent<UIToggle>();
        btnchagedir=transform.Find("main/highdir/btnhightdir").GetComponent<UIButton>();
        highbg=transform.Find("main/highdir/bg").GetComponent<UISprite_shader>();
        highdirimg=transform.Find("main/highdir/direction").GetComponent<UISprite_shader>();
        mainobj=transform.Find("main").gameObject;
        titleobj=transform.Find("title").gameObject;

    }

    /// <summary>
    /// Type 0 hides the main-menu button and centres the back button at x=0; type 1 shows it and
    /// moves the back button to x=228 so the two sit side by side. Any other value only stores the
    /// type.
    /// </summary>
    public void settype(int type)
    {
        this.type = type;

        if (type == 0)
        {
            btnmain.gameObject.SetActive(false);
            Vector3 localpos = btnBack.transform.localPosition;
            btnBack.transform.localPosition = new Vector3(0, localpos.y, localpos.z);
              }
        else if (type == 1)
        {
            btnmain.gameObject.SetActive(true);
            Vector3 localpos = btnBack.transform.localPosition;
            btnBack.transform.localPosition = new Vector3(228, localpos.y, localpos.z);

        }
    }
    public override void PageStart ()
    {
        // The toggles are set from the stored preferences before the onChange handlers are
        // attached below, so these initial values load without going through those handlers.
        checkmusic.value=LocalDataPrefs.isMusic;
        checksound.value = LocalDataPrefs.isSound;
        checkhigh.value = LocalDataPrefs.isHigh;

        highInit();
        UIEventListener.Get(btnBack.gameObject).onClick = delegate(GameObject obj) {
            SoundPlayer.getInstance().playBtnSound();
            endPageAni(null);

        };

        UIEventListener.Get(btnmain.gameObject).onClick = delegate(GameObject obj)
        {
            SoundPlayer.getInstance().playBtnSound();
            // Asks for confirmation first; on confirm the exit animation runs, and only when it
            // ends is the game ended and PageMain opened with the same MainGame, just before this
            // page is destroyed.
            PageManage.showMessage(Lan.common[2][0],delegate(){
                endPageAni(delegate(){
                 maingame.endgame();
                 PageMain  page = PageManage.startPage(Prefabs.PageMain) as PageMain;
                 page.setMainGame(maingame);

                });
              
            
            });
            

        };

         EventDelegate.Set(checkmusic.onChange, ChangeMusic);
         EventDelegate.Set(checksound.onChange, ChangeSound);
        EventDelegate.Set(checkhigh.onChange, HighChange);
        UIEventListener.Get(btnchagedir.gameObject).onClick = delegate(GameObject obj)
        {
            SoundPlayer.getInstance().playBtnSound();
            // Each press steps the stored direction and redraws it; highInit maps the values 0 to
            // 3 to four flips of the arrow.
            LocalDataPrefs.highValue++;
            highInit();
        };
        startPageAni();
    }

    void HighChange()
    {
       
        // Acts only when the toggle differs from the stored preference, so nothing is played or
        // written if the value already matches.
        if(checkhigh.value!=LocalDataPrefs.isHigh)
        {
            SoundPlayer.getInstance().playBtnSound();
            LocalDataPrefs.isHigh=checkhigh.value;
            highInit();
        }
    }
    void ChangeSound()
    {
        if(checksound.value!=LocalDataPrefs.isSound)
        {
            SoundPlayer.getInstance().playBtnSound();
            LocalDataPrefs.isSound=checksound.value;
            SoundPlayer.setPlayering(LocalDataPrefs.isSound);
        }
    }

    void ChangeMusic()
    {
        if(checkmusic.value!=LocalDataPrefs.isMusic)
        {
            SoundPlayer.getInstance().playBtnSound();
            LocalDataPrefs.isMusic=checkmusic.value;
            MusicPlayer.setPlayering(LocalDataPrefs.isMusic);
            // Turning music on also starts the in-game track through playerGameing.
            if(checkmusic.value)
            {
                MusicPlayer.getInstance().playerGameing();
            }
        }
    }
    public override void PageUpate ()
    {
    }

    void highInit()
    {
        if (checkhigh.value)
        {
            highdirimg.SetNormal();
            highbg.SetNormal();

            btnchagedir.gameObject.SetActive(true);
            // The scale flips the arrow sprite: 0 leaves it as drawn, 1 mirrors it vertically, 2
            // mirrors it both ways, and 3 mirrors it horizontally.
            if(LocalDataPrefs.highValue==0)
            {
                highdirimg.transform.localScale = new Vector3(1, 1, 1);
            }
            else if(LocalDataPrefs.highValue==1)
            {
                highdirimg.transform.localScale = new Vector3(1, -1, 1);
            }
            else if (LocalDataPrefs.highValue == 2)
            {
                highdirimg.transform.localScale = new Vector3(-1, -1, 1);
            }
            else if (LocalDataPrefs.highValue == 3)
            {
                highdirimg.transform.localScale = new Vector3(-1, 1, 1);
            }

        }
        else
        {
            // With the high option off, both sprites are grayed and the direction button is
            // hidden, so the direction can't be changed.
            highdirimg.SetGray();
            highbg.SetGray();
            
            btnchagedir.gameObject.SetActive(false);
        }

    }

    void startPageAni()
    {
        // The title starts 500 units above and the main panel 500 units below; both ease to the
        // origin over 0.5 s with an overshoot.
        titleobj.transform.localPosition = new Vector3(0, 500, 0);
        TweenPosition titleani = TweenPosition.Begin(titleobj.gameObject, 0.5f, Vector3.zero);
        titleani.method = UITweener.Method.BackOut;

        mainobj.transform.localPosition = new Vector3(0, -500, 0);
        TweenPosition mainani = TweenPosition.Begin(mainobj.gameObject, 0.5f, Vector3.zero);
        mainani.method = UITweener.Method.BackOut;

    }

    void endPageAni(PageCallBack callback)
    {
        TweenPosition titleani = TweenPosition.Begin(titleobj.gameObject, 0.5f, new Vector3(0, 500, 0));
        titleani.method = UITweener.Method.BackIn;
        
        TweenPosition mainani = TweenPosition.Begin(mainobj.gameObject, 0.5f, new Vector3(0, -500, 0));
        mainani.method = UITweener.Method.BackIn;
        // Both tweens last 0.5 s, so the end of the main panel's tween stands for the whole exit.
        // The callback runs before Destroy so it can open the next page first.
        mainani.SetOnFinished(delegate(){
            if(callback!=null){
                callback();
            }
            Destroy(this.gameObject);
        });
    }
}
