/*
 * Recycles a fixed set of seven row units over a longer pet list as the bag scrolls. Init binds
 * the first rows to ids from gamePetList, hides unused units and turns recycling on only for seven
 * or more pets; once Over marks loading as done, Update calls CheckPos every frame. CheckPos
 * treats list as the rows from top to bottom and moves the bottom unit to the top, or the top unit
 * to the bottom, rebinding it to the pet seven places away.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 宠物背包信息管理
/// </summary>
public class GameUI_Ctrl_PetBagManager : MonoBehaviour
{
    /// <summary>
    /// 单元数组
    /// </summary>
    public GameUI_Ctrl_PetBag[] pets;
    /// <summary>
    /// 编号单元
    /// </summary>
    public List<GameUI_Ctrl_PetBag> list;
    /// <summary>
    /// 摄像头
    /// </summary>
    public Camera mCamera;

    public bool needChange;

    public bool openOver;

    public List<string> gamePetList;
    /// <summary>
    /// 初始化游戏内，所有单元的id
    /// </summary>
    public void Init()
    {
        if (gamePetList.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }
        int count = gamePetList.Count;
        for (int i = 0; i < pets.Length; i++)
        {
            // Example: with 4 pets, units 0 to 3 are filled and the rest are hidden.
            if (i <= count - 1)
            {
                pets[i].petId = gamePetList[i];
                pets[i].Init();
                pets[i].gameObject.SetActive(true);
            }
            else
            {
                pets[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 初始化设置
    /// </summary>
    void Update()
    {
        if (needChange && openOver)
        {
            CheckPos();
        }
    }
    /// <summary>
    /// 检查位置，实现反复单元使用周期
    /// </summary>
    public void CheckPos()
    {
        GameObject obj = list[0].gameObject;
        GameObject end = list[6].gameObject;
        float topDis = obj.transform.position.y - mCamera.transform.position.y;
        float endDis = end.transform.position.y - mCamera.transform.position.y;
        // dis is zero when the camera sits midway between the top and bottom units; beyond ±0.5
        // one unit is recycled.
        float dis = topDis + endDis;
        if (dis < -0.5)//下滑
        {
            if (!Topest())
            {
                list[6].gameObject.transform.localPosition += new Vector3(0, 980, 0);
                GameUI_Ctrl_PetBag bag = list[6];
                list.RemoveAt(6);
                list.Insert(0, bag);
                // Example: with rows 7 to 13 shown, scrolling down moves unit 13 to the top as pet
                // 6.
                bag.index -= 7;
                bag.petId = gamePetList[bag.index];
                bag.Init();
            }
        }
        else if (dis > 0.5)//上滑
        {
            if (!Butest())
            {
                list[0].gameObject.transform.localPosition -= new Vector3(0, 980, 0);
                GameUI_Ctrl_PetBag bag = list[0];
                list.RemoveAt(0);
                list.Add(bag);
                bag.index += 7;
                bag.petId = gamePetList[bag.index];
                bag.Init();
            }
        }

    }
    /// <summary>
    /// 判断是否是上端
    /// </summary>
    /// <returns></returns>
    public bool Topest()
    {
        // list[0] and list[6] must be the top and bottom units, so list must hold seven entries.
        if (list[0].index == 0)
        {
            return true;
        }
        return false;

    }
    /// <summary>
    /// 判断是否是下边端
    /// </summary>
    /// <returns></returns>
    public bool Butest()
    {
        if ((list[6].index) == gamePetList.Count - 1)
        {
            return true;
        }
        return false;

    }
    /// <summary>
    /// 完成加载
    /// </summary>
    public void Over()
    {
        openOver = true;
    }
}
