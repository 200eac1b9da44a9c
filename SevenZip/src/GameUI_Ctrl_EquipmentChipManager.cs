/*
 * Drives a recycled scrolling list in which seven row objects stand in for any number of chip
 * entries. Init loads the entries, resets the panel scroll, binds rows to the first entries and
 * hides rows that have no data. When there are seven or more entries, Update calls CheckPos every
 * frame; CheckPos moves the row that has drifted farthest to the other end of the block and
 * rebinds it to the next or previous entry. `list` keeps the rows in on-screen order, and each
 * row's index is its position in gameEquipList.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_EquipmentChipManager : MonoBehaviour {
	
	public List<GameUI_Ctrl_EquipmentChip> equips ;
	public List<GameUI_Ctrl_EquipmentChip> list ;
	public GameObject triggerObj ;
	
	public bool needChange ;
	public bool openOver ; 
	
	public EquipmentPositionType equipType;
	
	public List<GameEquipmentChipCtrl> gameEquipList ;
	//每次开始的时候加载装备数据

	//因为只有 7 个 所以要控制坐标

	public UITable table ;

    public GameUI_Ctrl_EquipmentChip nowChip;

    public UILabel emptyTag;

	public void Init(){
		gameEquipList = GameEquipment.Instance.GetEquipmentChip();

        Debug.Log(gameEquipList.Count);
        if (gameEquipList.Count == 0)
        {
            emptyTag.enabled = true;
        }
        else {
            emptyTag.enabled = false;
        }

		// With fewer than seven entries every row fits, so recycling stays off. CheckPos reads
		// list[6] and needs all seven rows to be filled.
		if(gameEquipList.Count >= 7){
			needChange = true;
		}else{
			needChange =false ;
		}
		

		int tempCount = gameEquipList.Count;
		
		// The panel offset and the clip centre are reset together, so the view returns to the top.
		gameObject.transform.localPosition = new Vector3 (transform.localPosition.x , 0 , 0);
		UIPanel pp= gameObject.GetComponent<UIPanel>();
		Vector4 temp = pp.clipRange;
		temp.y = -11 ;
		pp.clipRange = temp ;
		
		// `list` must already hold as many slots as `equips`, because the loop writes list[i] by
		// position. Each row restarts from its baseIndex because earlier scrolling may have
		// shifted its index in steps of 7.
		for(int i = 0 ; i < equips.Count ; i++){
			//保存起来
			list[i] = equips[i];
			equips[i].index = equips[i].baseIndex ;
			if(i <= tempCount-1){//如果是当前本来循环列表里的
				//那么要刷新ID
				equips[i].equipmentId = gameEquipList[i].id ;
				equips[i].Init();
				equips[i].gameObject.SetActive(true);
			}else{
				equips[i].gameObject.SetActive(false);
			}
		}
		
		
		table.repositionNow = true ;
		table.sorted = false ;


        if (nowChip != null) {
            nowChip = null;
        }
	}


	public void Clear(){
		for(int i = 0 ; i < equips.Count ; i++){
			equips[i].Clear();
			equips[i] = null ;
		}
		equips.Clear();
		
		
		for(int i = 0 ; i < list.Count ; i++){
			list[i].Clear();
			list[i] = null ;
		}
		list.Clear();
        emptyTag = null;

        if (nowChip != null) {
            nowChip.Clear();
        }
        nowChip = null;
	}

	
	void Update(){
		if(needChange){
			CheckPos();
		}
	}
	
	public void CheckPos(){
		GameObject first = list[0].gameObject ;
		GameObject last = list[6].gameObject ;
		
		//顶部
		float len = first.transform.position.y - triggerObj.transform.position.y ;
		//底部
		float len2 = last.transform.position.y - triggerObj.transform.position.y ;
		
		//总体y坐标的相对位置
		float finalLen = len + len2 ;

		
		//更新的比较大
		if(finalLen < -150){
			// When the block has drifted below the trigger, the bottom row moves up 938 units to
			// become the top and takes the entry just before the old top. If the rows show 7..13,
			// the moved row gets 13 - 7 = 6. Topest stops this once entry 0 is at the top.
			if(!Topest()){
				list[6].gameObject.transform.localPosition += new Vector3 (0,938,0);
				GameUI_Ctrl_EquipmentChip re =list[6] ;
				list.RemoveAt(6);
				list.Insert(0,re);
				
				re.index -= 7 ;
				
				
				//换动态表
				re.equipmentId = gameEquipList[re.index].id ;
				re.Init();
			}
		}
		
		
		//更新的比较小
		if(finalLen > 150){
			if(!Butest()){
				list[0].gameObject.transform.localPosition -= new Vector3 (0,938,0);
				GameUI_Ctrl_EquipmentChip re =list[0] ;
				list.RemoveAt(0);
				list.Add(re);
				
				re.index += 7 ;
				
				
				//换动态表
				re.equipmentId = gameEquipList[re.index].id ;
				re.Init();
			}
		}
		
		
	}
	
	public bool Topest(){
		if(list[0].index == 0)
			return true;
		return false ;
	}
	
	public bool Butest(){
		//count - 1是index最大值
		if(list[6].index == gameEquipList.Count-1)
			return true;
		return false ;
	}
	
	public void Over(){
		openOver = true ;
	}
	

	public void ClickEquipmentChipCtrl(GameObject obj){
        GameUI_Ctrl_EquipmentChip tempEquip = obj.GetComponent<GameUI_Ctrl_EquipmentChip>();
        nowChip = tempEquip;
	}
	
	
	public void CheckState(GameUI_Ctrl_EquipmentChip equip){


	}

	
	
	
}
