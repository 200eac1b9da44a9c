/*
 * Serializable records of a name, index and UV vector, kept with an array of far textures in a
 * ScriptableObject asset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class MapIndexInfo
{
    public string name;
    public int index;
    public Vector4 UV;
}

public class LightmapInfo : ScriptableObject
{
    public Texture2D[] TxFar;

    public List<MapIndexInfo> Info;
}
