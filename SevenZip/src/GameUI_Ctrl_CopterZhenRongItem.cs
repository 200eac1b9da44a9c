/*
 * One pet card on the lineup screen. It holds the card's labels and markers and follows the
 * pointer while dragged. On release it hands its transform and originalIndex to
 * GameUI_Ctrl_CopterZhenRongManager.Ins, which decides where the card lands. ifCanDrag gates
 * dragging, and originalIndex and nowIndex are the slot numbers the manager reads and writes.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_CopterZhenRongItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel attackLabel;
    public UILabel defLabel;
    public UILabel hpLabel;
    public UISprite qualitySprite;
    public UITexture iconTex;
    public GameObject tagObj;
    public GameObject qiPaoObj;

    public bool ifCanDrag;
    public bool ifOpen;

    /// <summary>
    /// The slot this card was set up for; the manager uses 0 to 5 for lineup slots and 6 and up for
    /// fight slots.
    /// </summary>
    public int originalIndex;
    /// <summary>
    /// The slot the card sits in now; it equals originalIndex until the manager moves the card.
    /// </summary>
    public int nowIndex;

    private bool mIsDragging;

    private Transform mTrans;
    private Vector3 trScreenPosition;
    /// <summary>
    /// World-space gap between the card and the pointer at press time, added back while dragging so
    /// the card keeps its grip point.
    /// </summary>
    private Vector3 offset;
    void Start()
    {
        mTrans = this.transform;
    }

    public void Release()
    {
        qualitySprite = null;
        tagObj = null;
        qiPaoObj = null;
    }

    // Update is called once per frame
    void Update()
    {
        // While dragging, the pointer's screen point is turned into a world point through the UI
        // camera, and the press offset is added; z is kept from the previous screen position.
        if (mIsDragging)
        {
            trScreenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, trScreenPosition.z);
            mTrans.position = offset + GameUI_MainManager.uiManager.uiCamera.ScreenToWorldPoint(trScreenPosition);
        }

    }

    void OnPress(bool isPressed)
    {
        if (enabled && ifCanDrag)
        {
            // Both press and release clear dragging and recompute the offset; a release also calls
            // Drop.
            mIsDragging = false;
            trScreenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, trScreenPosition.z);
            offset = mTrans.position - GameUI_MainManager.uiManager.uiCamera.ScreenToWorldPoint(trScreenPosition);

            if (!isPressed)
            {
                Drop();
            }

        }
    }

    void OnDrag(Vector2 delta)
    {
        // Dragging starts on the first drag event after a press, and only when currentTouchID is
        // greater than -2.
        if (enabled && UICamera.currentTouchID > -2 && ifCanDrag && !mIsDragging)
        {
            mIsDragging = true;
        }
    }

    private void Drop()
    {
        GameUI_Ctrl_CopterZhenRongManager.Ins.MoveToDestinationNew(mTrans, originalIndex);
    }

    /// <summary>
    /// 获取该对象的所有控件
    /// </summary>
    public void Test()
    {
        // Label fields are found by child name: LabelAttack, LabelDef and LabelHp fill their
        // fields, and every other label overwrites nameLabel, so the last such label wins.
        UILabel[] uiLabels = this.GetComponentsInChildren<UILabel>();
        foreach (UILabel tempLabel in uiLabels)
        {
            if (tempLabel.name.Equals("LabelAttack"))
            {
                attackLabel = tempLabel;
            }
            else if (tempLabel.name.Equals("LabelDef"))
            {
                defLabel = tempLabel;
            }
            else if (tempLabel.name.Equals("LabelHp"))
            {
                hpLabel = tempLabel;
            }
            else
            {
                nameLabel = tempLabel;
            }
        }


        UISprite[] uiSprites = this.GetComponentsInChildren<UISprite>();
        foreach (UISprite tempSprite in uiSprites)
        {
            // The first sprite with exactly this name becomes qualitySprite.
            if (tempSprite.name.Equals("Sprite (Quality_4)"))
            {
                qualitySprite = tempSprite;
                break;
            }
        }

        UITexture[] uiTextures = this.GetComponentsInChildren<UITexture>();
        foreach (UITexture tempTexture in uiTextures)
        {
            if (tempTexture.name.Equals("PetIcon"))
            {
                iconTex = tempTexture;
                break;
            }
        }

        // Only direct children are checked for QiPao and MyTextureTag, whereas the component
        // searches above also reach deeper children.
        foreach (Transform trans in transform)
        {
            if (trans.name.Equals("QiPao"))
            {
                qiPaoObj = trans.gameObject;
            }
            else if (trans.name.Equals("MyTextureTag"))
            {
                tagObj = trans.gameObject;
            }
        }



    }
}
