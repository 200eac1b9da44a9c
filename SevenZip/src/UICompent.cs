/*
 * Gives scripts name-based access to NGUI widgets and tweens listed in the Inspector. Each public
 * list has its own dictionary keyed by GameObject name and its own flag. A list is indexed the
 * first time Init or its getter runs, and the dictionary is reused after that, so later edits to
 * the list are not seen. Init indexes every kind up front, while each getter indexes only its own
 * kind, so either order works. Getters return null for an unknown name.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICompent : MonoBehaviour
{
    /// <summary>
    /// Entries are keyed by their GameObject name, so names must be unique within each list.
    /// </summary>
    public List<Transform> transforms;
    public List<UILabel> labels;
    public List<UITexture> texs;
    public List<UISprite> sprites;
    public List<UIEventListener> listeners;
    public List<UISlider> sliders;
    public List<UITable> tables;
    public List<UIGrid> grids;
    public List<UICompent> compents;
    public List<UIInput> inputs;
    public List<TweenScale> scales;
    public List<TweenPosition> positions;
    public List<TweenAlpha> alphas;

    private bool hasInited;

    private bool hasTransfromInited;
    private bool hasUILabelInited;
    private bool hasUITextureInited;
    private bool hasUISpriteInited;
    private bool hasUIEventListenerInited;
    private bool hasUIWrapcompentExInited;
    private bool hasUISliderInited;
    private bool hasUITableInited;
    private bool hasUIGridInited;
    private bool hasUICompentInited;
    private bool hasUIInputInited;
    private bool hasTweenScaleInited;
    private bool hasTweenPosotionInited;
    private bool hasTweenAlphaInited;
    /// <summary>
    /// key = name
    /// </summary>
    private Dictionary<string, Transform> panelDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Each dictionary mirrors one public list and is filled only by its own Init method.
    /// </summary>
    private Dictionary<string, UILabel> labelDic = new Dictionary<string, UILabel>();
    private Dictionary<string, UITexture> texDic = new Dictionary<string, UITexture>();
    private Dictionary<string, UISprite> spriteDic = new Dictionary<string, UISprite>();
    private Dictionary<string, UIEventListener> buttonlDic = new Dictionary<string, UIEventListener>();
    private Dictionary<string, UISlider> slidertDic = new Dictionary<string, UISlider>();
    private Dictionary<string, UITable> uiTableDic = new Dictionary<string, UITable>();
    private Dictionary<string, UIGrid> uiGridDic = new Dictionary<string, UIGrid>();
    private Dictionary<string, UICompent> uiCompentDic = new Dictionary<string, UICompent>();
    private Dictionary<string, UIInput> uiInputDic = new Dictionary<string, UIInput>();
    private Dictionary<string, TweenScale> tweenScaletDic = new Dictionary<string, TweenScale>();
    private Dictionary<string, TweenPosition> tweenPositionDic = new Dictionary<string, TweenPosition>();
    private Dictionary<string, TweenAlpha> tweenAlphatDic = new Dictionary<string, TweenAlpha>();

    public bool HasInited
    {
        get { return hasInited; }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs every indexer; each one is guarded by its own flag, so calling Init again, or after
    /// some getters, does no repeat work.
    /// </summary>
    public void Init()
    {
        InitTransform();
        InitUILabel();
        InitUISprite();
        InitUITexture();
        InitUIListeners();
        InitUISlider();
        InitUITable();
        InitUIGrid();
        InitUICompent();
        InitUIInput();
        // Tweens are indexed alpha, position, scale here. The order does not matter, since each
        // kind uses its own list and dictionary.
        InitTweenAlpha();
        InitTweenPosition();
        InitTweenScale();
    }
    private void InitTransform()
    {
        // The flag is set whether or not the list was null, so a list assigned at runtime after
        // the first call is never indexed.
        if (!hasTransfromInited)
        {
            if (transforms != null)
            {
                // Clear makes a retry start fresh. If Add throws on a duplicate name, the flag
                // stays false, and the next call rebuilds the whole dictionary, throwing again
                // until the names differ.
                panelDic.Clear();
                foreach (Transform transform in transforms)
                {
                    // Add throws ArgumentException on a repeated name, and a null entry in the
                    // list throws NullReferenceException on transform.name.
                    panelDic.Add(transform.name, transform);
                }
            }
            hasTransfromInited = true;
        }
    }
    private void InitUILabel()
    {
        if (!hasUILabelInited)
        {
            if (labels != null)
            {
                labelDic.Clear();
                foreach (UILabel label in labels)
                {
                    // Keyed by the label's GameObject name, not its text: a label on object
                    // "Title" showing "Hello" is found with "Title".
                    labelDic.Add(label.name, label);
                }
            }
            hasUILabelInited = true;
        }
    }
    private void InitUISprite()
    {
        if (!hasUISpriteInited)
        {
            if (sprites != null)
            {
                spriteDic.Clear();
                foreach (UISprite sprite in sprites)
                {
                    // Keyed by the sprite's GameObject name, not its atlas sprite name.
                    spriteDic.Add(sprite.name, sprite);
                }
            }
            hasUISpriteInited = true;
        }
    }
    private void InitUITexture()
    {
        if (!hasUITextureInited)
        {
            if (texs != null)
            {
                texDic.Clear();
                foreach (UITexture tex in texs)
                {
                    // Two textures on objects with the same name cannot both be listed; the second
                    // Add throws.
                    texDic.Add(tex.name, tex);
                }
            }
            hasUITextureInited = true;
        }
    }
    private void InitUIListeners()
    {
        if (!hasUIEventListenerInited)
        {
            if (listeners != null)
            {
                buttonlDic.Clear();
                foreach (UIEventListener button in listeners)
                {
                    // Listeners are taken from the list as they are, not added here, so each
                    // listed button object must already carry one.
                    buttonlDic.Add(button.name, button);
                }
            }
            hasUIEventListenerInited = true;
        }
    }
    private void InitUISlider()
    {
        if (!hasUISliderInited)
        {
            if (sliders != null)
            {
                slidertDic.Clear();
                foreach (UISlider slider in sliders)
                {
                    slidertDic.Add(slider.name, slider);
                }
            }
            hasUISliderInited = true;
        }
    }
    private void InitUITable()
    {
        if (!hasUITableInited)
        {
            if (tables != null)
            {
                uiTableDic.Clear();
                foreach (UITable table in tables)
                {
                    uiTableDic.Add(table.name, table);
                }
            }
            hasUITableInited = true;
        }
    }
    private void InitUIGrid()
    {
        if (!hasUIGridInited)
        {
            if (grids != null)
            {
                uiGridDic.Clear();
                foreach (UIGrid grid in grids)
                {
                    uiGridDic.Add(grid.name, grid);
                }
            }
            hasUIGridInited = true;
        }
    }
    private void InitUICompent()
    {
        if (!hasUICompentInited)
        {
            if (compents != null)
            {
                uiCompentDic.Clear();
                foreach (UICompent grid in compents)
                {
                    // Nested UICompent children are stored as found and not initialised here;
                    // their own getters or Init index them when called.
                    uiCompentDic.Add(grid.name, grid);
                }
            }
            hasUICompentInited = true;
        }
    }
    private void InitUIInput()
    {
        if (!hasUIInputInited)
        {
            if (inputs != null)
            {
                uiInputDic.Clear();
                foreach (UIInput input in inputs)
                {
                    uiInputDic.Add(input.name, input);
                }
            }
            hasUIInputInited = true;
        }
    }
    private void InitTweenPosition()
    {
        if (!hasTweenPosotionInited)
        {
            if (positions != null)
            {
                tweenPositionDic.Clear();
                foreach (TweenPosition tween in positions)
                {
                    // Tweens are also keyed by object name, so two tween types on one object share
                    // a name but sit in separate dictionaries without conflict.
                    tweenPositionDic.Add(tween.name, tween);
                }
            }
            hasTweenPosotionInited = true;
        }
    }
    private void InitTweenAlpha()
    {
        if (!hasTweenAlphaInited)
        {
            if (alphas != null)
            {
                tweenAlphatDic.Clear();
                foreach (TweenAlpha tween in alphas)
                {
                    tweenAlphatDic.Add(tween.name, tween);
                }
            }
            hasTweenAlphaInited = true;
        }
    }
    private void InitTweenScale()
    {
        if (!hasTweenScaleInited)
        {
            if (scales != null)
            {
                tweenScaletDic.Clear();
                foreach (TweenScale tween in scales)
                {
                    tweenScaletDic.Add(tween.name, tween);
                }
            }
            hasTweenScaleInited = true;
        }
    }
    /// <summary>
    /// 获取节点
    /// </summary>
    public Transform GetTransform(string key)
    {
        // Indexes transforms on first use, so this works even if Init was never called.
        InitTransform();
        Transform transform = null;
        // TryGetValue leaves transform null when the key is missing, and a null key throws
        // ArgumentNullException.
        if (panelDic.TryGetValue(key, out transform))
        {
            return transform;
        }
        return null;
    }
    public UILabel GetUILabel(string name)
    {
        InitUILabel();
        UILabel label = null;
        if (labelDic.TryGetValue(name, out label))
        {
            return label;
        }
        // On a miss, TryGetValue has already reset label to null, so both returns give the same
        // result.
        return label;
    }
    public UISprite GetUISprite(string name)
    {
        InitUISprite();
        UISprite sprite = null;
        if (spriteDic.TryGetValue(name, out sprite))
        {
            return sprite;
        }
        return sprite;
    }
    public UITexture GetUITexture(string key)
    {
        InitUITexture();
        UITexture tex = null;
        if (texDic.TryGetValue(key, out tex))
        {
            return tex;
        }
        return tex;
    }
    /// <summary>
    /// Returns null for an unlisted name, so a caller attaching handlers has to check the result
    /// before use.
    /// </summary>
    public UIEventListener GetEventListener(string key)
    {
        InitUIListeners();
        UIEventListener button = null;
        if (buttonlDic.TryGetValue(key, out button))
        {
            return button;
        }
        return button;
    }
    /// <summary>
    /// Same lazy pattern: the slider dictionary is built on the first call to this getter or to
    /// Init.
    /// </summary>
    public UISlider GetUISlider(string key)
    {
        InitUISlider();
        UISlider slider = null;
        if (slidertDic.TryGetValue(key, out slider))
        {
            return slider;
        }
        return slider;
    }
    public UITable GetUITable(string key)
    {
        InitUITable();
        UITable table = null;
        if (uiTableDic.TryGetValue(key, out table))
        {
            return table;
        }
        return table;
    }
    public UIGrid GetUIGrid(string key)
    {
        InitUIGrid();
        UIGrid grid = null;
        if (uiGridDic.TryGetValue(key, out grid))
        {
            return grid;
        }
        return grid;
    }
    /// <summary>
    /// Returns the child component as stored; its own lookups index themselves on their first call.
    /// </summary>
    public UICompent GetUICompent(string key)
    {
        InitUICompent();
        UICompent grid = null;
        if (uiCompentDic.TryGetValue(key, out grid))
        {
            return grid;
        }
        return grid;
    }
    /// <summary>
    /// An input field is found only if it is listed in inputs; a child UIInput missing from the
    /// list returns null.
    /// </summary>
    public UIInput GetUIInput(string key)
    {
        InitUIInput();
        UIInput input = null;
        if (uiInputDic.TryGetValue(key, out input))
        {
            return input;
        }
        return input;
    }
    public TweenPosition GetTweenPosition(string key)
    {
        InitTweenPosition();
        TweenPosition grid = null;
        if (tweenPositionDic.TryGetValue(key, out grid))
        {
            return grid;
        }
        return grid;
    }
    public TweenAlpha GetTweenAlpha(string key)
    {
        InitTweenAlpha();
        TweenAlpha grid = null;
        if (tweenAlphatDic.TryGetValue(key, out grid))
        {
            return grid;
        }
        return grid;
    }
    /// <summary>
    /// Like the other getters, the lookup is case-sensitive because the dictionaries use the
    /// default string comparer.
    /// </summary>
    public TweenScale GetTweenScale(string key)
    {
        InitTweenScale();
        TweenScale grid = null;
        if (tweenScaletDic.TryGetValue(key, out grid))
        {
            return grid;
        }
        return grid;
    }
}
