/*
 * Page offering a restart, a skill upgrade or a return to the main menu. Awake caches the buttons
 * and starts the entry animation on the page node; Start plays the game music, adds a PageGold
 * child and hooks up the buttons.
 */
using UnityEngine;
using Spine.Unity;

public class PageRestart:PageBase {
    public MainGame maingame;
    public GameObject page;
    private PageGold goldpage;
    private UIButton btnrestart;
    private UIButton btnupgrade;
    private UIButton btnback;
	private  void Awake () {
        page = transform.Find("page").gameObject;
        btnrestart = transform.Find("page/btnrestart").GetComponent<UIButton>();
        btnupgrade = transform.Find("page/btnUpgrade").GetComponent<UIButton>();
        btnback = transform.Find("page/btnBack").GetComponent<UIButton>();
     
        startAni(page);
    }

    void Start()
    {

         MusicPlayer.getInstance().playerGameing();
        goldpage=NGUITools.AddChild(gameObject,Prefabs.getPreObj(Prefabs.PageGold)).GetComponent<PageGold>();


        UIEventListener.Get(btnrestart.gameObject).onClick += delegate(GameObject obj) {
            SoundPlayer.getInstance().playBtnSound();
            // The game restarts right away, and the exit animation plays after it.
            maingame.reStart();
            endAni(page);
            
        };

        UIEventListener.Get(btnupgrade.gameObject).onClick += delegate(GameObject obj) {

            SoundPlayer.getInstance().playBtnSound();
            // Opens the skill page without closing this one.
            PageManage.startPage(Prefabs.PageSkill);
           
        };

        UIEventListener.Get(btnback.gameObject).onClick += delegate(GameObject obj) {
            SoundPlayer.getInstance().playBtnSound();
            endAni(page, delegate()
            {
                // PageMain opens only after the exit animation ends, and it receives the same
                // MainGame instance.
                PageMain page = PageManage.startPage(Prefabs.PageMain) as PageMain;
                page.setMainGame(maingame);
                
            });
        };
    }



    private void Update () {
	
	}



}
