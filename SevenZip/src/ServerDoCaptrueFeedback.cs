/*
 * Result of one capture: the drop it produced and the pet's tiredness afterwards.
 */
using UnityEngine;

public class ServerDoCaptrueFeedback {

    //猎捕掉落
    public DropCtrl dropBean;
    //猎捕结束后宠物倦怠
    public int tired;
}
