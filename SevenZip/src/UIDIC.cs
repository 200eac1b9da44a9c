/*
 * Turns the inspector-filled keys and values lists into a string-to-GameObject lookup built on
 * first access, then serves components of those objects through per-type caches. Each typed getter
 * checks its own dictionary and, on a miss, resolves the object with GetObj, takes the component
 * with GetComponent and stores it under the key. GetTrans and GetUIDic skip caching and resolve on
 * each call. Keys absent from the lists yield null and are not cached, so each request for them
 * searches again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 字典问题 Lua无法直接使用
/// 这里解决字典问题 方便存取组件
/// 加载GameObject到Dic,内部分类处理自动存取
/// </summary>
public class UIDIC : MonoBehaviour
{

    /// <summary>
    /// Paired by index: Init adds keys[i] with values[i], so values needs at least as many entries
    /// as keys, and a repeated key makes Dictionary.Add throw.
    /// </summary>
    public List<string> keys;
    public List<GameObject> values;

    /// <summary>
    /// Built once, so changes to keys or values after the first access are not seen.
    /// </summary>
    private Dictionary<string, GameObject> _dic;

    /// <summary>
    /// Typed caches filled by the getters; a found object without the component stores null, and
    /// later calls return that null from the cache.
    /// </summary>
    public Dictionary<string, UILabel> labelDic = new Dictionary<string, UILabel>();
    public Dictionary<string, UITexture> texDic = new Dictionary<string, UITexture>();
    public Dictionary<string, UIEventListener> buttonlDic = new Dictionary<string, UIEventListener>();
    public Dictionary<string, UISprite> spriteDic = new Dictionary<string, UISprite>();
    public Dictionary<string, Transform> panelDic = new Dictionary<string, Transform>();
    public Dictionary<string, TweenAlpha> tweenAlphatDic = new Dictionary<string, TweenAlpha>();
    public Dictionary<string, TweenScale> tweenScaletDic = new Dictionary<string, TweenScale>();
    public Dictionary<string, UISlider> slidertDic = new Dictionary<string, UISlider>();
    public Dictionary<string, TweenPosition> tweenPositionDic = new Dictionary<string, TweenPosition>();
    public Dictionary<string, UIGrid> uiGridDic = new Dictionary<string, UIGrid>();
    public Dictionary<string, UITable> uiTableDic = new Dictionary<string, UITable>();

    public Dictionary<string, GameObject> dic
    {
        get {
            if (_dic == null)
            {
                Init();
            }
            return _dic;

        }
    }

    private void Init()
    {
        // _dic is assigned before the loop so the dic getter used inside it returns this
        // dictionary instead of calling Init again.
        _dic = new Dictionary<string, GameObject>();
        for (int i = 0; i < keys.Count;i++)
        {
            dic.Add(keys[i], values[i]);
        }
    }

    /// <summary>
    /// 获取键值对
    /// </summary>
    public GameObject GetObj(string key)
    {
        // Unknown keys give null instead of the KeyNotFoundException the indexer would throw.
        if (dic.ContainsKey(key))
        {
            return dic[key];
        }
        return null;
    }

    /// <summary>
    /// 加载UILabel
    /// </summary>
    public UILabel GetLabel(string key)
    {
        UILabel label = null;
        // TryGetValue hits for any key cached before, including one cached as null; only misses
        // reach GetObj and the Add below.
        if (!labelDic.TryGetValue(key, out label))
        {
            GameObject obj = GetObj(key);
            if(obj != null){
                label = obj.GetComponent<UILabel>();
                labelDic.Add(key, label);
            }
        }
        return label;
    }

    /// <summary>
    /// 加载UISprite
    /// </summary>
    public UISprite GetSprite(string key)
    {
        UISprite sprite = null;
        if (!spriteDic.TryGetValue(key, out sprite))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                sprite = obj.GetComponent<UISprite>();
                spriteDic.Add(key, sprite);
            }
        }
        return sprite;
    }

    /// <summary>
    /// 加载Texture
    /// </summary>
    public UITexture GetTexture(string key)
    {
        UITexture texture = null;
        if (!texDic.TryGetValue(key, out texture))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                texture = obj.GetComponent<UITexture>();
                texDic.Add(key, texture);
            }
        }
        return texture;
    }

    /// <summary>
    /// 加载Transform
    /// </summary>
    public Transform GetTrans(string key)
    {
        // Not cached; the lookup runs on every call.
        GameObject obj = GetObj(key);
        if (obj != null)
        {
            return obj.transform;
        }
        return null;
    }

    /// <summary>
    /// 加载UIDIC
    /// </summary>
    public UIDIC GetUIDic(string key)
    {
        GameObject obj = GetObj(key);
        if (obj != null)
        {
            // Not cached, so GetComponent runs on every call.
            return obj.GetComponent<UIDIC>();
        }
        return null;
    }

    /// <summary>
    /// 加载UIEventListener
    /// </summary>
    public UIEventListener GetEventListener(string key)
    {
        UIEventListener eventListener = null;
        // Same cache pattern as GetLabel, kept in buttonlDic.
        if (!buttonlDic.TryGetValue(key, out eventListener))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                eventListener = obj.GetComponent<UIEventListener>();
                buttonlDic.Add(key, eventListener);
            }
        }
        return eventListener;
    }

    /// <summary>
    /// 加载TweenAlpha
    /// </summary>
    public TweenAlpha GetTweenAlpha(string key)
    {
        TweenAlpha tweenAlpha = null;
        // Same cache pattern, kept in tweenAlphatDic.
        if (!tweenAlphatDic.TryGetValue(key, out tweenAlpha))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                tweenAlpha = obj.GetComponent<TweenAlpha>();
                tweenAlphatDic.Add(key, tweenAlpha);
            }
        }
        return tweenAlpha;
    }

    /// <summary>
    /// 加载TweenScale
    /// </summary>
    public TweenScale GetTweenScale(string key)
    {
        TweenScale tweenScale = null;
        if (!tweenScaletDic.TryGetValue(key, out tweenScale))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                tweenScale = obj.GetComponent<TweenScale>();
                tweenScaletDic.Add(key, tweenScale);
            }
        }
        return tweenScale;
    }

    /// <summary>
    /// 加载UISlider
    /// </summary>
    public UISlider GetUISlider(string key)
    {
        UISlider slider = null;
        if (!slidertDic.TryGetValue(key, out slider))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                slider = obj.GetComponent<UISlider>();
                slidertDic.Add(key, slider);
            }
        }
        return slider;
    }

    /// <summary>
    /// 加载TweenPosition
    /// </summary>
    public TweenPosition GetTweenPosition(string key)
    {
        TweenPosition tweenPosition = null;
        // Same cache pattern, kept in tweenPositionDic.
        if (!tweenPositionDic.TryGetValue(key, out tweenPosition))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                tweenPosition = obj.GetComponent<TweenPosition>();
                tweenPositionDic.Add(key, tweenPosition);
            }
        }
        return tweenPosition;
    }

    /// <summary>
    /// 加载UIGrid
    /// </summary>
    public UIGrid GetUIGrid(string key)
    {
        UIGrid uiGrid = null;
        if (!uiGridDic.TryGetValue(key, out uiGrid))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                uiGrid = obj.GetComponent<UIGrid>();
                uiGridDic.Add(key, uiGrid);
            }
        }
        return uiGrid;
    }

    /// <summary>
    /// 加载UITable
    /// </summary>
    public UITable GetUITable(string key)
    {
        UITable uiTable = null;
        if (!uiTableDic.TryGetValue(key, out uiTable))
        {
            GameObject obj = GetObj(key);
            if (obj != null)
            {
                // Example: the first GetUITable(k) for a mapped k calls GetComponent and stores
                // the result; a second call returns it from uiTableDic without touching the
                // GameObject.
                uiTable = obj.GetComponent<UITable>();
                uiTableDic.Add(key, uiTable);
            }
        }
        return uiTable;
    }
}
