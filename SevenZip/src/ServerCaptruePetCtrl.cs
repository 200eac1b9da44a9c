/*
 * Holds one capturable pet from the login data, along with its client card id and the moment it
 * flees.
 */
using UnityEngine;
using System;

public class ServerCaptruePetCtrl
{
    //宠物唯一ID
    public string InsId;
    //card Id
    public string cardId;
    //倦怠 0-10
    public int tired;
    //最大停留时间(时间戳)
    public long overTime;
    //对应的客户端ID
    public string clientId;

    public DateTime fleeTime;
    /// <summary>
    /// The current game time is moved forward eight hours before the subtraction. A negative span
    /// means fleeTime has already passed.
    /// </summary>
    public TimeSpan leftTime 
    {
        get 
        {
            return fleeTime.Subtract(GameActivities.Instance.nowTime.AddHours(8));
        }
    }

    /// <summary>
    /// The raw overTime is copied and also converted to fleeTime, which is what leftTime reads. The
    /// client id is resolved through ClientPetCaptrue from the card id.
    /// </summary>
    public void Init(LoginPetCaptruePet pet) 
    {
        InsId = pet.id;
        cardId = pet.cardId;
        tired = pet.tired;
        overTime = pet.overTime;

        fleeTime = PELTERIA_Helper.JavaTimeConvertDateTime(pet.overTime);
        clientId = ClientPetCaptrue.Instance.GetPetClientId(pet.cardId);
    }
}
