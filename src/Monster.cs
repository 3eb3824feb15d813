/*
 * Drives one monster: initMonster sets its sprite, hp and attack from id, and when a random float
 * is at most 0.1 it may switch to a variant sprite, which is recorded in spuerid. It walks left
 * through movelogic, and hit or hitSkip lower hp until die or dieSkip, each of which runs only
 * once because of isdie. Death removes the monster from newbattle, grants gold from getglod and
 * raises the saved highest monster id. die also pauses the battle and shows an unlock page for a
 * new id or for a variant not yet stored. AttackAni needs Attack to have set attHero first.
 */
using UnityEngine;
using System.Collections;

public class Monster : RoleBase
{

    public int id;
    public Hero attHero;
    public bool isdie;
    /// <summary>
    /// Body sprite found under the role child; it flashes, bobs and flies off on death.
    /// </summary>
    public UISprite_shader ssimg;
    public UISprite shadow;
    /// <summary>
    /// 0 for the plain sprite, 1 or 2 for the _1 or _2 variant picked in setImage.
    /// </summary>
    public int spuerid;
    /// <summary>
    /// Counts hits that did not kill; onStart resets it to 0.
    /// </summary>
    public int hitcount;
    public override void onStart()
    {
        hitcount = 0;
    }

    public override void onAwake()
    {
        base.onAwake();
        ssimg = transform.Find("role").GetComponent<UISprite_shader>();
        shadow = transform.Find("shadow").GetComponent<UISprite>();
    }

    public override void onUpdate()
    {
        // The shadow follows the body's x with a fixed 6-unit offset.
        shadow.transform.localPosition = new Vector3(ssimg.transform.localPosition.x + 6,shadow.transform.localPosition.y);
    }

    /// <summary>
    /// 初始化怪物
    /// </summary>
    /// <param name="id"></param>
    public void initMonster(int id)
    {
        this.id = id;
        isdie = false;
        setImage(id);
        // Attack and hp both equal id, e.g. id 4 gives 4 and 4.
        setattack(id);
        sethp(id);
    }
    /// <summary>
    /// 随机使用不同属性的怪物
    /// </summary>
    /// <param name="id"></param>
    private void setImage(int id)
    {
        string imgstr = "monster"+id;
        spuerid = 0;
        if (Tools.getRandomFloat()<=0.1f)
        {
            int sp = Tools.getRandomIndexOfNum(3);
            // A variant is used only when the atlas has that sprite; otherwise the plain
            // monster<id> name stays.
            if (sp==1&&ssimg.atlas.GetSprite(imgstr + "_1") != null)
            {
                imgstr = imgstr + "_1";
                spuerid = 1;
            }
            if (sp == 2 && ssimg.atlas.GetSprite(imgstr + "_2") != null)
            {
                imgstr = imgstr + "_2";
                spuerid = 2;
            }
        }

        ssimg.spriteName = imgstr;


        

        Vector3 vv = ssimg.transform.localPosition;
        float yy = 0;
        // Sprites taller than 62 are raised by a quarter of the excess, using integer division,
        // and id 1 sits 20 lower: height 142 gives y 20, or 0 for id 1.
        if (id==1)
        {
            yy = (ssimg.GetAtlasSprite().height - 62) / 4-20;
        }
        else
        {
            yy = (ssimg.GetAtlasSprite().height - 62) / 4;
        }
        ssimg.transform.localPosition = new Vector3(vv.x, yy, vv.z);



        float shadoww = shadow.GetAtlasSprite().width;
        float shadowh = shadow.GetAtlasSprite().height;
        // Shadow scale is the body width over the shadow width, capped at 1.5: widths 120 and 80
        // give 1.5, and 60 and 80 give 0.75.
        float dis = ssimg.GetAtlasSprite().width / shadoww;
        if (dis>1.5f)
        {
            dis = 1.5f;
        }
        float shax = 6;
        float shay = 0;
        if(id==1)
        {
            shay = -ssimg.GetAtlasSprite().height / 2 + shadowh * dis / 2 -30;
            shadow.transform.localPosition = new Vector3(shax, shay, 0);
        }
        else
        {
            // Drops the shadow by the body's raise and half its height, then lifts it by half the
            // scaled shadow height: height 142, shadow height 20 and scale 1.5 give -20 - 71 + 15
            // = -76.
            shay = -(ssimg.GetAtlasSprite().height - 62) / 4 - ssimg.GetAtlasSprite().height / 2 + shadowh * dis / 2;
            shadow.transform.localPosition = new Vector3(shax, shay, 0);
        }

        shadow.transform.localScale = new Vector3(dis, dis,dis);
    }

