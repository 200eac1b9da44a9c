/*
 * Hosts the team reordering screen. Drag results go through CheckPosition, which picks a target
 * slot and hands the swap to the change manager, and position-change notifications from GameTeam
 * are forwarded to the same manager. Closing clears every pet control, the current choice and the
 * shared pet prefab list, then destroys the object. ClickClose fires its callback after that.
 */
using UnityEngine;

public class GameUI_TeamChange : GameUI {
	public delegate void ClickCloseCallBack();
	public event ClickCloseCallBack clickCloseCallBack;
	
	public static GameUI_TeamChange Ins;
	
	public GameUI_Ctrl_TeamChangePet[] pets;
	
	public GameUI_Ctrl_TeamPet nowChoose;

	public GameUI_Ctrl_TeamChangeManager changeManager;
	
	/// <summary>
	/// Does not call the base close; clearing and destruction happen in Close.
	/// </summary>
	public override void CloseUI (GameUIType type)
	{
		Close();
	}
	
	public void Clear(){		
		for(int i = 0 ; i < pets.Length ; i++){
			if(pets[i] != null){
				pets[i].Clear();
				pets[i] = null;
			}
		}
		
		if(nowChoose != null){
			nowChoose.Clear();
			nowChoose = null;
		}
		
		changeManager.Clear();
		
		// The prefab list on the shared HxIO instance is emptied as well.
		for(int i = 0 ; i< HxSingleton<HxIO>.Ins.PrefabPet.Count;i++)
		{
			HxSingleton<HxIO>.Ins.PrefabPet[i]= null;
		}
		HxSingleton<HxIO>.Ins.PrefabPet.Clear();

	}
	
	void Awake(){
		Ins = this;
		InitCallBack();
		PlayerUIAnimation();
		Init();
	}
	
	public override void InitCallBack ()
	{
		base.InitCallBack ();
		// This subscription is removed again in UnitCallBack.
		GameTeam.Instance.gameChangeTeamPositionCallBack += ChangeteamPositionCallBack;
	}
	
	public override void UnitCallBack ()
	{
		base.UnitCallBack ();
		GameTeam.Instance.gameChangeTeamPositionCallBack -= ChangeteamPositionCallBack;
	}
	
	public override void Init ()
	{
		changeManager.Init();
	}
	
	public void Close(){
		
		Clear();
		
		GameObject.Destroy(this.gameObject);
	}
	
	public void ClickClose(){
		CloseUI(GameUIType.NONE);
		if(clickCloseCallBack != null){
			clickCloseCallBack();
		}
	}

	public void CheckPosition(int index){
		
		GameUI_Ctrl_TeamChangePet pet = pets[index];
		Vector3 pos = pet.gameObject.transform.localPosition;

		Vector2 petPos = new Vector2(pos.x,pos.y);
		
		// Picks the nearest unlocked slot by its start position; if every slot is locked, minIndex
		// stays at the pet's own index and the swap targets itself.
		float minDistance = 100000;
		int minIndex = index;
		
		for(int i = 0 ; i < pets.Length ; i++){
			Vector3 pos1 = pets[i].startPosition;
			
			Vector2 pet1Pos = new Vector2(pos1.x,pos1.y);
			
			float distance = Vector2.Distance(petPos,pet1Pos);
			if(distance < minDistance && !pets[i].beLock){
				minDistance = distance;
				minIndex = i;
			}
			
		}
	
		ChangeTeamPosition(index,minIndex);
	}
	
	public void ChangeTeamPosition(int index1,int index2){
		changeManager.ChangeTeamPosition(index1,index2);	
	}
		
	void ChangeteamPositionCallBack(int index1,int index2){
		changeManager.ChangeteamPositionCallBack(index1,index2);
	}
}
