/*
 * Row in the skill list that shows one skill's name, description, icon, level and upgrade price,
 * and buys the next level. setSkillInfo reads the level from LocalDataPrefs.gameData and feeds
 * setGoldView, which chooses between the locked view, the level view and the max-level button. The
 * upgrade button checks gold, asks for confirmation, then deducts gold through pagegold, raises
 * the level and refreshes the row. The first level plays a Spine clip followed by a sprite flash;
 * later levels play only the flash, which Update advances frame by frame.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour {

    private UIButton btnlvup;
    private UIButton btnmaxlv;
    private UILabel labname;
    private UILabel labinfo;
    private UISprite skilimg;
    private UISprite skillsuo;
    private UILabel labgoldnum;

    /// <summary>
    /// Base price for each skill id; the seven entries cover ids 0 to 6.
    /// </summary>
    private AntiCrackNum[] skillgolds = new AntiCrackNum[]{
        new AntiCrackNum(1000),
       new AntiCrackNum(1000),
        new AntiCrackNum(1000),
        new AntiCrackNum(1000),
        new AntiCrackNum(5000),
        new AntiCrackNum(1000),
        new AntiCrackNum(5000),
    };
    private int upgoldnum;
    private GameObject labskillobj;
    private UILabel labskilllv;
    private UILabel labskillmaxlv;
    private UILabel lablv0;

    private int skillid;
    private int lv;
    private string skillname;

   public PageGold pagegold;
    private void Awake()
    {
        btnlvup = transform.Find("page1/btnuplv").GetComponent<UIButton>();
        btnmaxlv = transform.Find("page1/btnmaxlv").GetComponent<UIButton>();
        lablv0 = transform.Find("page1/lablv0").GetComponent<UILabel>();

        labskillobj = transform.Find("page1/curlablv").gameObject;
        labskilllv = transform.Find("page1/curlablv/labcurlv").GetComponent<UILabel>();
        labskillmaxlv = transform.Find("page1/curlablv/labmaxlv").GetComponent<UILabel>();

        labgoldnum = transform.Find("page1/btnuplv/labgold").GetComponent<UILabel>();
        labname = transform.Find("page1/skillname").GetComponent<UILabel>();
        labinfo = transform.Find("page1/skillinfo").GetComponent<UILabel>();
        skilimg = transform.Find("page1/skilimg").GetComponent<UISprite>();
        skillsuo = transform.Find("page1/skillsuo").GetComponent<UISprite>();
        skillfinishani=transform.Find("page1/skillfinishani").GetComponent<UISprite>();
        spineani=transform.Find("page1/spineani").GetComponent<Spine.Unity.SkeletonAnimation>();
        page=transform.Find("page1").gameObject;
    }
    void Start () {


        UIEventListener.Get(btnlvup.gameObject).onClick += delegate(GameObject obj)
        {
            SoundPlayer.getInstance().playBtnSound();
            int basegold = skillgolds[skillid].getValue();

            // The price grows linearly with level, base × (lv + 1): a base of 1000 at level 2
            // costs 3000, and a base of 5000 at level 0 costs 5000.
            int gold = basegold + basegold * lv;
            if (LocalDataPrefs.gameData.getGold() < gold)
            {
                GameTipManage.ShowTips(Lan.common[0][0]);
                return;
            }

            
            // Message row 0 is used for the first purchase and row 1 for later levels, with s%
            // replaced by the skill name. The price is recomputed from the current skillid and lv
            // when the player confirms.
            PageManage.showMessage(Lan.PageSkill[lv>0?1:0].Replace("s%", skillname),delegate(){
                SoundPlayer.getInstance().playbuy();
                basegold = skillgolds[skillid].getValue();
               
                gold = basegold + basegold * lv;

                AntiCrackNum num=new AntiCrackNum(gold);
                pagegold.setnumanisub(num);
                // setSkillInfo rereads the new level, so the labels, price and buttons match it.
                int newlv = LocalDataPrefs.gameData.addSkillLv(skillid);
                    
                setSkillInfo(skillid);
                if(newlv==1){
                    startSpineAni();
                }else{
                       startlvani();
                }
            });
           
        };

        islevelup = false;
        skillfinishani.gameObject.SetActive(false);
        spineani.gameObject.SetActive(false);
    }
   
    void Update()
    {

        levelupani();

    }

    public void setGoldView(int curvlue, int maxvalue)
    {
        // Level 0 shows the locked look and the level-zero label only; the upgrade and max buttons
        // keep whatever active state they had.
        if (curvlue == 0)
        {
            lablv0.gameObject.SetActive(true);
            labskillobj.gameObject.SetActive(false);
          
            skillsuo.gameObject.SetActive(true);
            lablv0.text = "sg0/sg" + maxvalue;
        }
        else
        {
            
            skillsuo.gameObject.SetActive(false);
            lablv0.gameObject.SetActive(false);
            labskillobj.gameObject.SetActive(true);
            labskillmaxlv.text = "/sg" + maxvalue;
            labskilllv.text = "g" + curvlue;
           
           
            // At or above the maximum, the max-level button replaces the upgrade button.
            if (curvlue >= maxvalue)
            {
                btnmaxlv.gameObject.SetActive(true);
                btnlvup.gameObject.SetActive(false);
            }
            else
            {
                btnmaxlv.gameObject.SetActive(false);
                btnlvup.gameObject.SetActive(true);
            }

        }
        int basegold = skillgolds[skillid].getValue();

        // The label always shows the price of the next level, using the same formula as the
        // purchase.
        int gold = basegold + basegold * curvlue;
        labgoldnum.text = gold.ToString();
    }

    public void setSkillInfo(int skillid)
    {
     
        lv = LocalDataPrefs.gameData.skilllvs[skillid].getValue();
        this.skillid = skillid;
        string name = Lan.SkillInfo[skillid][0];
        this.skillname = name;
        string info = string.Empty;
        if(lv>0){
           info = Lan.SkillInfo[skillid][2];
        }else{
          info = Lan.SkillInfo[skillid][1];
        }
        if(skillid<5){
            int value=0;
            if(lv>0){
                value=Statics.SkillSkipCount.getValue()- (lv-1)*Statics.SkillSubCount.getValue();
            }else{
                value=Statics.SkillSkipCount.getValue();
            }
        }
        labname.text = name;
        labinfo.text = info;
        skilimg.spriteName = "skill" + (skillid + 1);
        skilimg.width = skilimg.GetAtlasSprite().width;
        skilimg.height = skilimg.GetAtlasSprite().height;

      
        // The maximum level is 2 for skill 6, 1 for skill 4 and 5 for every other id.
        if (skillid == 6)
        {
            setGoldView(lv, 2);
        }
        else if (skillid == 4)
        {
            setGoldView(lv, 1);
        }
        else
        {
            setGoldView(lv,5);
        }

    }

  

    void setgold(int gold)
    {
        upgoldnum = gold;
        labgoldnum.text = gold.ToString();
    }

    public void startani(int index){
        // The row unfolds vertically over 0.2 s; index staggers the rows by 0.05 s each, so index
        // 4 starts after 0.2 s.
        page.transform.localScale = new Vector3(1, 0, 1);
        TweenScale tween=TweenScale.Begin(page.gameObject,0.2f,new Vector3(1,1,1));
        tween.method= UITweener.Method.BackOut;
        tween.delay = index * 0.05f;
    }


    public UISprite skillfinishani;
    public Spine.Unity.SkeletonAnimation spineani;
    GameObject page;
    int num=0;
    int imgindex = 0;
    int count = 3;
    bool islevelup=false;
    /// <summary>
    /// Runs on every Update while islevelup is set. Every third call, the sprite steps from Flash2
    /// up to Flash10 and is sized to its atlas entry, giving nine steps. At Flash10 the sprite
    /// hides itself and the index resets to 1.
    /// </summary>
    void levelupani(){
        if (islevelup)
        {
            num++;
            if (num % count == 0)
            {
                imgindex++;
                skillfinishani.spriteName = "Flash" + imgindex;
                skillfinishani.width = skillfinishani.GetAtlasSprite().width;
                skillfinishani.height= skillfinishani.GetAtlasSprite().height;
                if (imgindex >= 10)
                {
                    islevelup = false;
                    imgindex = 1;
                    skillfinishani.gameObject.SetActive(false);
                }
            }
        }
    }

    void startlvani()
    {
        skillfinishani.gameObject.SetActive(true);
        islevelup = true;
        // Starting at 1 makes Flash2 the first frame shown.
        imgindex = 1;
        SoundPlayer.getInstance().playSkillLvUp();
    }

    void startSpineAni(){
        spineani.gameObject.SetActive(true);
        Spine.TrackEntry entry = spineani.AnimationState.SetAnimation(0, "animation", false);
        // When this play of the Spine clip ends, it is hidden and the flash sequence starts.
        entry.Complete += delegate(Spine.TrackEntry trackEntry) {
            spineani.gameObject.SetActive(false);
            startlvani();
        };

    }

   

          
    
}
