using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the battle ground piece after piece along Step: a start makes three pieces, each enemy wave
/// one more. BATTLELAND is the last piece laid, where the fight is.
/// </summary>
public class LandController : HxSingleMono<LandController>
{
    /// <summary>
    /// The value is the number of pieces laid.
    /// </summary>
    public enum LandType
    {
        Land_Battle = 1,
        Land_Start = 3,
    }

    public LandFrame BATTLELAND;
    public Vector3 Step = new Vector3(0, 0, 100);
    public List<GameObject> LANDS = new List<GameObject>();
    private Vector3 NextPos = Vector3.zero;

    /// <summary>
    /// Pieces of the stage's own ground (Stage.CJID).
    /// </summary>
    public void Create(int count)
    {
        CreateLand(count, HxSingleton<Stage>.Ins.CJID);
    }

    public void Create(LandType type)
    {
        Create((int)type);
    }

    public void CreateLand(LandType type, string cjid)
    {
        CreateLand((int)type, cjid);
    }

    public void CreateLand(int count, string cjid)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = HxSingleton<HxIO>.Ins.LoadLandFrame("Frame_" + cjid);
            go.transform.parent = transform;
            go.transform.position = NextPos;
            NextPos += Step;
            LANDS.Add(go);
            BATTLELAND = go.GetComponent<LandFrame>();
        }
    }

    /// <summary>
    /// One piece, as a fight with a single wave needs.
    /// </summary>
    public void SingleLand()
    {
        Create(LandType.Land_Battle);
    }

    public void Hide()
    {
        for (int i = 0; i < LANDS.Count; i++)
        {
            LANDS[i].SetActive(false);
        }
    }

    public void Show()
    {
        for (int i = 0; i < LANDS.Count; i++)
        {
            LANDS[i].SetActive(true);
        }
    }
}
