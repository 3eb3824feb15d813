/*
 * Shows the player's gold total on a label and animates changes to it. The label is refilled from
 * LocalDataPrefs on Start and whenever ChangeGoldEvent fires. setnumaniadd and setnumanisub write
 * the change to storage first, then Update moves the shown number toward the target every second
 * frame and raises RefreGoldEvent when it gets there. GoldAni and GoldMoveAni spawn 30 coin
 * sprites from one cached prefab; the coins scatter, drop, fly to a point and are destroyed, with
 * an optional callback once all of them arrive.
 */
using System.Collections.Generic;
using UnityEngine;
public class PageGold : MonoBehaviour
{
    UILabel lab;
    private int value;
    private TweenScale ts;
    /// <summary>
    /// Shared by every instance; each Start takes the next value, so panel depths run 100, 101, 102
    /// and so on.
    /// </summary>
    private static int index = 0;
    /// <summary>
    /// With num counting frames in Update, this makes the add and subtract steps run on every
    /// second frame.
    /// </summary>
    private int count = 2;
    private int num = 0;
    private int oldgold = 0;
    private int maxvalue = 0;
    private int subvalue = 0;
    /// <summary>
    /// Step size for both animations: a thirtieth of the change, but at least 1. Adding 95 gives
    /// steps of 3, so the count reaches the target after 32 steps.
    /// </summary>
    private int maxvalueadd;
    private PageCallBack addcallback;//加币动画后的会掉
    private bool isaddvalueani;
    private bool issubvalueani;
    GameObject gold;
    private int gnum;
    private int gcount;
    private int movenum;
    /// <summary>
    /// movecount rises as each coin is spawned and movenum as each coin arrives; they are compared
    /// in GoldMoveAni's callbacks.
    /// </summary>
    private int movecount;

    void Awake()
    {
        lab = transform.Find("lab").GetComponent<UILabel>();
    }
    void Start()
    {
       
        setnum(LocalDataPrefs.getGlod());
        isaddvalueani = false;
        issubvalueani = false;
        GetComponent<UIPanel>().depth = index + 100;
        index++;
        EventUtil.Instance.ChangeGoldEvent += refreValue;
    }
    private void OnDestroy()
    {
        // Unsubscribes so the static event stops calling into this destroyed object.
        EventUtil.Instance.ChangeGoldEvent -= refreValue;
    }
    private void refreValue()
    {
        setnum(LocalDataPrefs.getGlod());
    }
    void Update()
    {
        num++;
        if (num % count == 0)
        {
            if (isaddvalueani)
            {
                // Example: showing 100 and adding 60 gives steps of 2 and a target of 160, so the
                // label shows 102, 104 and so on up to 160. An overshoot is clamped to the target.
                int v = maxvalueadd + value;
                if (v >= maxvalue)
                {
                    v = maxvalue;
                    maxvalue = 0;
                    // Stops the pulse, runs the one-shot callback, and then announces that the
                    // animation has finished.
                    labendani();
                    if (addcallback != null)
                    {
                        addcallback();
                        addcallback = null;
                    }
                    isaddvalueani = false;
                    EventUtil.Instance.RefreGoldEvent();
                }
                // setnum stores v in value, so the next step continues from the number now shown.
                setnum(v);
            }
            if (issubvalueani)
            {
                // Counts down toward subvalue. Showing 100 and taking 45 gives a step of 1 and a
                // target of 55; any undershoot is clamped.
                int v = value - maxvalueadd;
                if (v <= subvalue)
                {
                    v = subvalue;
                    subvalue = -1;
                    labendani();
                    issubvalueani = false;
                    EventUtil.Instance.RefreGoldEvent();
                }
                setnum(v);
            }
        }

    }
    public void setnum(int value)
    {
      
        // Changes only the display and the field and never the stored total.
        this.value = value;
        lab.text = getstr(value);
    }

