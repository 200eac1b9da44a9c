/*
 * Applies textures or one shared colour to a fixed set of UITextures, and clears their textures on
 * destroy.
 */
using UnityEngine;

public class LayerIcon : MonoBehaviour {
    public UITexture[] tex;
    private void OnDestroy()
    {
        for (int i = 0; i < tex.Length; i++)
        {
            tex[i].mainTexture = null;
        }
    }
    public void MainTexture(params Texture[] icon)
    {
        for(int i=0;i<tex.Length;++i)
        {
            // icon needs at least tex.Length entries. A null entry leaves that slot's current
            // texture in place.
            if (icon[i] != null)
            {
                tex[i].mainTexture = icon[i];
            }
        }
    }

    public Color color{
        set
        {
            for (int i = 0; i < tex.Length; i++)
            {
                tex[i].color = value;
            }
        }
    }
}
