/*
 * Maps a world anchor seen by the view camera to a point on the main camera's z = 0 plane. It
 * swaps the view camera for the skill camera while a skill scene runs.
 */
using UnityEngine;

public class UIProjecter : HxSingleMono<UIProjecter>
{
    public Camera MAINCAMERA;
    public Camera VIEWCAMERA;
    private Camera TEMPCAMERA;
    private Vector3 screen = Vector3.zero;
       
    /// <summary>
    /// The anchor position with z zeroed is compared with the last result, and an exact match
    /// returns the cache. Otherwise the anchor goes world to screen through VIEWCAMERA, then screen
    /// to world through MAINCAMERA, and z is zeroed. With VIEWCAMERA null the error is logged and
    /// the previous result is returned.
    /// </summary>
    public Vector3 Calculate( Transform Anchor )
    {
        Vector3 Pos  = Anchor.position;
        Pos.Scale( new Vector3( 1f , 1f , 0f ) );
        if( screen == Pos )
        {
            return screen;
        }
        if(VIEWCAMERA == null )
        {
            Debug.LogError("VIEWCAMERA: is Null");
        }
        else
        {
            Vector3 cameraPos = VIEWCAMERA.WorldToScreenPoint( Anchor.position );
            screen = MAINCAMERA.ScreenToWorldPoint( cameraPos );
            screen.Scale(new Vector3(1f, 1f, 0f));
        }
        return screen;
    }

    /// <summary>
    /// Only one previous camera is kept, so two switches in a row lose the first.
    /// </summary>
    public void SwitchViewCamera(Camera camera)
    {
        TEMPCAMERA = VIEWCAMERA;
        VIEWCAMERA = camera;
    }

    public void ReturnViewCamera()
    {
        VIEWCAMERA = TEMPCAMERA;
    }

    public void Open()
    {
        ReturnViewCamera();
        VIEWCAMERA.enabled = true;
    }

    public void Close()
    {
        VIEWCAMERA.enabled = false;
        SwitchViewCamera(HxSingleMono<SkillArena>.Ins.SkillCamera);
    }

    public void BossMode()
    {
        VIEWCAMERA.enabled = false;
        HxSingleMono<PetInfoLayer>.Ins.Hide();
    }

    public void BattleMode()
    {
        VIEWCAMERA.enabled = true;
        HxSingleMono<PetInfoLayer>.Ins.Show();
    }
}
