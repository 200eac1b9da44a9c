/*
 * A list entry for a stone: clicking it asks the stone screen to open its detail panel for
 * stoneCtrl, and drags are handed on to the list base class.
 */
using UnityEngine;

public class GameUI_Ctrl_GameStone_Item : DynamicListItemBase {
	
	// Use this for initialization
    private new void Start()
    {
        base.Start();
	}
	
	// Update is called once per frame
	 private new void Update () 
     {
        
	}

	public UITexture iconTex;
	public UILabel levelLabel;
	public UILabel levelName;
	public GameStoneCtrl stoneCtrl;
	public void ClickedObj(GameObject obj)
    {
        GameUI_GameStone.instance.ShowDetailPanel(stoneCtrl);
    }

	void OnDrag(Vector2 delta)
    {
        // Forwards the drag delta so the base class still handles drags that start on this entry.
        base.OnDrag(delta);
    }


}
