/*
 * Unlock popup that shows either a hero or a monster with a spinning glow, an artwork sprite, a
 * name sprite and an info text. The caller fills it through setRole or setMonster, which use the
 * node references PageAwake stores, and may register a close callback with setBack. PageStart
 * plays the unlock sound, wires the cancel button, starts the glow spin and scales the content in.
 */
using UnityEngine;

public class PageUnlockTip : PageBase
{

    private GameObject roleroot;
    private GameObject inforoot;
    private CellObj cell;
   private bool ispageani=false;
    private UISprite guangbg;
    private UISprite guang;
    private UISprite monsterimg;
    private UISprite nameimg;


    private UILabel labinfo;
    private UIButton btncancel;
    private PageCallBack callback;

    public void setRole(int value)
    {
        // The hero artwork comes from a CellObj built for the value. Its id drives the sprites and
        // text below, and the monster sprite is cleared so only the hero shows.
        cell = NGUITools.AddChild(roleroot, Prefabs.getPreObj(Prefabs.precellobj)).GetComponent<CellObj>();
        cell.setValue(value);
        cell.GetComponent<UIPanel>().depth = 51;
        guangbg.spriteName = "UnlockHero";
        guang.spriteName = "UnlockHero1";
        
     
        // Hero name sprites are offset by 2 from the id and info rows by 3: id 5 gives HeroName3
        // and Lan.HeroInfo[2].
        nameimg.spriteName = "HeroName" + (cell.getId()-2);
       nameimg.width = nameimg.GetAtlasSprite().width;
        nameimg.height = nameimg.GetAtlasSprite().height;

        monsterimg.spriteName = string.Empty;

        labinfo.text = Lan.HeroInfo[cell.getId() - 3][1];

    }

    public void setMonster(int mid,int superid)
    {
        // A positive superid selects a variant: mid 3 with superid 2 gives monster3_2,
        // MonsterName3_2 and Lan.MonsterInfo[2][3]; superid 0 gives monster3 and
        // Lan.MonsterInfo[2][1].
        if (superid > 0)
        {
            monsterimg.spriteName = "monster" + mid+"_"+superid;
        }
        else
        {
            monsterimg.spriteName = "monster" + mid;
        }
        monsterimg.width = 262;
        monsterimg.height = 262;
        if (superid > 0)
        {
          nameimg.spriteName="MonsterName"+mid+"_"+superid;
        }
        else
        {
            nameimg.spriteName="MonsterName"+mid;
        }
        // The name sprite is sized to its atlas entry, while the monster artwork uses a fixed 262
        // square.
        nameimg.width = nameimg.GetAtlasSprite().width;
        nameimg.height = nameimg.GetAtlasSprite().height;

        guangbg.spriteName = "UnlockMonster";
        guang.spriteName = "UnlockMonster1";
        labinfo.text=Lan.MonsterInfo[mid-1][1+superid];

    }

    public void setBack(PageCallBack callback)
    {
        this.callback = callback;
    }

  
    public override void PageAwake ()
    {
        roleroot = transform.Find("role").gameObject;
        inforoot = transform.Find("info").gameObject;
        guangbg = transform.Find("role/guangbg").GetComponent<UISprite>();
        guang = transform.Find("role/guang").GetComponent<UISprite>();
        labinfo = transform.Find("info/info").GetComponent<UILabel>();
        nameimg = transform.Find("role/name").GetComponent<UISprite>();
        btncancel = transform.Find("btncancel").GetComponent<UIButton>();
        monsterimg = transform.Find("role/monster").GetComponent<UISprite>();

    }
    public override void PageStart ()
    {
        SoundPlayer.getInstance().playPageUnlockTip();
        ispageani = false;
        UIEventListener.Get(btncancel.gameObject).onClick = delegate(GameObject obj)
        {
            SoundPlayer.getInstance().playBtnSound();
            // The page fades out over 0.3 s and is destroyed when the fade ends, but the callback
            // runs at once, before the fade finishes.
            TweenAlpha tween = TweenAlpha.Begin(gameObject, 0.3f, 0);
            tween.SetOnFinished(delegate()
            {
                Destroy(gameObject);

            });
            if (callback != null)
            {
                callback();
            }
        };
        // A single 2 s turn to 359 degrees, repeated by Loop, gives a continuous spin.
        TweenRotation guangani = TweenRotation.Begin(guang.gameObject, 2, Quaternion.Euler(new Vector3(0, 0, 359)));
        guangani.style = UITweener.Style.Loop;
        startPage();
    }
    public override void PageUpate ()
    {}

    void startPage(){
        roleroot.transform.localScale = new Vector3(0, 0, 0);
        TweenScale roleani = TweenScale.Begin(roleroot, 0.5f, new Vector3(1, 1, 1));
        roleani.method = UITweener.Method.QuarticOut;

        inforoot.transform.localScale = new Vector3(0, 0, 0);
        TweenScale inforani = TweenScale.Begin(inforoot, 0.5f, new Vector3(1, 1, 1));
        inforani.method = UITweener.Method.QuarticOut;
        // The info panel grows 0.1 s after the role panel; ispageani turns true when it is done.
        inforani.delay = 0.1f;
        inforani.SetOnFinished(delegate(){
            ispageani=true;
        });
    }

    void endPage()
    {
        TweenPosition roleani = TweenPosition.Begin(roleroot, 0.3f, new Vector3(0, 1000, 0));
        TweenAlpha rolealpaha = TweenAlpha.Begin(roleroot, 0.3f, 0.5f);
        // The page is destroyed when the 0.3 s role tween ends, while the info tween is set to 0.5
        // s.
        roleani.SetOnFinished(delegate()
        {
            ispageani = false;
            Destroy(gameObject);
        });
       
        TweenPosition inforani = TweenPosition.Begin(inforoot, 0.5f, new Vector3(0, 1000, 0));
        TweenAlpha infoalpha = TweenAlpha.Begin(inforoot, 0.5f, 0.5f);
    }
}
