/*
 * Registers a click handler on each listed icon button at Awake. A click logs the button's name,
 * then looks up the drama dialog for the click-icon open type, keyed by that name, and returns
 * early when its repeat is zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconMonitor : MonoBehaviour
{
    public List<GameObject> iconButton;

    void Awake()
    {
        foreach (GameObject obj in iconButton)
        {
            UIEventListener.Get(obj).onClick += ButtonClickCallBack;
        }
    }

    void Update()
    {
    }

    void ButtonClickCallBack(GameObject go)
    {
        Debug.Log("iconMonitor : OnClick! " + go.name);




        ClientDramaCtrl dialog = ClientDramaData.Instance.GetDialogById(DramaOpenType.CLICKICON, go.name);
        if (dialog != null)
        {
            if (dialog.repeat == 0)
            {
                return;
            }
        }

    }
}
