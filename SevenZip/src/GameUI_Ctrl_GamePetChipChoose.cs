/*
 * Shows the card chip list using at most seven tile objects, recycled as the list scrolls. Init
 * sorts chips by quality, resets the panel position and clip, destroys the old tiles and queues up
 * to seven petIds. Update builds one tile per frame from that queue and then shows the table. Once
 * the tiles are built and needChange is set, CheckPos moves a tile that left the view to the other
 * end and loads the next chip into it. pets keeps creation order, and list keeps screen order from
 * top to bottom.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_GamePetChipChoose : MonoBehaviour {

	public List<GameUI_Ctrl_PetChipBag> pets = new List<GameUI_Ctrl_PetChipBag>();
	public List<GameUI_Ctrl_PetChipBag> list = new List<GameUI_Ctrl_PetChipBag>();
	public List<string> ids=new List<string>();
	public GameUI_Detail_Pet xiangXi;
	public GameUI_Ctrl_PetChipBag nowChooseChip;//当前选中的ecard
	public GameObject triggerObj;
	public bool needChange;//是否需要偏移
	public bool openOver;
	
	public eCardNature nature;
	public List<GameCardChipCtrl> gamePetChipList;
	public UITable table;
	public UILabel emptyTag;
	public GameObject baseItem;
	public UITable tableItem;
	public bool NeedRef;
	public int refIndex;
	
	/// <summary>
	/// Clears and drops every tile in both lists and the chosen chip.
	/// </summary>
	public void Clear(){
		xiangXi=null;
		for (int i = 0; i < pets.Count; i++) {
			pets[i].Clear();
			pets[i]=null;
		}
		pets.Clear();
		for (int j = 0; j < list.Count; j++) {
			list[j].Clear();
			list[j]=null;
		}	
		list.Clear();
		if (nowChooseChip!=null) {
			nowChooseChip.Clear();
			nowChooseChip=null;
		}
		emptyTag=null;
	}
	
	public void ChangeNature(eCardNature _nature){
		nature=_nature;
		Init();
	}
	
	public void Init(){
  		gamePetChipList = GameCards.Instance.SortCardChipByQualityDown();
		if(gamePetChipList.Count==0){
			emptyTag.enabled=true;
		}else {
			emptyTag.enabled=false;
		}
		// needChange is on only with seven or more chips, which also ensures list has indices 0 to
		// 6 for CheckPos.
		if(gamePetChipList.Count>=7){
			needChange=true;
		}else{
			needChange=false;
		}
		int tmpCount=gamePetChipList.Count;
		// Resets the scroll state: local y becomes 17 and the clip offset y becomes 0.
		this.gameObject.transform.localPosition=new Vector3(transform.localPosition.x,17,0);
		Vector4 v=this.gameObject.GetComponent<UIPanel>().clipRange;
		v.y=0;
		this.gameObject.GetComponent<UIPanel>().clipRange=v;
		ids.Clear();
		AllClear();
		// Queues min(7, count) ids: 3 chips queue 3, and 20 chips queue 7.
		for (int i = 0; i < 7; i++) {
			if(i<=tmpCount-1){
				ids.Add(gamePetChipList[i].petId);
			}
		}
	}
	
	void Update(){
		// Re-inits one existing tile per frame, with refIndex counting up.
		if(NeedRef){
			if(pets.Count>refIndex){
				pets[refIndex].Init();
				refIndex++;
			}else{
				NeedRef=false;
			}
		}
		// Until ids is empty, one tile is made per frame. After that the table is shown and
		// repositioned once, and recycling starts only on later frames.
		if(ids.Count!=0){
			MakeOnePet();
		}else{
			if(!tableItem.gameObject.activeSelf){
				tableItem.gameObject.SetActive(true);
				tableItem.repositionNow=true;
			}else{ 
				if(needChange&&ids.Count==0){
					CheckPos();
				}
			}	
		}
	}
	
	/// <summary>
	/// index is the chip the tile shows and baseIndex is its creation slot, which the name uses.
	/// The last queued tile triggers a reposition.
	/// </summary>
	private void MakeOnePet(){
		GameObject go = (GameObject)Instantiate(baseItem);
		go.transform.parent = tableItem.gameObject.transform;
		go.transform.localPosition = Vector3.zero;
		GameUI_Ctrl_PetChipBag _ui=go.GetComponent<GameUI_Ctrl_PetChipBag>();
		_ui.index=pets.Count;
		_ui.baseIndex=pets.Count;
		go.name="ECard"+_ui.baseIndex;
		pets.Add(_ui);
		list.Add(_ui);
		_ui.petId=ids[0];
		ids.RemoveAt(0);
		_ui.Init();
		go.SetActive(true);
		if (ids.Count == 0) {
			tableItem.repositionNow=true;
		}
	}
	
	/// <summary>
	/// Rebuilds through Init and sets NeedRef so that Update re-inits tiles from index 0.
	/// </summary>
	public void Ref(){
		Init();
		NeedRef=true;
		refIndex=0;
	}
	
	/// <summary>
	/// Adds the y offsets of the top and bottom tiles from triggerObj. Past ±0.5, the tile at one
	/// end moves 1008 local units to the other end and its index shifts by 7. For example, a bottom
	/// tile showing chip 9 moves to the top and shows chip 2.
	/// </summary>
	public void CheckPos(){
		GameObject posUp=list[0].gameObject;
		GameObject posDown=list[6].gameObject;
		float distanceUp=posUp.transform.position.y-triggerObj.transform.position.y;
		float distanceDown=posDown.transform.position.y-triggerObj.transform.position.y;
		float distance=distanceUp+distanceDown;
		if(distance<-0.5f){
			//往上跑
			if(!Topest()){
				list[6].gameObject.transform.localPosition+=new Vector3(0,1008,0);
				GameUI_Ctrl_PetChipBag _ui=list[6];
				list.RemoveAt(6);
				list.Insert(0,_ui);
				_ui.index-=7;
				_ui.petId=gamePetChipList[_ui.index].petId;
				_ui.Init();
			}
		}else if(distance>0.5f){
			//往下跑
			if(!Butest()){
				list[0].gameObject.transform.localPosition-=new Vector3(0,1008,0);
				GameUI_Ctrl_PetChipBag _ui=list[0];
				list.RemoveAt(0);
				list.Add(_ui);
				_ui.index+=7;
				_ui.petId=gamePetChipList[_ui.index].petId;
				_ui.Init();
			}
		}
	}
	
	/// <summary>
	/// True when the top tile shows chip 0, which stops upward recycling.
	/// </summary>
	public bool Topest(){
		if(list[0].index==0){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True when the bottom tile shows the last chip, which stops downward recycling.
	/// </summary>
	public bool Butest(){
		if(list[6].index==gamePetChipList.Count-1){
			return true;
		}
		return false;
	}
	
	public void ClickPhoto(GameObject obj){
	}
	
	public void CloseXiangxi(){
		xiangXi.CloseUI(GameUIType.NONE);
	}
	
	public void ChooseFirst(){
	}
	
	/// <summary>
	/// Destroys every created tile. list holds the same tiles, so it is only emptied.
	/// </summary>
	public void AllClear(){
		for (int i = 0; i < pets.Count; i++) {
			Destroy(pets[i].gameObject);
		}
		pets.Clear();
		list.Clear();
	}
	
}
