/*
 * Shows an item's drops in a fixed set of view slots. Both Init overloads find the item data, take
 * only the first entry of its fun collection and read the drop id from element 1 of that entry's
 * value. They fill one slot per drop through SetVipDropView and hide leftover slots; drops beyond
 * the slot count are not shown. Init(int) reaches the item through ClientMallData.Instance.vipBags
 * by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_MallLiBaoViewManager : MonoBehaviour {
    public List<GameUI_Ctrl_MallLiBaoViewItem> items;
    /// <summary>
    /// When set, each filled count label gets an "X" prefix, so "5" becomes "X5".
    /// </summary>
    public bool flag;
	// Use this for initialization
	void Start () {	
	}

    public void Release() {
        for (int i = 0; i < items.Count; i++) {
            items[i].Release();
        }
    }

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// vip使用
    /// </summary>
    /// <param name="index"></param>
    public void Init(int index) {

        ClientMallCtrl data = ClientMallData.Instance.vipBags[index];
        ClientItemCtrl itemData = ClientItemData.Instance.datas[data.itemId];
        foreach (KeyValuePair<string,string[]> pairs in itemData.fun) {
            string[] values = pairs.Value;
            string dropId = values[1];

            ClientDropCtrl[] drops = ClientDropData.Instance.dic[dropId];
            for (int i = 0; i < items.Count; i++) {
                GameUI_Ctrl_MallLiBaoViewItem item = items[i];
                if (i < drops.Length) {
                    ClientDropCtrl drop = drops[i];
                    item.gameObject.SetActive(true);
                    ClientDropData.Instance.SetVipDropView(item, drop);
                    if (flag) {
                        item.countLabel.text = "X" + item.countLabel.text;
                    }
                } else {
                    item.gameObject.SetActive(false);
                }
            }
            // Stops after the first entry, so any further fun entries are ignored.
            break;
        }
    }

    public void Init(string id) {
        ClientItemCtrl itemData = ClientItemData.Instance.datas[id];
        foreach (KeyValuePair<string, string[]> pairs in itemData.fun) {
            string[] values = pairs.Value;
            string dropId = values[1];

            ClientDropCtrl[] drops = ClientDropData.Instance.dic[dropId];
            for (int i = 0; i < items.Count; i++) {
                GameUI_Ctrl_MallLiBaoViewItem item = items[i];
                if (i < drops.Length) {
                    ClientDropCtrl drop = drops[i];
                    item.gameObject.SetActive(true);
                    ClientDropData.Instance.SetVipDropView(item, drop);
                    if (flag) {
                        item.countLabel.text = "X" + item.countLabel.text;
                    }
                } else {
                    item.gameObject.SetActive(false);
                }
            }
            break;
        }
    }

    /// <summary>
    /// Also hides GameUI_Mall's viewBoxCollider before hiding this view.
    /// </summary>
    public void Close() {
        GameUI_Mall.instance.viewBoxCollider.SetActive(false);
        gameObject.SetActive(false);
    }
}
