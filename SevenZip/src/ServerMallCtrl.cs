/*
 * Data shapes for mall records and pay cards, covering the card list, the card type in use,
 * today's use flag and remaining uses per card.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerMallCtrl  {

    public string itemid;

    public int count;

    public string id;
}

public class PayCardData
{
    public List<PayCardCtrl> payCardList;

    public int usingType;

    public bool todayWasUsing;
}

public class PayCardCtrl
{
    public int type;
    public int heaptime;
}
