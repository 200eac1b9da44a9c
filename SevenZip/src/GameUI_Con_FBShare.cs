/*
 * Opening this panel first grabs the finished frame. InstanceUIObj only starts a coroutine and
 * returns null. The coroutine copies the whole screen into an RGB24 texture, keeps its PNG bytes
 * for GetImageByte, and only then runs the base instancing.
 */
using UnityEngine;
using System.Collections;

public class GameUI_Con_FBShare : GameUIConbase
{
    public static GameUI_Con_FBShare Ins;

    public Texture2D captrueTex;

    private byte[] screenshot;

    private bool wasCaptrue;

    void Awake()
    { 
        Ins = this;
    }

    public override GameObject InstanceUIObj()
    {
        StartCoroutine(TakeScreenshot());
       
        return null;
    }

    IEnumerator TakeScreenshot() {
        // ReadPixels reads the current render target, so it waits until the frame has finished
        // rendering.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24,false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        captrueTex = tex;
        screenshot = tex.EncodeToPNG();
        base.InstanceUIObj();
    }

    public void ClearTx(){
        captrueTex = null;
        screenshot = null;
    }

    public byte[] GetImageByte(){
        return screenshot;
    }
}
