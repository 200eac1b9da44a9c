/*
 * Holds tween, sprite and object references for a pet's quality display. Its own Start and Update
 * do nothing.
 */
using UnityEngine;

/// <summary>
/// 处理宠物质量品质的类
/// </summary>
public class QualityManager : MonoBehaviour
{
    public TweenScaleEx scaleEx;
    public TweenAlphaEx alphaEx;
    public TweenScale scaleNormal;
    public TweenAlpha alphaNormal;

    public UISprite petQuaSprite;
    public GameObject[] petQuaObjs;

	void Start ()
    {

    }
	
	void Update ()
    {

    }
}
