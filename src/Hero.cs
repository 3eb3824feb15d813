/*
 * Drives one hero in the battle: setId gives it a sprite with equal hp and attack, and getRandomx
 * claims a free slot from the list of taken slots kept on newbattle. Moves are TweenPosition runs,
 * and during them the tprun tween bobs the sprite. In combat it trades damage with a Monster
 * through hit or hitSkip, and at zero hp it is removed from newbattle. onUpdate drives two
 * per-tick counters, one for the smoke frame animation and one for the HeroTip text timeout, and
 * onStart builds tprun from the img that RoleBase found in Awake.
 */
using UnityEngine;
using System.Collections;
using System;

public class Hero : RoleBase
{
    private UILabel lvlab;
    public int lv;
    public int id;
    public int index;
    public TweenPosition tp;//移动补间
    public TweenPosition tprun;//奔跑补间
    /// <summary>
    /// Slot index this hero holds in newbattle.herospos; setId sets it to -1 when the hero is
    /// cleared.
    /// </summary>
    public int posxindex;
    private UISprite shadow;
    public int hitcount;
    public UISprite smokeani;
    private bool issmokeani;
    /// <summary>
    /// smokecount is how many updates each smoke frame stays on screen.
    /// </summary>
    private int smokenum, smokecount = 2;
    public int smokeindex;
    public CellObj cellobj;
    private HeroTip heroTip;
    /// <summary>
    /// Number of update calls the tip text stays visible, e.g. 1200 when GameMain.FPS is 60.
    /// </summary>
    private int strcount = GameMain.FPS * 20;
    public GameObject heroobj;
    public int attcount;
    public bool isrun;
    public PageCallBack smokeAniCallBack;
    private bool isshowstr;
    private int strnum;
    // Use this for initialization
    public override void onAwake()
    {
        base.onAwake();
        lvlab = transform.Find("obj/lv").GetComponent<UILabel>();
        tp = GetComponent<TweenPosition>();
        shadow = transform.Find("obj/shadow").GetComponent<UISprite>();
        smokeani = transform.Find("obj/smokeani").GetComponent<UISprite>();
        heroTip = NGUITools.AddChild(gameObject, Prefabs.getPreObj(Prefabs.HeroTip)).GetComponent<HeroTip>();
        heroTip.gameObject.SetActive(false);
        heroobj = transform.Find("obj").gameObject;
    }
    /// <summary>
    /// 开始
    /// </summary>
    public override void onStart()
    {
        img.transform.localPosition = new Vector3(img.transform.localPosition.x,0,0);
        // Bobs the sprite between y 0 and 15 every 0.15 s; it stays disabled until startRun, so a
        // new hero stands still.
        tprun = TweenPosition.Begin(img.gameObject, 0.15f, new Vector3(img.transform.localPosition.x,15,0));
        tprun.style = UITweener.Style.PingPong;
        tprun.enabled = false;
        isrun = false;
        smokeani.enabled = false;
    }
    /// <summary>
    /// 渲染
    /// </summary>
    public override void onUpdate()
    {
        lvlab.text = string.Empty;
        smokelogic();
        logicText();
        // Only x is copied, so the shadow stays on the ground while tprun bobs the sprite.
        shadow.transform.localPosition = new Vector3(img.transform.localPosition.x, shadow.transform.localPosition.y);
    }

    public void initPos()
    {
        // Heroes are laid out in columns of three ids, each column 80 units further left: ids 3, 4
        // and 5 give x -50, id 6 gives -130 and id 9 gives -210.
        int _index = id - 3;
        int num = _index / 3;
        float _posx = num * -80;
        float _posy = 0;
        transform.localPosition = new Vector3(_posx - 50, _posy, 1);
        localx = _posx - 50;
        localy = _posy;
    }

