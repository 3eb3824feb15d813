/*
 * A loading overlay that starts hidden. open() resets its counters and sets the image bobbing up
 * and down while it paces left and right, flipped to face the way it moves. PageUpate adds a dot
 * to the label every ten calls and closes the page after GameMain.FPS*20 calls.
 */
using UnityEngine;

public class PageLoading : PageBase
{
    private UILabel labload;
    private UISprite img;
    private Vector3 pos;
    private float scalex = 0.8f;
    int num = 0;
    /// <summary>
    /// If PageUpate runs once per frame at GameMain.FPS, this closes the page after about 20
    /// seconds.
    /// </summary>
    int count = GameMain.FPS * 20;
    int labnum = 0;
    int labcount = 10;
    int labsum = 0;
    public override void PageAwake()
    {
        labload = transform.Find("lab").GetComponent<UILabel>();
        img = transform.Find("img").GetComponent<UISprite>();
    }

    public override void PageStart()
    {
        num = 0;
        labnum = 0;
        labsum = 0;
        gameObject.SetActive(false);
        // Saves the image's starting position so open() can put it back.
        pos = img.transform.localPosition;
    }

    public override void PageUpate()
    {
        num++;
        if(num > count)
        {
            close();
          
        }
        labnum++;
        if (labnum % labcount == 0)
        {
            labload.text = labload.text + ".";
            labsum++;
            // The ninth dot is cleared in the same call that adds it, so the label shows at most
            // eight dots.
            if(labsum > 8)
            {
                labsum = 0;
                labload.text = string.Empty;
            }
        }
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
    public void open()
    {
        img.transform.localPosition = pos;
        gameObject.SetActive(true);
        
        labload.text = string.Empty;
        TweenPositionY tpy = TweenPositionY.Begin(img.gameObject, 0.2f, new Vector3(0, 60, 0));
        tpy.style= UITweener.Style.PingPong;
        img.transform.localPosition = new Vector3(-60, 40, 0);
        moveRight();
        num = 0;
        labnum = 0;
        labsum = 0;
    }
  
    private void moveRight()
    {
        
        // A negative x scale mirrors the image while it moves right; moveLeft sets it back.
        img.transform.localScale = new Vector3(-scalex, scalex, scalex);
        TweenPositionX tpx = TweenPositionX.Begin(img.gameObject, 1, new Vector3(60, 0, 0));
        tpx.SetOnFinished(delegate ()
        {
            // Clears this handler before the next tween starts, so the left and right moves keep
            // taking turns.
            tpx.RemoveOnFinished();
            moveLeft();
        });
    }
    private void moveLeft()
    {


        img.transform.localScale = new Vector3(scalex, scalex, scalex);
        TweenPositionX tpx = TweenPositionX.Begin(img.gameObject, 1, new Vector3(-60, 0, 0));
        tpx.SetOnFinished(delegate ()
        {
            tpx.RemoveOnFinished();
            moveRight();
        });
    }

}
