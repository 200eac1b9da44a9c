/*
 * Loads the player photo, launches ImageLauncher to its anchor and shows Mask when the launcher
 * calls back; Close only deactivates ImageRoot.
 */
using UnityEngine;

public class PlayerImage : HxSingleMono<PlayerImage>
{
    public UITexture PlayerPhoto;
    public TrackMovement ImageLauncher;
    public TColor Mask;
    public GameObject ImageRoot;    
    public Evn ActionOver = new Evn();
    public void Open()
    {
        PlayerPhoto.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto("1");
        ImageLauncher.Go(ImageLauncher.Anchor);
        ImageLauncher.CallBack.AwayLink(MaskShow);
    }
    
    public void Close()
    {
        ImageRoot.SetActive(false);
    }
    
    public void MaskShow()
    {        
        Mask.Show();
    }   
}