    public void setId(int id)
    {
        // An id up to 2 means an empty place: the sprite is blanked, the shadow and tip are hidden
        // and the held slot is given back to herospos.
        if (id <= 2)
        {
            img.spriteName = string.Empty;
            shadow.gameObject.SetActive(false);
            this.id = id;
            newbattle.herospos.Remove(posxindex);
            posxindex = -1;
            if (heroTip != null)
            {
                heroTip.gameObject.SetActive(false);
            }
        }
        else
        {
            // Stats grow with id, e.g. id 5 gets attack 3, hp 3 and the sprite Role5.
            setattack(id - 2);
            sethp(id - 2);
            this.id = id;
            img.spriteName = "Role" + id;
            shadow.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 刷新到随机位置
    /// </summary>
    public void randomMovePos()
    {
        float xx = getRandomx();
        float yy = Tool.getRandomInt(-50, 0);
        Vector3 posvec= new Vector3(xx, yy);
        float dis= Tool.getDiatanceFVecter(transform.localPosition, posvec);
        // The tween lasts 0.1 * dis / 10 seconds, which is 1/100 s per unit, so a 200-unit move
        // takes 2 s.
        float speed = dis / 10;
        startRun();
        // heroobj is mirrored so the hero faces the way it walks.
        if (transform.localPosition.x>xx)
        {
            heroobj.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            heroobj.transform.localScale = new Vector3(1, 1, 1);
        }
        tp= TweenPosition.Begin(gameObject, 0.1f*speed, posvec );
        tp.SetOnFinished(() =>
        {
            stopRun();
            tp.RemoveOnFinished();
            // Half the time after arriving, the hero turns to face by the sign of heroobj's own
            // local x.
            if (Tool.getRandomFloat()>0.5f)
            {
                if (heroobj.transform.localPosition.x > 0)
                {
                    heroobj.transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    heroobj.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
            );
    }


    public void randomPos()
    {
        float xx = getRandomx();
        float yy = Tool.getRandomInt(-50, 0);
        // Jumps straight to a free slot without tweening, e.g. slot 4 gives x -350 + 4 * 45 =
        // -170.
        transform.localPosition = new Vector3(xx, yy, 1);
        localx = xx;
        localy = yy;
    }

    /// <summary>
    /// 开始跑
    /// </summary>
    public void startRun()
    {
        // tprun is built in onStart, so a call made before then does nothing.
        if (tprun != null)
        {
            tprun.enabled = true;
            isrun = true;
        }
    }

    /// <summary>
    /// 停止跑
    /// </summary>
    public void stopRun()
    {
        if (tprun != null)
        {
            // Resets the bob height to 0 so the sprite is not left mid-hop when the tween stops.
            img.transform.localPosition = new Vector3(img.transform.localPosition.x, 0,0);
            tprun.enabled = false;
            isrun = false;
        }
    }

    /// <summary>
    /// 移动到某个位置
    /// </summary>
    /// <param name="nextpos"></param>
    /// <param name="callback"></param>
    public void moveTo(Vector3 nextpos, PageCallBack callback)
    {
        moveTo(nextpos, callback,0);
    }

    /// <summary>
    /// 移动到某个位置
    /// </summary>
    /// <param name="nextpos"></param>
    /// <param name="callback"></param>
    public void moveTo(Vector3 nextpos, PageCallBack callback,float speed)
    {
        startRun();
        float dis = Tool.getDiatanceFVecter(transform.localPosition, nextpos);
        float tweenSpeed = 0;
        // A non-zero speed only picks the faster rate: the duration is dis/200 s by default and
        // dis/500 s otherwise, so a 100-unit move takes 0.5 s or 0.2 s.
        if (speed==0)
        {
            tweenSpeed = dis / 20;
        }
        else
        {
            tweenSpeed = dis / 50;
        }
        if (transform.localPosition.x > nextpos.x)
        {
            heroobj.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            heroobj.transform.localScale = new Vector3(1, 1, 1);
        }
        tp = TweenPosition.Begin(gameObject, 0.1f * tweenSpeed, nextpos);
        // On arrival the bob stops, the hero faces by the sign of its x and callback runs last.
        tp.SetOnFinished(() =>
        {
            tp.RemoveOnFinished();
            stopRun();
            if (transform.localPosition.x > 0)
            {
                heroobj.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                heroobj.transform.localScale = new Vector3(1, 1, 1);
            }
            if (callback != null)
            {
                callback();
            }
        }
            );
    }

    /// <summary>
    /// 设置深度
    /// </summary>
    /// <param name="depvalue"></param>
    public void setdep(int depvalue)
    {
        // Smoke is one depth above the sprite, so the puff covers the hero.
        img.depth = depvalue + 5;
        if(smokeani!=null)
        {
            smokeani.depth = depvalue+6;
        }
        heroTip.setdep(depvalue);
    }
    /// <summary>
    /// 英雄死亡 
    /// </summary>
    private void die()
    {
        heroTip.gameObject.SetActive(false);
        // The body spins and flies to (-550, 180), and the object is destroyed when the 0.8 s
        // flight ends.
        TweenPosition tpp = TweenPosition.Begin(img.gameObject, 0.8f, new Vector3(-550, 180));
        TweenRotation tr = TweenRotation.Begin(img.gameObject, 0.2f, Quaternion.Euler(0, 0, 359));
        tr.style = UITweener.Style.Loop;
        tpp.SetOnFinished(() =>
        {
            Destroy(gameObject);
        }
            );
        // The hero leaves newbattle at once, before the fly-off ends.
        newbattle.removeHero(index);
    }


    public void Attack(Monster monster)
    {
        SoundPlayer.getInstance().playHit();
        // Both sides strike in one call: the monster takes this hero's attack, then the hero takes
        // the monster's, so both can die in the same exchange.
        monster.hit(attack);
        hit(monster.attack);
        attcount++;
    }

    public void AttackSkip(Monster monster)
    {
        // Same exchange as Attack, but with no sound, flash or death animation.
        monster.hitSkip(attack);
        hitSkip(monster.attack);
    }

    public void movelogic()
    {
        Vector3 pos = transform.localPosition;
        // Advances 6 units right per call.
        transform.localPosition = new Vector3(pos.x+6,pos.y,pos.z);
    }

    /// <summary>
    /// 英雄生成
    /// </summary>
    /// <returns></returns>
    public float getRandomx()
    {


        int ii = Tool.getRandomInt(0, 17);
        // The slot this hero still holds counts as taken, so the new slot always differs from the
        // old one; the old slot is freed only after a new one is found.
        while (newbattle.herospos.Contains(ii))
        {

            ii = Tool.getRandomInt(0, 17);
        }
        newbattle.herospos.Remove(posxindex);
        posxindex = ii;
        newbattle.herospos.Add(ii);
        // Slots are 45 units apart starting at x -350: slot 0 gives -350 and slot 10 gives 100.
        return -350 + ii * 45;

    }

    public void hit(int att)
    {
        hp -= att;
        if (hp <= 0)
        {
            hp = 0;
            die();
        }
        // The flash starts even after die(), so the sprite flashes white as it begins to fly off.
        img.SetWhite();
        StartCoroutine(endHitFlash());
    }
    IEnumerator endHitFlash()
    {
        yield return new WaitForSeconds(0.05f);
        img.SetNormal();
    }

    public void hitSkip(int att)
    {
        hp -= att;
        if (hp <= 0)
        {
            hp = 0;
            dieSkip();
        }
    }

    private void dieSkip()
    {
        // Destroys at once and unregisters, with no animation.
        Destroy(gameObject);
        newbattle.removeHero(index);
    }

    public int getAttack()
    {
        return 0;
    }

    public void Attack()
    {

    }

    private void backlogic()
    {
    }

    public void AttackAni()
    {
    }

    public void startSmokeAni()
    {
        // smokeindex starts at 0 so the first advance shows Smoke1; smokenum is not reset, so that
        // first frame comes after one or two updates.
        issmokeani = true;
        smokeani.enabled = true;
        smokeindex = 0;
    }
    private void smokelogic()
    {
        if(issmokeani)
        {
            smokenum++;
            // Every smokecount (2) updates the next frame of Smoke1..Smoke10 is shown, about 20
            // updates for the whole puff.
            if(smokenum%smokecount==0)
            {
                smokeindex++;
                // Past frame 10 the callback runs once and is cleared after it returns, so a
                // callback assigned from inside it is dropped; the sprite is hidden, though its
                // name is set back to Smoke1.
                if(smokeindex>10)
                {
                    smokeindex = 1;

                    if(smokeAniCallBack!=null)
                    {
                        smokeAniCallBack();
                        smokeAniCallBack = null;
                    }
                    issmokeani = false;
                    smokeani.enabled = false;
                }
                smokeani.spriteName = "Smoke"+smokeindex;
                // Width and height are read from each frame's atlas entry, so every frame shows at
                // its atlas size.
                smokeani.width = smokeani.GetAtlasSprite().width;
                smokeani.height = smokeani.GetAtlasSprite().height;
            }
        }
    }


    /// <summary>
    /// 设置显示的文本
    /// </summary>
    /// <param name="str"></param>
    public void setText(string str)
    {
        heroTip.gameObject.SetActive(true);
        heroTip.setText(str);
        isshowstr = true;
        // Resetting strnum restarts the timeout when new text replaces text already showing.
        strnum = 0;
        // The tip is placed at half of the atlas sprite height minus the sum of the drawn top and
        // bottom edges, e.g. height 100 with bottom -50 and top 50 gives 50.
        int dis = (int)(img.GetAtlasSprite().height - (img.drawingDimensions.w + img.drawingDimensions.y)) / 2;
        heroTip.transform.localPosition = new Vector3(0, dis,0);
    }
    public void logicText()
    {
        if(isshowstr)
        {
            strnum++;
            // Hides the tip once strcount updates have passed since setText.
            if(strnum>strcount)
            {
                heroTip.gameObject.SetActive(false);
                isshowstr = false;
            }
        }
    }
}
