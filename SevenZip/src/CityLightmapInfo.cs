/*
 * ScriptableObject asset that only stores two Texture2D arrays, TxFar and TxNear.
 */
using UnityEngine;


public class CityLightmapInfo : ScriptableObject
{
    public Texture2D[] TxFar;
    public Texture2D[] TxNear;
}
