/*
 * Makes a drop icon pressable: pressing shows a detail popup for its drop through
 * DropItemDetailManager, and releasing closes it. Each Init overload stores the drop, fetches the
 * BoxCollider if none is assigned, and enables it. The first two overloads use the GameUIDepth
 * layer, while the third takes a layer and a position.
 */
using UnityEngine;

public class GameUI_Ctrl_Icon : MonoBehaviour {

    public BoxCollider col;

    DropCtrl ctrl;

    LayerType layerType;//是否需要排除Layer类型*****

    public void Init(DropCtrl ctrl)
    {
        this.ctrl = ctrl;
        if (col == null)
        {
            col = GetComponent<BoxCollider>();
        }
        col.enabled = true;
        layerType = LayerType.GameUIDepth;
    }

    public void Init(string id,DropType type)
    {
        ctrl = new DropCtrl();
        ctrl.id = id;
        ctrl.type =(int) type;
        if (col == null)
        {
            col = GetComponent<BoxCollider>();
        }
        col.enabled = true;
        layerType = LayerType.GameUIDepth;
    
    }

    Vector3 myPos;
    public void Init(DropCtrl drop,Vector3 pos,LayerType layerType)
    {
        if (col == null)
        {
            col = GetComponent<BoxCollider>();
        }
        col.enabled = true;
        myPos = pos;
        this.layerType = layerType;
        ctrl = drop;
    }

    /// <summary>
    /// 关闭Icon点击功能
    /// </summary>
    public void CloseCollider()
    {
        if (col == null)
        {
            col = GetComponent<BoxCollider>();
        }
        col.enabled = false;
    }



	void OnPress(bool isDown)
    {
        if (isDown)
        {
            // Only the UI layer uses the position passed to Init; other layers compute it from
            // this transform on each press.
            if (layerType == LayerType.UI)
            {
                DropItemDetailManager.Ins.InitItem(ctrl, myPos, layerType);
            }
            else
            {
                myPos = SetPos(this.transform.position);
                DropItemDetailManager.Ins.InitItem(ctrl, myPos, layerType);
            }
            

        }
        else
        {
            DropItemDetailManager.Ins.CloseItem();
        }
    }


    private Vector3 SetPos(Vector3 pos)
    {
        // Offsets by 220 and 150, caps x at 135, and moves y down by 300 when it is above 380. For
        // example, (0, 300) becomes (220, 450), then (135, 150).
        pos += new Vector3(220, 150, 0);


        if (pos.x > 135)
        {
            pos.x = 135;
        }
        if (pos.y > 380)
        {
            pos.y -= 300;
        }
        return pos;
    }
}
