/*
 * Shows received items from list one at a time. Init displays the first entry and plays the sound,
 * and needs list to be non-empty. Each ClickGet drops the entry on screen and shows the next one
 * with a restarted scale tween and the sound; when none remain it raises getItemOverCallBack, if
 * subscribed, and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameGetItem : MonoBehaviour
{
    public List<GetItemCtrl> list;

    public UITexture icon;

    public UILabel count;

    public UILabel itemName;

    public TweenScale scaleEff;

    public AudioSource sources;

    public static GameUI_GameGetItem ins;
    void Awake()
    { 
        ins = this;
    }

    public void ClickGet()
    { 
        // The guard keeps a click on an empty list from throwing; such a click then goes straight
        // to the finish branch.
        if(list.Count>0)
        list.RemoveAt(0);
        if (list.Count > 0)
        {
            GetItemCtrl data = list[0];
            icon.mainTexture = data.icon;
            count.text = "x" + data.count.ToString();
            itemName.text = data.itemName;
            scaleEff.enabled = true;
            scaleEff.Reset();
            scaleEff.Play(true);
            sources.Play();
        }
        else
        {
            if (getItemOverCallBack != null)
            {
                getItemOverCallBack();
            }
            Destroy(this.gameObject);
        }
    }

    public delegate void GetItemOverCallBack();

    public event GetItemOverCallBack getItemOverCallBack;

    public void Init()
    {
        GetItemCtrl data = list[0];
        icon.mainTexture = data.icon;
        itemName.text = data.itemName;
        count.text = "x" + data.count.ToString();
        sources.Play();
    }
}

public class GetItemCtrl
{ 
    public Texture icon;

    public int count;

    public string itemName;
}
