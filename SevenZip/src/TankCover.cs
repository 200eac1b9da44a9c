/*
 * Slides the upper and lower tank covers apart to open and back together to close, using
 * SmoothMove targets of ±210 and ±120.
 */
using UnityEngine;

public class TankCover : MonoBehaviour {

    public SmoothMove UpCover;
    public SmoothMove DonwCover;
    public bool IsOpen = false;

    public Vector3 UpOpenPos = new Vector3(0, 210, 0);
    public Vector3 UpClosePos = new Vector3(0, 120, 0);

    public Vector3 DownOpenPos = new Vector3(0, -210, 0);
    public Vector3 DownClosePos = new Vector3(0, -120, 0);

    public void Close()
    {
        // The IsOpen guard makes a repeated Open or Close call do nothing instead of relaunching
        // the moves.
        if (IsOpen == false)
        {
            return;
        }
        IsOpen = false;
        UpCover.Launch(UpClosePos);
        DonwCover.Launch(DownClosePos);
    }

    public void Open()
    {
        if (IsOpen == true)
        {
            return;
        }

        IsOpen = true;
        UpCover.Launch(UpOpenPos);
        DonwCover.Launch(DownOpenPos);
    }
}
