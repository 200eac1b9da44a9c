using UnityEngine;

/// <summary>
/// Tweens the material colour of every mesh renderer under this object, for 3D effects that NGUI
/// widgets don't cover.
/// </summary>
public class TweenMeshColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Color c = Color.Lerp(from, to, factor);
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.color = c;
        }
    }
}
