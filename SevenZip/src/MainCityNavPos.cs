/*
 * Finds the world positions of NPC markers in listTargetPos by npcID, matching either by enum name
 * or by enum value. A static instance is set at Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 主城寻路坐标点控制
/// </summary>
public class MainCityNavPos : MonoBehaviour
{

    public static MainCityNavPos instance;

    public List<NpcTypeID> listTargetPos;

    void Awake()
    {
        instance = this;

    }

    public Vector3 GetPositionInCity(string npcid)
    {
        Vector3 tempPos = Vector3.zero;
        for (int i = 0; i < listTargetPos.Count; i++)
        {
            if (listTargetPos[i] != null)
            {
                // The string must match the enum member's name exactly; with no match the result
                // is Vector3.zero.
                if (npcid.Equals(Enum.GetName(typeof(npcID), listTargetPos[i].id)))
                {
                    tempPos = listTargetPos[i].gameObject.transform.position;
                    break;
                }
            }
        }
        return tempPos;
    }

    /// <summary>
    /// 如果是获取NPC坐标并且不存在这个npc，就返回一个默认的坐标。
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Vector3 GetPositionInCity(npcID type)
    {
        Vector3 tempPos = Vector3.zero;
        for (int i = 0; i < listTargetPos.Count; i++)
        {
            if (listTargetPos[i] != null)
            {
                if (type == listTargetPos[i].id)
                {
                    tempPos = listTargetPos[i].gameObject.transform.position;
                    break;
                }
            }
        }

        // A missing type, or a match that sits exactly at the origin, falls back to the first list
        // entry, which must exist and be non-null.
        if (tempPos.Equals(Vector3.zero))
        {
            return listTargetPos[0].transform.position;
        }

        return tempPos;
    }
}
