/*
 * Declares MSGENUM, a set of numeric message-type codes running consecutively from 1 to 17; the
 * MonoBehaviour itself has no other members.
 */
using UnityEngine;

public class MsgMap : MonoBehaviour {

    ///
    /// <summary>
    ///     枚举MsgMap所有枚举类型
    /// </summary> 
    /// 
    public enum MSGENUM
    {

        /// <summary>
        /// Each member has an explicit value, so adding or reordering members does not shift
        /// existing codes.
        /// </summary>
        MSG_ACC = 1,       //账号信息

        MSG_PLAYER = 2, //登录200,账号存在 玩家信息存在
        //4151,账号存在 玩家信息不能存在 设置玩家信息
        MSG_CARDSELECT = 3, //分配卡牌(预留)

        /*照片位置*/
        MSG_FOUR = 4,      //16宫格照片上传
        MSG_STATUS = 5,    //16宫格状态,成功上传照片返回的信息

        MSG_TIME = 6,

        MSG_COIN = 7,

        MSG_BAG = 8,

        MSG_FRIENDLIST = 9,

        MSG_REQUESTFRIEND = 10,

        MSG_FRIENDID = 11,

        MSG_CARDDELETE = 12,

        MSG_CARDUPDATE = 13,

        MSG_CARDADD = 14,

        MSG_FRIENDSEARCH = 15,

        MSG_BATTLEDROP = 16,

        MSG_TEAMCHANGE = 17,

    }

}