    public void setnumaniadd(AntiCrackNum v)
    {
        // The target is based on the number currently shown, not on storage. Storage is updated at
        // once, before the animation runs.
        maxvalueadd = Mathf.Max(1, v.getValue() / 30);
        maxvalue = v.getValue() + value;
        LocalDataPrefs.AddGole(v);
        labani();
        isaddvalueani = true;
    }
    public void setgoldnumadd(AntiCrackNum v)
    {
        // Adds to storage and shows the stored total straight away, with no animation.
        LocalDataPrefs.AddGole(v);
        value = LocalDataPrefs.getGlod();
        lab.text = getstr(value);
    }
    public void setnumanisub(AntiCrackNum v)
    {
        maxvalueadd = Mathf.Max(1, v.getValue() / 30);
        subvalue = value - v.getValue();
        LocalDataPrefs.SubGole(v);
        labani();
        issubvalueani = true;
    }
    private string getstr(int value)
    {
        // Each digit gets an "s" in front of it, so 305 becomes "s3s0s5".
        string v = value.ToString();
        string str = string.Empty;
        for (int i = 0; i < v.Length; i++)
        {
            str = str + "s" + v[i];
        }
        return str;
    }
    private void labani()
    {
        if (ts != null) ts.enabled = true;
        // The label starts at 1.2 scale and tweens to 1 over 0.2 s. PingPong keeps it pulsing
        // until labendani turns the tween off and resets the scale.
        lab.transform.localScale = new Vector3(1.2f, 1.2f);
        ts = TweenScale.Begin(lab.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
        ts.style = UITweener.Style.PingPong;
        
    }
    private void labendani()
    {
        if (ts != null)
        {
            ts.enabled = false;
            lab.transform.localScale = new Vector3(1f, 1f);
        }
    }
    public void GoldAni( Vector3 pos, PageCallBack callback)
    {
        if (gold == null)
        {
            gold = Prefabs.getPreObj(Prefabs.Gold);
        }
        gnum = 0;
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                // Three waves of ten coins. Example: i=2, j=9 gives a 0.28 s delay.
                float delaytime = j * 0.02f + i * 0.05f;
                GameObject go = NGUITools.AddChild(this.gameObject, gold);
                int localx = Tool.getRandomInt(-300, 300);
                int localy = -200;
                // Each coin starts at a random x between -300 and 300 and a random y between 0 and
                // 200. It eases X with BackOut and Y with BounceIn down to y=-200 over 0.5 s, then
                // shrinks by half while flying to pos.
                go.transform.localPosition = new Vector3(localx, Tool.getRandomInt(0, 200));
                TweenPositionX tw1x = TweenPositionX.Begin(go, 0.5f, new Vector3(localx, localy));
                tw1x.method = UITweener.Method.BackOut;
                tw1x.delay = delaytime;
                TweenPositionY tw1y = TweenPositionY.Begin(go, 0.5f, new Vector3(localx, localy));
                tw1y.delay = delaytime;
                tw1y.method = UITweener.Method.BounceIn;
                tw1y.SetOnFinished(delegate ()
                {
                    TweenScale.Begin(go, 0.5f, new Vector3(0.5f, 0.5f));
                    TweenPosition tp = TweenPosition.Begin(go, 0.5f, pos);
                    tp.method = UITweener.Method.BackOut;
                    tp.SetOnFinished(delegate ()
                    {
                        // callback fires once, when the last of the 30 coins has landed.
                        gnum++;
                        if (gnum == 30 && callback != null)
                        {
                            callback();
                        }
                        Destroy(go);
                    });

                });
                // The coin is hidden until its delay ends, and then it appears almost at once.
                go.GetComponent<UISprite>().alpha = 0;
                TweenAlpha.Begin(go, 0.005f, 1).delay = delaytime;
            }
        }
    }
    /// <summary>
    /// Works like GoldAni, but the scatter is offset by startpos, the coins fly to endpos at full
    /// size, and they are counted with movecount instead of a fixed 30.
    /// </summary>
    public void GoldMoveAni(Vector3 startpos, Vector3 endpos, PageCallBack endcallback)
    {
        if (gold == null)
        {
            gold = Prefabs.getPreObj(Prefabs.Gold);
        }
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                float delaytime = j * 0.02f + i * 0.05f;
                GameObject go = NGUITools.AddChild(this.gameObject, gold);
                int localx = Tool.getRandomInt(-300, 300);
                int localy = -200;
                go.transform.localPosition = startpos + new Vector3(localx, Tool.getRandomInt(0, 200));
                TweenPositionX tw1x = TweenPositionX.Begin(go, 0.5f, startpos + new Vector3(localx, localy));
                tw1x.method = UITweener.Method.BackOut;
                tw1x.delay = delaytime;
                TweenPositionY tw1y = TweenPositionY.Begin(go, 0.5f, startpos + new Vector3(localx, localy));
                tw1y.delay = delaytime;
                tw1y.method = UITweener.Method.BounceIn;
                tw1y.SetOnFinished(delegate ()
                {
                    TweenPosition tp = TweenPosition.Begin(go, 0.5f, endpos);
                    tp.method = UITweener.Method.BackOut;
                    tp.SetOnFinished(delegate ()
                    {
                        movenum++;
                        if(movenum>= movecount)
                        {
                            // The counters are reset before the callback runs, so the next call
                            // starts from zero.
                            movenum = 0;
                            movecount = 0;
                            if (endcallback != null)
                            {
                                endcallback();
                            }
                        }

                        Destroy(go);

                    });
                    
                });
                // This runs during the loop and every tween waits at least 0.5 s, so all 30 coins
                // are counted before any of them arrives.
                movecount++;
                go.GetComponent<UISprite>().alpha = 0;
                TweenAlpha.Begin(go, 0.005f, 1).delay = delaytime;
            }
        }
    }
}
