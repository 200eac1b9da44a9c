/*
 * One tower reward row. Its three drop arrays are index-aligned and filled together by the list
 * manager.
 */
using UnityEngine;

public class GameUI_Ctrl_TowerChengjiuItem : DynamicListItemBase 
{
    public GameObject[] dropObjs;
    public UITexture[] dropIconTexs;
    public UILabel[] nameLabels;

    //组名
    public UILabel nameLabel;
    void Start()
    {
        base.Start();
    }

    private void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
    }
}
