/*
 * Scrolls three pairs of background strips (he, shan, cao) left at different rates and cycles the
 * lu sprite through three frames, one step for each call to logicPostion. The caller must make
 * that call every tick because Update is empty. Each pair is two strips bgw wide, and a strip that
 * passes -bgw moves to the right end of its partner, so the pair tiles without end. startBattle
 * slides shu1 and shu2 apart, hides them and restores their positions, and initshu shows them
 * again.
 */
using UnityEngine;

public class SceneLogic : MonoBehaviour
{

    /// <summary>
    /// Width of one strip; the strips overlap by one unit at each seam.
    /// </summary>
    private int bgw = 900;

    //三个背景图片
    private UISprite he1, he2;
    private UISprite shan1, shan2;
    private UISprite cao1, cao2;
    private UISprite shu1, shu2;
    private UISprite lu;

    //主相机的速度
    private float speed = 4;
    /// <summary>
    /// count is the number of logicPostion calls; imgindex is the current lu frame, from 0 to 2.
    /// </summary>
    private int count, imgindex;
    private float shanspeed, caospeed, hespeed;
    // Use this for initialization
    void Awake()
    {


        he1 = transform.Find("he/he1").GetComponent<UISprite>();
        he2 = transform.Find("he/he2").GetComponent<UISprite>();
        shan1 = transform.Find("shan/shan1").GetComponent<UISprite>();
        shan2 = transform.Find("shan/shan2").GetComponent<UISprite>();
        cao1 = transform.Find("cao/cao1").GetComponent<UISprite>();
        cao2 = transform.Find("cao/cao2").GetComponent<UISprite>();
        shu1 = transform.Find("shu/shu1").GetComponent<UISprite>();
        shu2 = transform.Find("shu/shu2").GetComponent<UISprite>();
        lu = transform.Find("lu").GetComponent<UISprite>();

    }

    void Start()
    {
        // The second strips start at x bgw - 1 (899), overlapping the first strip's width by one
        // unit.
        he2.transform.localPosition = new Vector3(bgw - 1, he2.transform.localPosition.y, 1);
        shan2.transform.localPosition = new Vector3(bgw - 1, shan2.transform.localPosition.y, 1);
        cao2.transform.localPosition = new Vector3(bgw - 1, cao2.transform.localPosition.y, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 赏金猎人的背景移动
    /// </summary>
	public void logicPostion()
    {
        // With speed 4, shan moves 0.8, cao 4 and he 8 units per call, giving the layers depth.
        shanspeed = speed / 5f;
        caospeed = speed;
        hespeed = speed * 2;
        logicshan();
        logiche();
        logiccao();

        count++;
        // lu steps every GameMain.FPS / 8 calls with integer division, e.g. every 7 calls at 60
        // FPS, cycling scenelu1, scenelu2 and scenelu3.
        if (count % (GameMain.FPS / 8) == 0)
        {
            imgindex++;
            if (imgindex > 2)
            {
                imgindex = 0;
            }
            lu.spriteName = "scenelu" + (imgindex + 1);
        }

    }
    /// <summary>
    /// 赏金猎人的背景移动（水平天）
    /// </summary>
    private void logicshan()
    {
        float x1 = shan1.transform.localPosition.x - shanspeed;
        shan1.transform.localPosition = new Vector3(x1, shan1.transform.localPosition.y, shan1.transform.localPosition.z);

        float x2 = shan2.transform.localPosition.x - shanspeed;
        shan2.transform.localPosition = new Vector3(x2, shan2.transform.localPosition.y, shan2.transform.localPosition.z);

        // A strip past -900 jumps to its partner's x plus 899: shan1 at -900.8, with shan2 at
        // -0.8, moves to 898.2.
        if (Mathf.Abs(x1) / bgw > 1 && x1 < 0)
        {
            shan1.transform.localPosition = new Vector3(x2 + bgw - 1, shan1.transform.localPosition.y, shan1.transform.localPosition.z);
        }
        if (Mathf.Abs(x2) / bgw > 1 && x2 < 0)
        {
            shan2.transform.localPosition = new Vector3(x1 + bgw - 1, shan2.transform.localPosition.y, shan2.transform.localPosition.z);
        }
    }
    /// <summary>
    /// 赏金猎人的背景移动（水平云）
    /// </summary>
    private void logiche()
    {
        float x1 = he1.transform.localPosition.x - hespeed;
        he1.transform.localPosition = new Vector3(x1, he1.transform.localPosition.y, he1.transform.localPosition.z);

        float x2 = he2.transform.localPosition.x - hespeed;
        he2.transform.localPosition = new Vector3(x2, he2.transform.localPosition.y, he2.transform.localPosition.z);

        // Same wrap as logicshan, at the faster he rate.
        if (Mathf.Abs(x1) / bgw > 1 && x1 < 0)
        {
            he1.transform.localPosition = new Vector3(x2 + bgw - 1, he1.transform.localPosition.y, he1.transform.localPosition.z);
        }
        if (Mathf.Abs(x2) / bgw > 1 && x2 < 0)
        {
            he2.transform.localPosition = new Vector3(x1 + bgw - 1, he2.transform.localPosition.y, he2.transform.localPosition.z);
        }
    }
    /// <summary>
    /// 赏金猎人的背景移动（水平草）
    /// </summary>
    private void logiccao()
    {
        float x1 = cao1.transform.localPosition.x - caospeed;
        cao1.transform.localPosition = new Vector3(x1, cao1.transform.localPosition.y, cao1.transform.localPosition.z);

        float x2 = cao2.transform.localPosition.x - caospeed;
        cao2.transform.localPosition = new Vector3(x2, cao2.transform.localPosition.y, cao2.transform.localPosition.z);

        // Same wrap as logicshan, at the cao rate.
        if (Mathf.Abs(x1) / bgw > 1 && x1 < 0)
        {
            cao1.transform.localPosition = new Vector3(x2 + bgw - 1, cao1.transform.localPosition.y, cao1.transform.localPosition.z);
        }
        if (Mathf.Abs(x2) / bgw > 1 && x2 < 0)
        {
            cao2.transform.localPosition = new Vector3(x1 + bgw - 1, cao2.transform.localPosition.y, cao2.transform.localPosition.z);
        }
    }
    /// <summary>
    /// 开始战斗室灭门
    /// </summary>
    /// <param name="call"></param>
    public void startBattle(PageCallBack call)
    {
        Vector3 pos1 = shu1.transform.localPosition;
        Vector3 pos2 = shu2.transform.localPosition;
        // Splits shu1 left and shu2 right by 200 units each over 1 s.
        TweenPosition tw1 = TweenPosition.Begin(shu1.gameObject, 1f, new Vector3(pos1.x - 200, pos1.y, pos1.z));
        TweenPosition tw2 = TweenPosition.Begin(shu2.gameObject, 1f, new Vector3(pos2.x + 200, pos2.y, pos2.z));
        // Only tw2's finish is hooked because both tweens last the same time. call is invoked
        // without a null check, so it must be set. The positions are restored so initshu shows the
        // strips closed again.
        tw2.SetOnFinished(() =>
        {
            shu1.gameObject.SetActive(false);
            shu2.gameObject.SetActive(false);
            shu1.transform.localPosition = new Vector3(pos1.x, pos1.y, pos1.z);
            shu2.transform.localPosition = new Vector3(pos2.x, pos2.y, pos2.z);
            call();
        }
        );

    }

    public void initshu()
    {
        // Shows the strips at the positions startBattle restored.
        shu1.gameObject.SetActive(true);
        shu2.gameObject.SetActive(true);
    }
}
