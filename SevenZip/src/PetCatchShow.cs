/*
 * Stages the catch scene. It places the show area and camera, spawns the player's catcher at
 * StartAnchor and walks it to EndAnchor. It moves the show camera to the area and raises Msg when
 * that move ends.
 */
using UnityEngine;

public class PetCatchShow : HxSingleMono<PetCatchShow> {
	public GameObject TRoot;
	public GameObject[] MasterAvatar;
	
	public Transform ShowCamera;
	public Transform ShowArea;
	
	public Transform StartAnchor;
	public Transform EndAnchor;
	
	public Catcher CurrentMaster;
	
	public ForwardMoveComponent Mover = new ForwardMoveComponent();
	
	public Evn Msg = new Evn();
	
    // Update is called once per frame
    public void Update () 
	{
        Mover.Update();
	}
    public void MoveAreaTo(Vector3 Pos)
    {
        ShowArea.position = Pos;
    }
    public void MoveCameraTo(Vector3 Pos)
    {
        ShowCamera.transform.position = Pos;
    }
    public void MasterComeOut()
    {
        Debug.Log("Master Come Out");
        // The catcher prefab name comes from the avatar id; for example, avatar 3 loads Catcher_3.
        int masterId = GamePlayer.Instance.data.avatar;
        Debug.Log("<color=green>masterID is: </color>" + masterId);
        GameObject pCatcher = HxSingleton<HxIO>.Ins.LoadCatcher("Catcher_" + masterId.ToString());
        
        if(pCatcher == null)
        {
            Debug.Log("<color=green>Instantiate GameObject is null</color>");
        }
        else
        {
            Debug.Log("<color=green>Instantiate GameObject's name is: </color>" + pCatcher.name);
        }
        
        // Parenting under TRoot means Show and Hide toggle the catcher together with the rest of
        // the scene.
        pCatcher.transform.parent = TRoot.transform;
        pCatcher.transform.position = StartAnchor.position;
        pCatcher.transform.localRotation = pCatcher.transform.localRotation;
        
        

        CurrentMaster = pCatcher.GetComponent<Catcher>();

        if(CurrentMaster == null)
        {
            Debug.Log("<color=green>CurrentMaster is null</color>");
        }

        pCatcher.SetActive(true);
    }
    public void MasterMoveToShow()
    {
        CurrentMaster.MoveTo(EndAnchor.position);
    }
	public void SearchPet()
	{
		// Making Msg the mover's completion event lets a caller that linked to Msg beforehand, as
		// CatchGame.SearchPet does, continue when the camera arrives.
		Mover.WhenOverCall = Msg;
		
		Mover.MoveTo(ShowCamera, ShowArea.position, 30.0f);
		CurrentMaster.MoveTo(EndAnchor.position);
	}
	public void CallMsg()
	{
		Msg.Go();
	}
	public void Show()
	{
		TRoot.SetActive(true);
	}
	public void Hide()
	{
		TRoot.SetActive(false);
	}
	
	
}
