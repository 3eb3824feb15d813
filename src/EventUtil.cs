/*
 * A single lazily created hub carries two parameterless notifications, gold changes and backpack
 * slot count changes: listeners subscribe to the events, and callers invoke the matching refresh
 * method to notify them.
 */
using UnityEngine;

public class EventUtil 
{
    private static EventUtil instance;
    public delegate void ChangGold();
    public event ChangGold ChangeGoldEvent;

    public delegate void BackItem();
    public event BackItem ChangeBackItemEvent;


    public static EventUtil Instance 
    {
        get 
        { 
            if (instance == null) 
            { 
                instance = new EventUtil(); 
            } 
                return instance; 
        } 
    }


    //刷新金钱事件
    public void RefreGoldEvent() 
    {
        // With no subscribers the event is null, and raising it would throw.
        if (ChangeGoldEvent != null) 
        {
            ChangeGoldEvent();
        }
    }
    //刷新背包格子数量
    public void RefreBackItem() 
    {
        if (ChangeBackItemEvent != null) 
        {
            ChangeBackItemEvent();
        }
    }
}
