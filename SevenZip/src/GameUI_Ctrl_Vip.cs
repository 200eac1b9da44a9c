/*
 * Builds the vip list when Init starts a coroutine. It makes one row per vip level in
 * ClientVipData and fills each with its level and description lines. The row for the player's own
 * level also gets a marker and charge text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Vip : MonoBehaviour
{
    public static GameUI_Ctrl_Vip instance;
    public GameObject itemPrefab;
    public int itemHeight = 160;

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init()
    {
        StartCoroutine(InitItems());
    }

    private IEnumerator InitItems()
    {
        int myVipLevel = GamePlayer.Instance.data.vipLevel;
        int count = ClientVipData.Instance.count;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(itemPrefab) as GameObject;
            // Rows go under this object's first child and stack downward from y 205 by itemHeight,
            // so with 160 row 2 sits at 205 - 320 = -115.
            obj.transform.parent = transform.GetChild(0).transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 205 - i * itemHeight, -5);
            obj.SetActive(true);
            GameUI_Ctrl_VipItem item = obj.GetComponent<GameUI_Ctrl_VipItem>();
            // Row i stands for vip level i, so only a player level below count gets a marked row.
            if (i == myVipLevel)
            {
                item.myVipObj.SetActive(true);
                item.chargeLabel.text = "Purchase " + ClientVipData.Instance.descDatas[i].vipMoney + " diamond Upgrade to VIP " + i;

            }
            else
            {
                item.myVipObj.SetActive(false);
            }
            item.vipIndex = i;
            item.vipLevelLabel.text = i.ToString();
            ClientVipDescCtrl desc = ClientVipData.Instance.descDatas[i];
            for (int j = 0; j < item.descItems.Length; j++)
            {
                // Description slots beyond the level's text lines are hidden, so 3 lines in 5
                // slots hide the last 2.
                if (j < desc.items.Length)
                {
                    item.descItems[j].gameObject.SetActive(true);
                    item.descItems[j].descLabel.text = desc.items[j];
                }
                else
                {
                    item.descItems[j].gameObject.SetActive(false);
                }
            }
            // Yields a frame when i is a multiple of 5, starting right after row 0, to spread the
            // instantiation over frames.
            if (i % 5 == 0)
            {
                yield return 1;
            }
        }
        yield return 1;
    }
}