    public void movelogic()
    {
        // Moves 6 units left per call; a dead monster stops walking while its fly-off plays.
        if (!isdie)
        {
            Vector3 pos = transform.localPosition;
            transform.localPosition = new Vector3(pos.x - 6, pos.y, pos.z);
        }
    }

    public void startRun()
    {
        Vector3 vv = ssimg.transform.localPosition;
        // Starts a bob of 15 units every 0.2 s on the body sprite, repeating back and forth.
        TweenPosition tp = TweenPosition.Begin(ssimg.gameObject, 0.2f, new Vector3(vv.x, vv.y + 15, 0));
        tp.style = UITweener.Style.PingPong;
    }
    /// <summary>
    /// 死亡 不显示效果
    /// </summary>
    public void dieSkip()
    {
        // isdie makes death run once, so removal and gold are not counted twice.
        if (isdie)
        {
            return;
        }
        isdie = true;
        int monmaxvalue = LocalDataPrefs.gameData.getMonsterMaxValue();
        // The saved highest id is raised here without any unlock page.
        if (id > monmaxvalue)
        {
            LocalDataPrefs.gameData.setMonsterMaxValue(id);
        }
        Destroy(gameObject);
        newbattle.removeMonster();
        newbattle.addMonsterGold(getglod());
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void die()
    {
        if (isdie)
        {
            return;
        }
        isdie = true;
        GameObject imgobj = ssimg.gameObject;
        imgobj.transform.localEulerAngles=new Vector3(0, 0, 359);
        TweenPosition tppp = TweenPosition.Begin(imgobj, 0.5f, new Vector3(550, 180));
        TweenRotation tr = TweenRotation.Begin(imgobj, 0.1f, Quaternion.Euler(0, 0, 0));
        tr.style = UITweener.Style.Loop;
        // Pausing at once for a new id keeps the battle still while the body flies off.
        if (id > LocalDataPrefs.gameData.getMonsterMaxValue())
        {
            newbattle.setPause(true);
        }
        tppp.SetOnFinished(() =>
        {
            // Destroy takes effect at the end of the frame, so id and ssimg can still be read in
            // the rest of this callback.
            Destroy(tr);
            Destroy(tppp);
            Destroy(gameObject);
            int monmaxvalue = LocalDataPrefs.gameData.getMonsterMaxValue();
            // A new highest id is saved, the unlock page opens and the battle resumes when the
            // page closes; a variant killed here is stored at the same time.
            if (id > monmaxvalue)
            {
                LocalDataPrefs.gameData.setMonsterMaxValue(id);
                newbattle.setPause(true);
                PageUnlockTip pageun = PageManage.startPage(Prefabs.PageUnlockTip) as PageUnlockTip;
                pageun.setMonster(id, spuerid);
                pageun.setBack(() =>
                {
                    newbattle.setPause(false);
                });
                if (spuerid > 0)
                {
                    LocalDataPrefs.gameData.addsupermonster(ssimg.spriteName);
                }
            }
            else
            {
                // For an id already seen, a variant still gets its unlock page the first time,
                // keyed by monster<id>_<spuerid>, which matches the sprite name set in setImage.
                if(spuerid>0)
                {
                    string sp = "monster"+id+"_"+spuerid;
                    bool isin = LocalDataPrefs.gameData.isSuperMonster(sp);
                    if (!isin)
                    {
                        newbattle.setPause(true);
                        PageUnlockTip pageun = PageManage.startPage(Prefabs.PageUnlockTip) as PageUnlockTip;
                        pageun.setMonster(id, spuerid);
                        pageun.setBack(() =>
                        {
                            newbattle.setPause(false);
                        });
                        LocalDataPrefs.gameData.addsupermonster(ssimg.spriteName);
                    }
                }
            }
        }
        );

        // Removal and gold happen at once, before the fly-off ends.
        newbattle.removeMonster();
        newbattle.addMonsterGold(getglod());
    }

    /// <summary>
    /// 获得金币数
    /// </summary>
    /// <returns></returns>
    public int getglod()
    {
        int glod = 3;
        // Gold is 3 * 2^id / 6 with integer division: id 0 gives 0, id 1 gives 1, id 3 gives 4 and
        // id 5 gives 16.
        for (int i = 0; i < id; i++)
        {
            glod =glod* 2;
        }
        return glod / 6;
    }

    public void hit(int att)
    {
        hp -= att;
        // A lethal hit flashes and dies without knockback; any other hit counts in hitcount and
        // pushes the monster back.
        if (hp <= 0)
        {
            ssimg.SetWhite();
            StartCoroutine(endHitFlash());
            hp = 0;
            die();
        }
        else
        {
            hitcount++;
            ssimg.SetWhite();
            StartCoroutine(endHitFlash());
            starthitani();
        }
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
    /// <summary>
    /// 受击动画 
    /// </summary>
    private void starthitani()
    {
        Vector3 v = transform.localPosition;

        // Knocks the monster 20 units right, then tweens it back over 0.05 s and snaps it to its
        // old place on finish.
        transform.localPosition = new Vector3(v.x + 20, v.y, v.z);
        TweenPosition tp = TweenPosition.Begin(gameObject,0.05f,v);
        tp.style = UITweener.Style.PingPongOne;
        tp.SetOnFinished(() =>
        {
            transform.localPosition = new Vector3(v.x, v.y, v.z);
        }
            );

    }
    /// <summary>
    /// 设置hp
    /// </summary>
    /// <param name="hp"></param>
    public void setHP(int hp)
    {
        this.hp = hp;
    }

    IEnumerator endHitFlash()
    {
        yield return new WaitForSeconds(0.05f);
        ssimg.SetNormal();
    }

    public void hpani(int value)
    {
        // Bumps 50 units right with y reset to 0 over 0.1 s, then snaps back to localx.
        TweenPosition tw = TweenPosition.Begin(gameObject, 0.1f, new Vector3(transform.localPosition.x + 50, 0,0));
        tw.SetOnFinished(() =>
        {
            transform.localPosition = new Vector3(localx,0,0);
            tw.RemoveOnFinished();
        });
    }

    int getAttack()
    {
        return 0;
    }

    public void Attack(Hero h)
    {
        attHero = h;
    }

    private void backlogic()
    {
        // Eases back to localx, y 0, over 0.05 s.
        TweenPosition tw1 = TweenPosition.Begin(gameObject, 0.05f, new Vector3(localx, 0, 0));
        tw1.method = UITweener.Method.ExpoIn;
        tw1.SetOnFinished(() =>
        {
            tw1.RemoveOnFinished();
        });
    }

    public void AttackAni()
    {
        float posx = gameObject.transform.localPosition.x;
        // Lunges 30 units left and down to y -5; on arrival the hero is hit, the monster snaps to
        // its start x and backlogic eases it to localx.
        TweenPosition tw2 = TweenPosition.Begin(gameObject, 0.2f, new Vector3(posx - 30, -5, 0));
        tw2.method = UITweener.Method.ExpoIn;
        tw2.SetOnFinished(() =>
        {
            tw2.RemoveOnFinished();
            attHero.hit(getAttack());
            gameObject.transform.localPosition = new Vector3(posx, 0, 0);
            backlogic();
        }
            );
    }
}
