/*
 * Keeps a reminder marker registered with GameUI_MainManager. On its first Start it subscribes
 * CheckStateCallBack to the one uiManager reminder event that matches its type. It then records
 * itself in the shared remindFunc table, using the current state from GetRemindState. Later event
 * calls add the same entry when the callback's arguments match this marker's settings. An entry
 * already in remindFunc is never overwritten here, so these methods only ever create entries.
 */
using UnityEngine;

public class GameUI_Ctrl_Remind : MonoBehaviour {
    public RemindType type;//0 活动 1 组队 2 奖励 3副本 4其他
    public RemindCtrlType ctrlType;//要控制的类型
    /// <summary>
    /// Guards Start so that subscribing and registering happen only once per component. Because the
    /// field is public and serialized, setting it to false in the inspector skips both steps.
    /// </summary>
    public bool first = true;
    public GameObject remind;

	void Start () {
        if (first == false) return;

        first = false;

        // A type value with no case below subscribes to no event, but it is still registered
        // afterwards.
        switch (type)
        {
            case RemindType.Activity:
                GameUI_MainManager.uiManager.activityRemindCheckCallBack += CheckStateCallBack;
                break;
            case RemindType.Team:
                GameUI_MainManager.uiManager.teamRemindCheckCallBack += CheckStateCallBack;
                break;
            case RemindType.Award:
                GameUI_MainManager.uiManager.awardRemindCheckCallBack += CheckStateCallBack;
                break;
            case RemindType.FuBen:
                GameUI_MainManager.uiManager.fuBenRemindCheckCallBack += CheckStateCallBack;
                break;
            case RemindType.Other:
                GameUI_MainManager.uiManager.otherRemindCheckCallBack += CheckStateCallBack;
                break;
            case RemindType.Mall:
                GameUI_MainManager.uiManager.mallRemindCheckCallBack += CheckStateCallBack;
                break;
            case RemindType.PetEducate:
                GameUI_MainManager.uiManager.petEducateRemindCheckCallBack += CheckStateCallBack;//英雄的培养
                break;
        }
        if (GameUI_MainManager.remindFunc.ContainsKey(this) == false)
        {
            if (GameUI_MainManager.GetRemindState(type, ctrlType) == true)
            {
                GameUI_MainManager.remindFunc.Add(this, true);
            }
            else 
            {
                GameUI_MainManager.remindFunc.Add(this, false);
            }
        }
    }

    private void CheckStateCallBack(RemindType _type, RemindCtrlType _ctrlType) 
    {
        // A Self marker whose type matches the event registers here and stops. A Self marker with
        // a different type falls through to the control type check below. The state lookup uses
        // this marker's own fields, not the event's arguments.
        if (ctrlType == RemindCtrlType.Self && _type == type)
        {
            if (GameUI_MainManager.remindFunc.ContainsKey(this) == false)
            {
                if (GameUI_MainManager.GetRemindState(type, ctrlType) == true)
                {
                    GameUI_MainManager.remindFunc.Add(this, true);
                }
                else
                {
                    GameUI_MainManager.remindFunc.Add(this, false);
                }
            }
            return;
        }
        // Any other marker registers when the event's control type equals its own, whatever the
        // event type is.
        if (_ctrlType == ctrlType)
        {
            if (GameUI_MainManager.remindFunc.ContainsKey(this) == false)
            {
                if (GameUI_MainManager.GetRemindState(type, ctrlType) == true)
                {
                    GameUI_MainManager.remindFunc.Add(this, true);
                }
                else
                {
                    GameUI_MainManager.remindFunc.Add(this, false);
                }
            }
        }
    }
}
