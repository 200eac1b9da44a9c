/*
 * Map marker for a battle stage. SetGB fills the name label and sprite from ClientBattleData, and
 * picks a green base for a cleared battle or a red one otherwise. It also shows or hides the
 * progress dots and stars. SetStar lights the first N stars, where N is the lowest star count over
 * the battle's fields, capped at 3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 尋徑的WayPoint
/// </summary>
public class WayPoint : WayPointBase
{
    public Transform PointRoot;
    public UILabel label_Name;
    public UISprite sprite_Diban;
    public UISprite sprite_Name;
    public List<BattleStarCtrl> StarRoot;

    public string GuanQieName = string.Empty;

    void OnDestroy()
    {
        PointRoot = null;
        sprite_Diban = null;
        sprite_Name = null;
    }

    public void SetGB(bool isClear)
    {
        // Only non-empty names starting with "Ba" are decorated, and Ba10000 is excluded.
        if (!GuanQieName.Equals(string.Empty) && GuanQieName.Substring(0, 2).Equals("Ba")&& !GuanQieName.Equals("Ba10000"))
        {
            ClientBattleCtrl battleControl = ClientBattleData.Instance.GetClientBattleCtrl(GuanQieName);
            label_Name.text = battleControl.battleName;
            sprite_Name.spriteName = "Font_" + battleControl.battleId;

            if (isClear)
            {
                //過關
                sprite_Diban.spriteName = "di_lv";
                // Stars are hidden for the battle named in the main quest UI, and also when that
                // UI has no instance.
                if (MainQuestUICtrl.instance != null && !MainQuestUICtrl.instance.BattleName.Equals(GuanQieName))
                {
                    StarRoot[0].transform.parent.gameObject.SetActive(true);
                    SetStar();
                }
                else
                {
                    StarRoot[0].transform.parent.gameObject.SetActive(false);
                }

                foreach (Transform t in PointRoot)
                {
                    t.gameObject.SetActive(true);
                    t.GetComponent<UISprite>().spriteName = "point_1";
                }
            }
            else
            {
                //未過關
                sprite_Diban.spriteName = "di_hong";
                StarRoot[0].transform.parent.gameObject.SetActive(false);

                foreach (Transform t in PointRoot)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 設置OBJ的星星數量
    /// </summary>
    public void SetStar()
    {
        ClientBattleCtrl battleControl = ClientBattleData.Instance.GetClientBattleCtrl(GuanQieName);
        // Starts at 3, so a battle with no fields shows three stars; fields with 3, 1 and 2 stars
        // give 1, which lights only StarRoot[0].
        int CheckMinStar = 3;
        if (battleControl != null)
        {
            //取出關卡的戰眾數與當前得星等級的亮星數
            for (int i = 0; i < battleControl.field.Length; i++)
            {
                int Star = GameBattles.Instance.GetStar(battleControl.battleId, battleControl.field[i].fieldId);
                CheckMinStar = Mathf.Min(CheckMinStar, Star);
            }

            for (int s = 0; s < StarRoot.Count; s++)
            {
                StarRoot[s].SetStar(CheckMinStar > s);
            }
        }
        else
        {
            Debug.LogError("GuanQiaName Not in ClientDate :" + GuanQieName);
        }
    }

    /// <summary>
    /// 取得戰鬥編號編號
    /// </summary>
    public int GetBattleIndex(string battleID)
    {
        // "Ba10012" becomes "10012" and then 12; int.Parse throws if the rest is not an integer.
        string battleId = battleID.Replace("Ba", string.Empty);
        int battleIndex = int.Parse(battleId) - 10000;
        return battleIndex;
    }

}
