/*
 * Turns a press and drag on the city screen into a virtual joystick. The press point shows a base
 * board, dragging more than 50 pixels shows a direction arrow, and each later frame of the drag
 * sends an angle to PlayerMoveCtrl.BeginMove. Presses that hit a layer-15 NPC go to that NPC
 * instead. Desktop uses the mouse and iPhone or Android the first touch, with the same logic in
 * both branches. isActivity switches the handler off, and ClearBoardSprite resets the display and
 * drag state.
 */
using UnityEngine;

public class CityMoveCtrl : MonoBehaviour
{
    public static CityMoveCtrl instance;

    public GameObject root;
    public GameObject baseBoardSprite;
    public GameObject dirSprite;
    public Camera ca;
    public Camera PlayerMainCa;

    bool isDisplay;
    bool isPaning;
    bool isPaningEnd;
    Vector3 orgPoint = Vector3.zero;
    /// <summary>
    /// Set once in Awake from the platform; anything but iPhone or Android takes the mouse branch.
    /// </summary>
    bool isPlayWindows = true;
	
	public bool isActivity = true;

    void Awake()
    {
        instance = this;
        baseBoardSprite.SetActive(false);
        dirSprite.SetActive(false);
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            isPlayWindows = false;
        }
        else
        {
            isPlayWindows = true;
        }
    }
    public void ClearBoardSprite()
    {
        baseBoardSprite.SetActive(false);
        dirSprite.SetActive(false);
        isPaning = false;
        isDisplay = false;
        isPaningEnd = false;
    }

    void LateUpdate()
    {
		// CityExploreController clears this while exploring, so no joystick input is read then.
		if( isActivity == false )
		{
			return;
		}
		
        if (isPlayWindows)
        {
			if( Input.GetMouseButtonDown(0))
			{
                RaycastHit hit = UICamera.lastHit;
                if (UICamera.Raycast(Input.mousePosition,out hit))
                {
                    // A hit on any layer but 15 ends this frame's input, so the press starts no
                    // drag and the end-of-frame cleanup below is skipped for that frame.
                    if (hit.transform.gameObject.layer != 15)
                    {
                        return;
                    }

                    // An NPC with FSMNpcCtrl is flagged as clicked and a CityNpc-tagged one gets
                    // Clicked(), and in either case no drag starts. A layer-15 hit that is
                    // neither, or no hit at all, falls through and starts the joystick.
                    FSMNpcCtrl npcCtrl = hit.transform.GetComponent<FSMNpcCtrl>();
                    if (npcCtrl != null)
                    {
                        npcCtrl.IsClicked = true;
                        return;
                    }
                    else if ( hit.transform.gameObject.tag.Equals("CityNpc") )
                    {
                        hit.transform.GetComponent<NpcTypeID>().Clicked();
                        return;
                    }
                }

                // A new drag cancels active navigation and closes the main menu UI before the
                // board is shown.
                if (PlayerNav.Instance.isTrace)
                {
                    PlayerNav.Instance.StopNowNav();
                }

                // 不打开幻化界面
                if (GameUI_MainManager.uiManager != null)
                {
                    GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
                }
                baseBoardSprite.SetActive(true);
                dirSprite.SetActive(false);
                orgPoint = Input.mousePosition;
                
				// The board root is moved to the world point of the press as seen by camera ca.
				Vector3 zeroVec = ca.ScreenToWorldPoint(orgPoint);
				root.transform.position = zeroVec;
				isDisplay = true;
				isPaning = true;
				isPaningEnd = false;
			}
			
			// On release the flags are cleared, and isPaningEnd makes the end of this same
			// LateUpdate hide both sprites.
			if( Input.GetMouseButtonUp(0) )
			{
				isPaning = false;
				isDisplay = false;
				isPaningEnd = true;
			}

			if( isDisplay )
			{
				// tempVec runs from the current pointer back to the press point, so it points
				// opposite to the drag. No movement is sent until one axis passes 50 pixels and
				// the arrow appears.
				Vector3 tempVec = orgPoint - Input.mousePosition;
				if( dirSprite.activeSelf == false )
				{
					if( Mathf.Abs( tempVec.x ) > 50 || Mathf.Abs( tempVec.y ) > 50 )
					{
						dirSprite.SetActive(true);
					}
				}
				else
				{
					Vector3 temp = new Vector3(1,0,0);	

					// Acos of the x component gives 0 to 180 degrees, negated when tempVec.y is
					// positive, for a range of -180 to 180. For example, dragging 100 px right
					// gives tempVec (-100, 0) and angle 180, dragging up gives (0, -100) and 90,
					// and dragging down gives -90.
					float angle2 = Mathf.Acos(Vector3.Dot(temp,tempVec.normalized))*Mathf.Rad2Deg;
					if( tempVec.y > 0 )
					{
						angle2 = angle2 * (-1);
					}
					
					// The arrow is rotated by the negated angle about z, and then the angle is
					// passed on to the player.
					dirSprite.transform.rotation = Quaternion.AngleAxis( angle2 * (-1),new Vector3(0,0,1));
					PlayerMoveCtrl.instance.BeginMove(angle2);
				}
			}
        }
        else
        {
			int touchCount = Input.touchCount;
			if( touchCount > 0)
			{
				Touch t1 = Input.GetTouch(0);
				if( t1.phase == TouchPhase.Began)
				{
                    RaycastHit hit = UICamera.lastHit;
                    if (UICamera.Raycast(Input.mousePosition, out hit))
                    {
                        if (hit.transform.gameObject.layer != 15)
                        {
                            return;
                        }

                        FSMNpcCtrl npcCtrl = hit.transform.GetComponent<FSMNpcCtrl>();
                        if (npcCtrl != null)
                        {
                            npcCtrl.IsClicked = true;
                            return;
                        }
                        else if (hit.transform.gameObject.tag.Equals("CityNpc"))
                        {
                            hit.transform.GetComponent<NpcTypeID>().Clicked();
                            return;
                        }
                    }
                    if (PlayerNav.Instance.isTrace)
                    {
                        PlayerNav.Instance.StopNowNav();
                    }

                    // 不打开幻化界面
                    if (GameUI_MainManager.uiManager != null)
                    {
                        GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
                    }
					baseBoardSprite.SetActive(true);
					dirSprite.SetActive(false);
					orgPoint = t1.position;
					
					Vector3 zeroVec = ca.ScreenToWorldPoint(orgPoint);
					root.transform.position = zeroVec;
					isDisplay = true;
					isPaning = true;
					isPaningEnd = false;						
				}
				
				if( t1.phase == TouchPhase.Ended )
				{
					isPaning = false;
					isDisplay = false;
					isPaningEnd = true;
				}

				if( isDisplay )
				{
					// Same computation as the mouse branch, using the first touch's position with
					// z set to 0.
					Vector3 tempVec = orgPoint - new Vector3(t1.position.x,t1.position.y,0);
					if( dirSprite.activeSelf == false )
					{
						if( Mathf.Abs( tempVec.x ) > 50 || Mathf.Abs( tempVec.y ) > 50 )
						{
							dirSprite.SetActive(true);
						}
					}
					else
					{
						
						Vector3 temp = new Vector3(1,0,0);	

						float angle2 = Mathf.Acos(Vector3.Dot(temp,tempVec.normalized))*Mathf.Rad2Deg;
						if( tempVec.y > 0 )
						{
							angle2 = angle2 * (-1);
						}
						
						dirSprite.transform.rotation = Quaternion.AngleAxis( angle2 * (-1),new Vector3(0,0,1));
						PlayerMoveCtrl.instance.BeginMove(angle2);
					}
				}
			}
        }

		// Runs after either input branch once a release was seen, then clears the flag.
		if( isPaningEnd )
		{
			baseBoardSprite.SetActive(false);
			dirSprite.SetActive(false);
			isPaningEnd = false;
		}
    }
}
