/*
 * Plain data shapes filled from lucky cat JSON replies: turntable result, bless entry, bless
 * request pair and MiaoMiao reward totals.
 */
using UnityEngine;

public class TurnTableCtrl
{
    public int id;

    public int extend;

    public int gems;
}

public class CatBless
{
    public string id;

    public string extend;
}

public class BlessInfo
{
    public string roleId;

    public string BlessId;
}

public class MiaoMiaoOnceCtrl
{
    public int gem;

    public int gold;

    public int count;
}
